/*
 * When a boss dies, this spawns two smaller clones beside it from the pool and tracks them in
 * listBoss. The wave finishes once listBoss is empty.
 */
using UnityEngine;
using PathologicalGames;

//Boss04 chet thi tach thanh 2 ban sao nho hon (toi da 4 lan tach)
public class BossLeaderController04 : BossLeaderController {

	public float distanceOfClone = 1f;
	public float scaleDownOfClone = 0.15f;

	public void RemoveBoss(GameObject _boss) {
		listBoss.Remove(_boss);
		_boss.GetComponent<BossControler>().DestroyEnemy();
	}

	public void SummonBossClone(GameObject _boss) {
		Boss04Controller _controller = _boss.GetComponent<Boss04Controller>();
		for (int i = 0; i < 2; i++) {
			Vector3 _pos = _boss.transform.position;
			_pos.x += i == 0 ? -distanceOfClone : distanceOfClone;
			GameObject _clone = PoolManager.Pools["Bosses"].Spawn(bossPrefab.transform, _pos, Quaternion.identity, transform).gameObject;
			Boss04Controller _cloneController = _clone.GetComponent<Boss04Controller>();
			_cloneController.Version = _controller.Version + 1;
			// Each version shrinks the saved scale by scaleDownOfClone. At the default 0.15,
			// version 2 is 0.7 times the size and version 4 is 0.4 times.
			_clone.transform.localScale = _cloneController.SaveLocalScale * (1f - scaleDownOfClone * _cloneController.Version);
			// Each clone takes half of the parent's saved HP, along with its level and element.
			_cloneController.InstallClone(_controller.Level, _controller.GetInfo().SaveHp / 2f, _controller.GetInfo().element);
			_cloneController.SetUpRushFoward();
			listBoss.Add(_clone);
		}
	}

	//het boss tren man hinh thi ket thuc
	public void CheckEndGameMore() {
		if (listBoss.Count == 0) {
			FinishWave();
		}
	}
}
