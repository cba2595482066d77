/*
 * Draws a three-piece sprite health bar: children 0, 1 and 2 are the left cap, the stretched
 * center and the right cap. Setting Health, clamped to 0..HealthMax, or HealthMax calls Refresh.
 * Refresh rescales the center to health/max of its starting width and moves the right cap to the
 * center's edge. Install sets both values once, without calling Refresh.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour
{
	[SerializeField]
	private float health = 1;

	[SerializeField]
	private float healthMax = 1;

	Vector2 size;
	float widthMax;
	bool isInstalled;

	GameObject objectLeft;
	GameObject objectCenter;
	GameObject objectRight;
	SpriteRenderer ObjectCenterRenderder;

	public Vector2 GetSize ()
	{
		return size;
	}

	/// <summary>
	/// Children are looked up lazily by index, so their order must be left, center, right.
	/// </summary>
	GameObject ObjectLeft {
		get {
			if (objectLeft == null) {
				objectLeft = transform.GetChild (0).gameObject;
			}

			return objectLeft;
		}
	}

	GameObject ObjectCenter {
		get {
			if (objectCenter == null) {
				objectCenter = transform.GetChild (1).gameObject;
			}

			return objectCenter;
		}
	}

	GameObject ObjectRight {
		get {
			if (objectRight == null) {
				objectRight = transform.GetChild (2).gameObject;
			}

			return objectRight;
		}
	}

	public float Health {
		get {
			return health;
		}
		set {
			health = Mathf.Clamp(value, 0, HealthMax);
			Refresh ();
		}
	}

	public float HealthMax {
		get {
			return healthMax;
		}
		set {
			healthMax = value;
			Refresh ();
		} 
	}

	void Awake() {
		ObjectCenterRenderder = ObjectCenter.GetComponent<SpriteRenderer>();
		// The left cap is placed on the center's position, so the bar grows from there.
		ObjectLeft.transform.position = ObjectCenter.transform.position;
		widthMax = ObjectCenter.transform.localScale.x;

		GameObject _tmpChildObj = transform.GetChild (1).gameObject;
		if (_tmpChildObj != null) {
			size = _tmpChildObj.GetComponent<SpriteRenderer> ().bounds.size;
		} else {
			size = new Vector2(0, 0);
		}
	}

	public void Refresh ()
	{
		// The center's x scale becomes Health / HealthMax * widthMax. For example, widthMax 2 and
		// health 30 of 120 give 0.5.
		ObjectCenter.transform.localScale = ObjectCenter.transform.localScale.SetX (Health / HealthMax * widthMax);
		// The right cap is offset from the center's position along x by the center's rendered
		// width.
		ObjectRight.transform.position = (ObjectCenter.transform.position.MoveX (ObjectCenterRenderder.bounds.size.x));
	}

	/// <summary>
	/// Install writes the fields directly, so the bar keeps its current scale until Health or
	/// HealthMax is set.
	/// </summary>
	public void Install ( float healthMax ){
		if (!isInstalled) {
			this.isInstalled = true;
			this.healthMax = healthMax;
			this.health = healthMax;
		}
	}

	/// <summary>
	/// Only the install flag is cleared; the health values stay until the next Install.
	/// </summary>
	public void Reset (){
		this.isInstalled = false;
	}
}
