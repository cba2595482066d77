/*
 * Install must come first: it resets the counters and sums the bosses' score bonuses, and
 * StartTiming then stamps the start of the fight just once. Callers report each boss killed or
 * gone with AddBossKilled or AddBossOver and then call CheckEndGame, which finishes the wave once
 * the two counts reach the size of the list. EndWave and DrawWave act at most once per Install
 * through isEnd; both hand the end to GamePlayManager and, after a delay, despawn the wave to the
 * "Waves" pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

//Wave chua boss: tinh thoi gian danh boss, dem boss bi giet / bo di, ket thuc tran (thang hoac hoa)
public class BossLeaderController : MonoBehaviour {

	//moi khoang thoi gian nay thi danh gia giam 1 bac (0 la tot nhat)
	public float timeOfEachRate = 20f;
	/// <summary>
	/// Seconds between a win and both the end screen and the wave's removal; a draw uses no delay.
	/// </summary>
	public float timeDelayToEndGame = 2f;

	protected GameObject bossPrefab;
	protected List<GameObject> listBoss;
	/// <summary>
	/// Sum of scoreBonus over listBoss, fixed at Install; EndWave builds every score part on it.
	/// </summary>
	protected float scoreKillBoss;
	protected int numBossKilled;
	protected int numBossOver;
	protected bool isTiming;
	protected bool isEnd;

	public void Install(GameObject _bossPrefab, List<GameObject> _listBoss) {
		bossPrefab = _bossPrefab;
		listBoss = _listBoss;
		scoreKillBoss = 0;
		for (int i = 0; i < listBoss.Count; i++) {
			scoreKillBoss += listBoss[i].GetComponent<BossControler>().scoreBonus;
		}
		numBossKilled = 0;
		numBossOver = 0;
		isTiming = false;
		isEnd = false;
	}

	public void StartTiming() {
		if (!isTiming) {
			isTiming = true;
			// The shared kill info is reset before the stamp, so EndWave measures the fight from
			// this first call.
			GamePlayManager.GetInstance().killBossInfo.ResetKillBossInfo();
			GamePlayManager.GetInstance().killBossInfo.timeStartKillBoss = Time.time;
		}
	}

	public void AddBossKilled() {
		numBossKilled++;
	}

	public void AddBossOver() {
		numBossOver++;
	}

	//tat ca boss da bi giet hoac da di qua: giet het => thang, con boss di qua => hoa
	public void CheckEndGame() {
		// Both outcomes count together: with 3 bosses, 2 killed and 1 gone give 3 and end the
		// wave.
		if (numBossKilled + numBossOver >= listBoss.Count) {
			FinishWave();
		}
	}

	protected void FinishWave() {
		// One boss gone is enough for a draw; only when every boss was killed do the other enemies
		// blow up with their death effects.
		if (numBossOver == 0) {
			DestroyAllEnemies();
			EndWave();
		} else {
			DissableAllEnemies();
			DrawWave();
		}
	}

	//boss bi giet
	public void EndWave() {
		if (isEnd) {
			return;
		}
		isEnd = true;

		KillBossInfo _info = GamePlayManager.GetInstance().killBossInfo;
		_info.timeKillBoss = Time.time - _info.timeStartKillBoss;
		// Rate is the number of whole timeOfEachRate periods spent, capped at the last rating: at
		// 20 s a 45 s fight gives 2, a very long one the last index, and 0 is the best.
		_info.rate = Mathf.Clamp((int)(_info.timeKillBoss / timeOfEachRate), 0, _info.ratingKillBossInfo.Length - 1);
		_info.scoreKillBoss = scoreKillBoss;
		// Both bonuses are shares of the base: with a base of 1000 and a percent of 0.5, a bonus
		// adds 500.
		_info.scoreRatingBonus = _info.scoreKillBoss * _info.ratingKillBossInfo[_info.rate].scorePercentBonus;
		_info.percentScoreOtherBonus = (float)GamePlayManager.GetInstance().collectionInfo.percentScoreBonus;
		_info.scoreOtherBonus = _info.scoreKillBoss * _info.percentScoreOtherBonus;
		_info.totalScoreKillBoss = _info.scoreKillBoss + _info.scoreRatingBonus + _info.scoreOtherBonus;
		// Only the total reaches killingScore, with its fraction cut off.
		GamePlayManager.GetInstance().collectionInfo.killingScore += (long)_info.totalScoreKillBoss;
		// The counter rises only on rate 0, because && skips the increment otherwise, and the
		// achievement counts only on the exact fifth top rating, not on later ones.
		if (_info.rate == 0 && ++BossManagerControler.GetInstance().countSSSRatingInGame == 5) {
			PlayerSetting.Instance.achievementValueDetail.countTimeGet5SSSRatingInAGame++;
			TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.get5SSSRatingInAGame, PlayerSetting.Instance.achievementValueDetail.countTimeGet5SSSRatingInAGame);
		}

		GamePlayManager.GetInstance().SetUpEndGame(GamePlayManager.StatusEndGame.win, timeDelayToEndGame);
		// The wave stays on screen until the end screen is set up, then DoActionDestroyWave clears
		// it.
		StartCoroutine(DoActionDestroyWave(timeDelayToEndGame));
	}

	//boss da bo di
	public void DrawWave() {
		if (isEnd) {
			return;
		}
		isEnd = true;
		GamePlayManager.GetInstance().SetUpEndGame(GamePlayManager.StatusEndGame.draw, 0f);
		StartCoroutine(DoActionDestroyWave(0f));
	}

	//boss chet: cac quai con lai no tung
	public void DestroyAllEnemies() {
		RemoveEnemies(true);
	}

	//boss bo di: cac quai con lai bien mat
	public void DissableAllEnemies() {
		RemoveEnemies(false);
	}

	void RemoveEnemies(bool _showEffectDie) {
		// Enemies are found as children of the wave; bosses are skipped here and removed in
		// DoActionDestroyWave.
		EnemyControler[] _enemies = GetComponentsInChildren<EnemyControler>();
		for (int i = 0; i < _enemies.Length; i++) {
			if (_enemies[i] is BossControler) {
				continue;
			}
			if (_showEffectDie) {
				EffectManager.GetInstance().CreateEffect(_enemies[i].effDie, _enemies[i].transform.position, null, 0, Vector2.zero);
			}
			// Any enemy that is not a MonsterControler goes back to the "Bosses" pool.
			PoolManager.Pools[_enemies[i] is MonsterControler ? "Monsters" : "Bosses"].Despawn(_enemies[i].transform);
		}
		BulletControler[] _bullets = GetComponentsInChildren<BulletControler>();
		for (int i = 0; i < _bullets.Length; i++) {
			_bullets[i].DestroyBullet();
		}
	}

	IEnumerator DoActionDestroyWave(float _timeDelay) {
		yield return new WaitForSeconds(_timeDelay);
		RemoveEnemies(false);
		// Bosses leave through their own DestroyEnemy before the wave itself returns to its pool.
		BossControler[] _bosses = GetComponentsInChildren<BossControler>();
		for (int i = 0; i < _bosses.Length; i++) {
			_bosses[i].DestroyEnemy();
		}
		PoolManager.Pools["Waves"].Despawn(transform);
	}
}
