/*
 * Spawns missiles from a pool on a timer. Install picks the prefab and damage by level, and
 * SetUpFire starts the Fire coroutine. Each loop waits timeDelayToFire and then, if canFireMissile
 * is set, spawns numMissilePerFire missiles within ±0.5 of the launcher, each with the launcher's
 * rotation and settings. PauseFire and ResumeFire only toggle canFireMissile, leaving the
 * coroutine running, while StopFiring ends it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One entry per missile level, set in the Inspector.
/// </summary>
[System.Serializable]
public class MissileType
{
	public GameObject missileImage;
	public float damage;
}

public class MissileLauncherControler : MonoBehaviour
{
	public MissileType[] missileType;

	public enum State
	{
		none,
		fire
	}
	private State state;

	GameObject missilePrefab;

	//----------------------
	public string poolNameOfMissile;
	public string[] listTagOfTarget;

	//====================
	public float speedOfMissile = 5.0f;
	public float rotSpeedOfMissile = 50.0f;
	public float timeDelayToFire = 5.0f;
	//----------------------
	public bool canFireMissile;//Điều Kiện Có Thể Bắn
	public int numMissilePerFire;
	//----------------------
	bool isInstalled;
	//----------------------
	IEnumerator fireAction;
	//-----------------
	float damageOfMissile;
	public float degreeDefault;

	void Start ()
	{
		
	}

	void Awake ()
	{
		Reset ();
	}

	void Reset ()
	{
		state = State.none;
		canFireMissile = true;
		isInstalled = false;
	}

	public void Install (
		int _lvOfMissile)
	{
		if (!isInstalled) {
			isInstalled = true;
			// The level is 1-based: level 1 reads missileType[0].
			missilePrefab = missileType[_lvOfMissile - 1].missileImage;
			damageOfMissile = missileType[_lvOfMissile - 1].damage;
		}
	}

	void Update ()
	{
		
	}

	void FixedUpdate ()
	{
		if (!isInstalled) {
			StaticObj.PrintOut ("Chua Install MissileLauncher!");
			return;
		}
	}
	//******************************************
	//Gùn Bắn Đạn
	//******************************************
	public void SetUpFire ()
	{
		if (!isInstalled) {
			StaticObj.PrintOut ("Chua Install MissileLauncher!");
			return;
		}
		// The state check stops a second coroutine from starting while one is already firing.
		if (state != State.fire) {
			state = State.fire;

			fireAction = Fire ();
			StartCoroutine (fireAction);
		}
	}

	IEnumerator Fire ()
	{
		while (state == State.fire) {

			// The wait comes before the volley, so the first missiles appear only after
			// timeDelayToFire, for example 5 seconds after SetUpFire.
			yield return new WaitForSeconds (timeDelayToFire);			
			if (canFireMissile) {
				//--------------------------------------------
				for (int i = 0; i < numMissilePerFire; i++) {				
					Vector3 _newPos = transform.position;
					_newPos.x = Random.Range (transform.position.x - 0.5f, transform.position.x + 0.5f);
					_newPos.y = Random.Range (transform.position.y - 0.5f, transform.position.y + 0.5f);

					GameObject _tmpObj = PathologicalGames.PoolManager.Pools [poolNameOfMissile].Spawn (missilePrefab.transform).gameObject;
					_tmpObj.transform.position = _newPos;
					_tmpObj.transform.rotation = transform.rotation;
					// Install must come before SetUpMove, because SetUpMove does nothing on a
					// missile that is not installed.
					_tmpObj.GetComponent<MissileControler> ().Install (poolNameOfMissile, listTagOfTarget, speedOfMissile, rotSpeedOfMissile, damageOfMissile, degreeDefault);
					_tmpObj.GetComponent<MissileControler> ().SetUpMove ();								
				}
				//--------------------------------------------
			}
		}
	}

	//Ngừng Bắn
	public void PauseFire ()
	{
		if (!isInstalled) {
			StaticObj.PrintOut ("Chua Install MissileLauncher");
			return;
		}
		if (state == State.fire) {
			// Pausing keeps the coroutine running and its timing intact; volleys are skipped until
			// ResumeFire.
			canFireMissile = false;
		}
	}

	public void StopFiring ()
	{
		if (!isInstalled) {
			StaticObj.PrintOut ("Chua Install MissileLauncher");
			return;
		}
		if (state == State.fire) {
			state = State.none;
			// Setting state to none also ends the while loop; the stored IEnumerator lets
			// StopCoroutine stop this exact routine.
			StopCoroutine (fireAction);
		}
	}

	//Tiếp Tục Bắn
	public void ResumeFire ()
	{
		if (!isInstalled) {
			StaticObj.PrintOut ("Chua Install Sung Cho Pet");
			return;
		}
		if (state == State.fire) {
			canFireMissile = true;
		}
	}
}
