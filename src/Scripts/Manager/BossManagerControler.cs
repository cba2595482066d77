/*
 * Runs each stage's boss fight. After SetUpCreateWave's delay, it picks the stage's boss prefab,
 * level and random element. It then shows a warning, waits, and spawns a wave from the "Waves"
 * pool with the boss, or a row of boss03, from the "Bosses" pool, each with its companions.
 * Install must be called first; until then, starting and stopping do nothing. The state field lets
 * only one wave coroutine start until StopCreateWave resets it. The class also plays the boss
 * death explosions, and Awake sets the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class BossManagerControler : MonoBehaviour {

	public enum State {
		none,
		createWave
	}

	//boss cua moi stage, lan luot theo stage
	public GameObject[] bossPrefabs;
	//wave chua boss (co BossLeaderController), boss04 dung BossLeaderController04
	public GameObject waveOfBossPrefab;
	public GameObject waveOfBoss04Prefab;
	//cac thanh phan di kem boss
	public GameObject miniMeteorPrefab;
	public GameObject bombPrefab;
	public GameObject boss03MinionPrefab;
	/// <summary>
	/// The number of boss03 bosses spawned side by side in one wave; every other boss comes alone.
	/// </summary>
	public int numOfBoss03 = 3;

	/// <summary>
	/// Level = (stage index + 1) * levelUpPerStage, so stage index 2 with 20 gives level 60.
	/// </summary>
	public int levelUpPerStage = 20;
	public float timeDelayToShowBoss = 3f;
	//so lan dat SSS trong 1 game (thanh tich get5SSSRatingInAGame)
	[HideInInspector]
	public int countSSSRatingInGame = 0;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetInstance returns null outside that span.
	/// </summary>
	private static BossManagerControler ins;

	private State state;
	private bool isInstalled;
	/// <summary>
	/// Held so that StopCreateWave can stop the same enumerator instance that was started.
	/// </summary>
	private IEnumerator createWaveAction;

	void Awake() {
		ins = this;
	}

	public static BossManagerControler GetInstance() {
		return ins;
	}

	public void Install() {
		isInstalled = true;
	}

	public State GetState() {
		return state;
	}

	public void SetUpCreateWave(float _timeDelayToCallAction) {
		if (!isInstalled) {
			return;
		}
		// State is never reset when the coroutine ends, so a further wave needs StopCreateWave
		// before SetUpCreateWave.
		if (state != State.createWave) {
			state = State.createWave;
			createWaveAction = CreateWaveAction(_timeDelayToCallAction);
			StartCoroutine(createWaveAction);
		}
	}

	public void StopCreateWave() {
		if (!isInstalled) {
			return;
		}
		if (state == State.createWave) {
			state = State.none;
			StopCoroutine(createWaveAction);
		}
	}

	IEnumerator CreateWaveAction(float _timeDelayFirst) {
		yield return new WaitForSeconds(_timeDelayFirst);

		int _indexStage = WaveManagerControler.GetInstance().IndexStage;
		// The modulo wraps the stages; with 8 prefabs, stage index 9 uses prefab 1.
		GameObject _bossPrefab = bossPrefabs[_indexStage % bossPrefabs.Length];
		BossControler.IDBoss _id = _bossPrefab.GetComponent<BossControler>().id;
		int _level = (_indexStage + 1) * levelUpPerStage;
		// The integer Random.Range excludes its maximum, so each value of Element can be picked.
		MyCharacterInfo.Element _element = (MyCharacterInfo.Element)Random.Range(0, System.Enum.GetValues(typeof(MyCharacterInfo.Element)).Length);

		// The warning shows at once, and the boss spawns timeDelayToShowBoss seconds later.
		BossWarningManager.Show(_bossPrefab.name, _level, _element.ToString());
		yield return new WaitForSeconds(timeDelayToShowBoss);

		AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.bossComing, 1f);

		//wave chua boss
		GameObject _wavePrefab = _id == BossControler.IDBoss.boss04 ? waveOfBoss04Prefab : waveOfBossPrefab;
		// The wave starts at x 0, at the configured start height, and at this manager's z.
		Vector3 _posOfWave = new Vector3(0, GamePlayManager.GetInstance().waveManagerInfo.posYStartOfWave, transform.position.z);
		GameObject _wave = PoolManager.Pools["Waves"].Spawn(_wavePrefab.transform, _posOfWave, Quaternion.identity, transform).gameObject;

		//boss03 di thanh hang ngang, cac boss khac di 1 minh
		int _numBoss = _id == BossControler.IDBoss.boss03 ? numOfBoss03 : 1;
		List<GameObject> _listBoss = new List<GameObject>();
		for (int i = 0; i < _numBoss; i++) {
			Vector3 _pos = _posOfWave;
			// This spreads the bosses evenly across the camera width around its centre: for 3
			// bosses and width W, x is -W/3, 0 and +W/3; a single boss sits at 0.
			_pos.x = StaticObj.SizeOfCamera().x * ((i + 0.5f) / _numBoss - 0.5f);
			GameObject _boss = PoolManager.Pools["Bosses"].Spawn(_bossPrefab.transform, _pos, Quaternion.identity, _wave.transform).gameObject;
			InstallBoss(_boss, _id, _level, _element, _bossPrefab, _wave.transform);
			_listBoss.Add(_boss);
		}

		// The leader gets the full list, and attacks are set up only after every boss and the
		// leader are installed.
		_wave.GetComponent<BossLeaderController>().Install(_bossPrefab, _listBoss);
		for (int i = 0; i < _listBoss.Count; i++) {
			_listBoss[i].GetComponent<BossControler>().SetUpAttackAction();
		}
	}

	void InstallBoss(GameObject _boss, BossControler.IDBoss _id, int _level, MyCharacterInfo.Element _element, GameObject _bossPrefab, Transform _wave) {
		switch (_id) {
		case BossControler.IDBoss.boss00:
			_boss.GetComponent<Boss00Controler>().Install(_level, _element);
			break;
		case BossControler.IDBoss.boss01:
			//3 thien thach nho bay quanh boss
			List<GameObject> _miniMeteors = new List<GameObject>();
			// The meteors start at the boss's position but are parented to the wave, not to the
			// boss.
			for (int i = 0; i < 3; i++) {
				_miniMeteors.Add(PoolManager.Pools["Bosses"].Spawn(miniMeteorPrefab.transform, _boss.transform.position, Quaternion.identity, _wave).gameObject);
			}
			_boss.GetComponent<Boss01Controller>().Install(_level, _element, _miniMeteors);
			break;
		case BossControler.IDBoss.boss02:
			GameObject _bombOnLeft = PoolManager.Pools["Bosses"].Spawn(bombPrefab.transform, _boss.transform.position, Quaternion.identity, _wave).gameObject;
			GameObject _bombOnRight = PoolManager.Pools["Bosses"].Spawn(bombPrefab.transform, _boss.transform.position, Quaternion.identity, _wave).gameObject;
			_boss.GetComponent<Boss02Controller>().Install(_level, _element, _bombOnLeft, _bombOnRight);
			break;
		case BossControler.IDBoss.boss03:
			Boss03Controller _boss03 = _boss.GetComponent<Boss03Controller>();
			// The minion spawns at the placeholder's world position, and the same position is
			// passed to Install.
			Vector3 _posMinion = _boss03.minionPlaceHolder.transform.position;
			GameObject _minion = PoolManager.Pools["Bosses"].Spawn(boss03MinionPrefab.transform, _posMinion, Quaternion.identity, _wave).gameObject;
			_boss03.Install(_level, _element, _minion.GetComponent<Boss03MinionController>(), _posMinion);
			break;
		case BossControler.IDBoss.boss04:
			_boss.GetComponent<Boss04Controller>().Install(_level, _element);
			break;
		case BossControler.IDBoss.boss05:
			_boss.GetComponent<Boss05Controller>().Install(_level, _element);
			break;
		case BossControler.IDBoss.boss06:
			_boss.GetComponent<Boss06Controller>().Install(_level, _element);
			break;
		case BossControler.IDBoss.boss07:
			//hp o level 1 lay tu prefab
			_boss.GetComponent<Boss07Controller>().Install(_level, _bossPrefab.GetComponent<MyCharacterInfo>().hp, _element);
			break;
		}
	}

	//hieu ung no khi boss chet: nhieu vu no trong pham vi no quanh vi tri no
	public void SetShowEffectDie(GameObject _effDie, Vector3 _pos, Vector2 _viTriNo, Vector2 _phamViNo) {
		// The coroutine runs on this manager, not on the dying boss.
		StartCoroutine(DoActionShowEffectDie(_effDie, _pos, _viTriNo, _phamViNo));
	}

	IEnumerator DoActionShowEffectDie(GameObject _effDie, Vector3 _pos, Vector2 _viTriNo, Vector2 _phamViNo) {
		AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.bossDie, 1f);
		for (int i = 0; i < 10; i++) {
			Vector3 _posOfEffect = _pos;
			// Each burst is offset by _viTriNo plus a random amount within half of _phamViNo; with
			// _phamViNo (3, 2), that is ±1.5 in x and ±1 in y. Ten bursts, 0.15 s apart, take
			// about 1.5 s.
			_posOfEffect.x += _viTriNo.x + Random.Range(-_phamViNo.x, _phamViNo.x) / 2f;
			_posOfEffect.y += _viTriNo.y + Random.Range(-_phamViNo.y, _phamViNo.y) / 2f;
			EffectManager.GetInstance().CreateEffect(_effDie, _posOfEffect, null, 0, Vector2.zero);
			yield return new WaitForSeconds(0.15f);
		}
	}

	void OnDestroy() {
		ins = null;
	}
}
