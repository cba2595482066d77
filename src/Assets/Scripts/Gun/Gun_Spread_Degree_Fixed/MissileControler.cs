/*
 * A pooled homing missile. Install stores its settings once and tells the child "Rada" object to
 * start searching; SetUpMove then switches it to moving. Each FixedUpdate moves it along its
 * facing direction and despawns it once it is far outside the camera view. It steers toward a
 * target that the radar passes in through SetTarget, or, with no target, turns toward
 * degreeDefault and re-arms the radar. On despawn, OnDespawned calls Reset, which clears the
 * install flag, target and radar so the pooled object can be installed again.
 */
using UnityEngine;

public class MissileControler : MonoBehaviour
{
	public IDMissile id;

	public enum IDMissile
	{
		missile00
	}

	public enum State
	{
		none,
		move
	}
	private State state;
	
	string poolName;
	string[] listTagOfTarget;
	float speed;
	float rotSpeed;
	bool isInstalled;
	float degreeDefault;

	GameObject target;

	GameObject rada;
	BulletInfo info;

	void Start ()
	{
		
	}
	
	void Awake ()
	{
		// The radar child and BulletInfo are cached before Reset, because Reset calls into the
		// radar.
		rada = transform.FindChild("Rada").gameObject;
		info = GetComponent<BulletInfo>();
		Reset ();
	}

	void Reset ()
	{
		state = State.none;
		isInstalled = false;

		target = null;

		rada.GetComponent<RadaControler> ().Reset ();
	}

	/// <summary>
	/// Only the first call after Reset takes effect, and later calls are ignored until the missile
	/// is despawned. Damage is written into BulletInfo.damageBasic, not kept here.
	/// </summary>
	public void Install (
		string _poolName,
		string[] _listTagOfTarget,
		float _sp,
		float _rotSpeed,
		float _damage,
		float _degreeDefault)
	{
		if (!isInstalled) {
			isInstalled = true;
			poolName = _poolName;
			listTagOfTarget = _listTagOfTarget;
			speed = _sp;
			rotSpeed = _rotSpeed;
			info.damageBasic = _damage;
			degreeDefault = _degreeDefault;
		
			rada.GetComponent<RadaControler> ().Install (listTagOfTarget);
			rada.GetComponent<RadaControler> ().FindTarget ();
		}
	}

	public void SetTarget (GameObject _target)
	{
		// The first target given is kept; the radar can only supply a new one after FixedUpdate
		// clears this to null.
		if (target == null) {
			target = _target;
		}
	}

	void Update ()
	{
				
	}

	void FixedUpdate ()
	{
		if (!isInstalled) {
			return;
		}
		if (gameObject.activeSelf) {

			if (state == State.move) {				
				// The despawn margin is 3 units beyond half the camera size. For example, with the
				// camera at x 0 and a width of 20, the missile leaves once x is below -13 or above
				// 13.
				if (transform.position.x < Camera.main.transform.position.x - StaticObj.SizeOfCamera().x / 2 - 3
				    || transform.position.x > Camera.main.transform.position.x + StaticObj.SizeOfCamera().x / 2 + 3
				    || transform.position.y < Camera.main.transform.position.y - StaticObj.SizeOfCamera().y / 2 - 3
				    || transform.position.y > Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 + 3) {
					DestroyMissile ();
					return;
				}
				
				Vector3 _tmpPos = transform.position;
				// The velocity lies on local x and is rotated by the current rotation, so the
				// missile flies where it faces. At speed 5 and deltaTime 0.02 it moves 0.1 units
				// per step.
				Vector3 velocity = new Vector3 (speed * Time.deltaTime, 0, 0);
				_tmpPos += this.transform.rotation * velocity;
				transform.position = _tmpPos;

				if (target != null) {
					//Nếu target bị hủy hoặc mất, thì ngừng truy đuổi
					if (!target.activeSelf || (target.transform.parent != null && !target.transform.parent.gameObject.activeSelf)) {
						target = null;								
					} else if (target.transform.position.x > Camera.main.transform.position.x - StaticObj.SizeOfCamera().x / 2 - 1 
						&& target.transform.position.x < Camera.main.transform.position.x + StaticObj.SizeOfCamera().x / 2 + 1 
						&& target.transform.position.y > Camera.main.transform.position.y - StaticObj.SizeOfCamera().y / 2 - 1 
						&& target.transform.position.y < Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 + 1) {
						
						// A target is chased only while it is within 1 unit of the view edge, a
						// tighter bound than the 3-unit despawn margin.
						FaceToTarget (target);
					} else {
						target = null;											
					}
				} else {
					// With no target, the missile turns toward the fixed heading degreeDefault.
					// The radar is re-armed on every step so it can pick up a new target.
					Quaternion _rot = Quaternion.Euler(0, 0, degreeDefault);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, _rot, rotSpeed * Time.deltaTime);	
					rada.GetComponent<RadaControler> ().FindTarget ();
				}
			}
		}
	}

	public void SetUpMove ()
	{
		if (!isInstalled) {
			return;
		}
		if (state != State.move) {
			state = State.move;
		}
	}

	public void FaceToTarget (GameObject _target)
	{
		Vector3 dir = _target.transform.position - transform.position;
		dir.Normalize ();
		
		// Atan2 gives the heading in degrees from +x; for example, a direction of (0,1) gives 90.
		// RotateTowards caps the turn at rotSpeed*deltaTime, so 50*0.02 allows 1 degree per step.
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		Quaternion rot = Quaternion.Euler (0, 0, angle);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, rot, rotSpeed * Time.deltaTime);
	}

	public void DestroyMissile ()
	{
		// Skips despawning an object that is already inactive.
		if (!gameObject.activeSelf) {
			return;
		}
		PathologicalGames.PoolManager.Pools[poolName].Despawn(this.gameObject.transform);
	}

	void OnSpawned ()
	{
		
	}

	void OnDespawned ()
	{
		// The pool calls this on despawn, and the Reset lets the reused missile accept Install
		// again.
		Reset ();
	}
}
