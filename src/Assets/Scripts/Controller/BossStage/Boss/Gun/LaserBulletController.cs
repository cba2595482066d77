using UnityEngine;
using System.Collections;

//Tia laser: noi tu diem ban den muc tieu trong 1 khoang thoi gian, than dan (collider) nam tren muc tieu
public class LaserBulletController : MonoBehaviour {

	public LineRenderer laser;

	public void SetUpFire(Vector3 _posStart, GameObject _target, float _time) {
		StartCoroutine(DoActionFire(_posStart, _target, _time));
	}

	/// <summary>
	/// Runs for _time seconds or until the target is deactivated, whichever comes first, then
	/// always ends with DestroyBullet.
	/// </summary>
	IEnumerator DoActionFire(Vector3 _posStart, GameObject _target, float _time) {
		BulletControler _bulletControler = GetComponent<BulletControler>();
		//than dan bi tat khi trung muc tieu lan truoc
		_bulletControler.body.SetActive(true);
		float _timeFired = 0;
		while (_timeFired < _time && _target.activeSelf) {
			// The bullet object follows the target each frame, so its collider stays on the target
			// while the line is drawn from _posStart.
			transform.position = _target.transform.position;
			laser.SetPosition(0, _posStart);
			laser.SetPosition(1, _target.transform.position);
			yield return null;
			_timeFired += Time.deltaTime;
		}
		_bulletControler.DestroyBullet();
	}
}
