/*
 * Moves a pooled bullet in one of three ways and returns it to the "Bullets" pool when it is done.
 * Install copies the stats into the BulletInfo on the same object and sets the speed, target point
 * and size; one SetUp call then picks the motion: a tween to the destination, a homing flight
 * driven by Update, or a tween to a first point followed by a shot. Update despawns a moving
 * bullet that strays 3 world units past the camera view, and OnDespawned resets state, scale and
 * tweens for reuse.
 */
using UnityEngine;
using PathologicalGames;

public class BulletControler : MonoBehaviour
{
	public enum State
	{
		none,
		moveToFirstPoint,
		move,
		follow
	}
	private State state;

	public GameObject body;

	/// <summary>
	/// World units per second, used for the tween time and for each homing step.
	/// </summary>
	float speed;
	Vector2 destination;
	GameObject target;
	Vector3 scaleDefault;
	BulletInfo info;

	void Awake ()
	{
		info = GetComponent<BulletInfo> ();
		// The prefab scale is kept before any Install, so sizes are set from it and never compound
		// over reuses.
		scaleDefault = transform.localScale;
		Reset ();
	}

	void Reset ()
	{
		state = State.none;
		target = null;
		transform.localScale = scaleDefault;
		// Cancelling tweens keeps a pending setOnComplete from despawning the bullet after it has
		// been reused.
		LeanTween.cancel (gameObject);
	}

	public void Install (
		BulletInfo.Element _element,
		float _sp,
		float _damage,
		float _armorPierceDamage,
		float _criticalChance,
		float _slowRatio,
		bool _canPenetrated,
		Vector2 _des,
		float _sizeIncrease)
	{
		info.element = _element;
		info.damageBasic = _damage;
		info.armorPierceDamage = _armorPierceDamage;
		info.criticalChance = _criticalChance;
		info.slowRatio = _slowRatio;
		info.canPenetrated = _canPenetrated;
		speed = _sp;
		destination = _des;
		// For example, _sizeIncrease 0.5 makes the bullet 1.5 times its prefab scale.
		transform.localScale = scaleDefault * (1 + _sizeIncrease);
	}

	// bay thang den dich roi tu huy
	public void SetUpMove (LeanTweenType _leanTweenType = LeanTweenType.notUsed)
	{
		state = State.move;
		// Tween time comes from distance: 6 units at speed 12 take 0.5 s, and the bullet despawns
		// on arrival.
		float timeToMove = Vector2.Distance (transform.position, destination) / speed;
		LeanTween.move (gameObject, destination, timeToMove).setEase (_leanTweenType).setOnComplete (DestroyBullet);
	}

	// duoi theo muc tieu, mat muc tieu thi bay thang
	public void SetUpFollow (GameObject _target)
	{
		state = State.follow;
		target = _target;
	}

	// bay den diem dau tien, sau do ngam muc tieu (neu co) va ban
	public void SetUpMoveToFirstPointAndShot (Vector3 _firstPoint, float _timeToFirstPoint, float _rangeShot, bool _orientate, GameObject _target,
		LeanTweenType _leanTweenTypeToFirstPoint, LeanTweenType _leanTweenTypeOfShot)
	{
		state = State.moveToFirstPoint;
		LeanTween.move (gameObject, _firstPoint, _timeToFirstPoint).setEase (_leanTweenTypeToFirstPoint).setOnComplete (() => {
			if (_orientate && _target != null && _target.activeSelf) {
				Vector3 dir = _target.transform.position - transform.position;
				dir.Normalize ();
				// Atan2 gives the angle from +x; subtracting 90 turns the sprite's local up toward
				// the target.
				transform.rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90);
				// The shot ends _rangeShot along that direction; with no live target the
				// destination from Install is kept.
				destination = transform.position + dir * _rangeShot;
			}
			SetUpMove (_leanTweenTypeOfShot);
		});
	}

	void Update ()
	{
		if (state == State.none) {
			return;
		}

		if (state == State.follow) {
			// A target that is inactive, or whose parent is inactive, is dropped, and the bullet
			// keeps its last heading.
			if (target != null && (!target.activeSelf || (target.transform.parent != null && !target.transform.parent.gameObject.activeSelf))) {
				target = null;
			}
			if (target != null) {
				Vector3 dir = target.transform.position - transform.position;
				transform.rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90);
			}
			transform.position += transform.rotation * new Vector3 (0, speed * Time.deltaTime, 0);
		}

		// Every state but none reaches this check, so tweened bullets are bounded by the view as
		// well.
		if (transform.position.x < Camera.main.transform.position.x - StaticObj.SizeOfCamera ().x / 2 - 3
		    || transform.position.x > Camera.main.transform.position.x + StaticObj.SizeOfCamera ().x / 2 + 3
		    || transform.position.y < Camera.main.transform.position.y - StaticObj.SizeOfCamera ().y / 2 - 3
		    || transform.position.y > Camera.main.transform.position.y + StaticObj.SizeOfCamera ().y / 2 + 3) {
			DestroyBullet ();
		}
	}

	// kich thuoc cua dan (goi tren prefab)
	public Vector2 GetSize ()
	{
		return body.GetComponent<SpriteRenderer> ().sprite.bounds.size;
	}

	public void DestroyBullet ()
	{
		// Stops a second despawn, such as a tween completing after the bounds check has already
		// returned the bullet.
		if (!gameObject.activeSelf) {
			return;
		}
		PoolManager.Pools ["Bullets"].Despawn (transform);
	}

	void OnDespawned ()
	{
		Reset ();
	}
}
