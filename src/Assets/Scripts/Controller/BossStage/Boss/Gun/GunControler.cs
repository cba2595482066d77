/*
 * Holds the settings and runtime state shared by every boss gun style, and swaps between normal
 * and power-shot bullet values. Install must run first: it picks the bullet level entry, resolves
 * the prefab for the bullet's element, and fills any -1 super-bullet fields from the gun's own
 * values, and each shot-control method returns early until then. SetUpShot sets state to shot and
 * hands firing to the style component on the same GameObject, whose coroutine loops while state is
 * shot and fires only while canShot is true. SetUpPowerShot saves the current values and applies
 * the super-bullet ones, and StopPowerShot restores them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GunControler : MonoBehaviour {

	public enum State{
		none,shot
	};

	public enum StyleShot{
		normal,
		pursue,
		spread,
		machine,
		spreadRandom,
		spiral,
		spreadAndPursue,
		laser
	};
	[HideInInspector]
	public StyleShot styleShot;
	protected State state;
	public BulletInfo.Element elementOfBullet;
	public GameObject effShot;
	public float slowRatio;
	public bool canPenetrated;
	public BulletType[] bulletType;
	public SuperBulletInfo superBullet;

	protected GameObject bulletPrefab;
	protected GameObject targetLocked;
	protected BulletControler bulletPrefabController;

	//parameters of gun
	public float speedOfBullet;
	public float additionalSpeed; //tang bonus
	public float timeDelayToShot;
	public float rangeShot;
	/// <summary>
	/// A negative value means no limit; zero or more caps the shots fired per SetUpShot, counted in
	/// countTimeShot.
	/// </summary>
	public int numShotLoop = -1;
	public int numBulletPerShot;
	public bool canShot;
	public AutoUsePowerShotInfo autoUsePowerShotControl;
	protected float currentCriticalChance;

	//auto progress shot
	protected IEnumerator shotAction;

	//common vars
	protected float timeToMove;
	protected int countTimeShot;
	protected bool isInstalled;
	protected bool hasSfxShot;
	protected AudioClip sfxShot;

	//basic of bullet
	protected float currentDamageBasicOfBullet;
	//save old state
	protected float damageBasicOfBullet_save;
	protected float speedOfBullet_save;
	protected float timeDelayToShot_save;
	protected float currentArmorPierceDamage;
	protected float armorPierceDamage_save;
	protected int levelOfBullet;
	protected Transform parentOfBullet;

	// ice bullet increasing
	protected float currentSizeOfBulletIncrease;
	protected float sizeOfBulletIncrease_save;
	protected FindTargetController findTargetController;

	/// <summary>
	/// Subclasses set styleShot in their own Awake before calling this.
	/// </summary>
	protected void Awake(){
		findTargetController = GetComponent<FindTargetController>();
		Reset();
	}

	/// <summary>
	/// Clearing isInstalled lets the next Install read bullet data again; StopAllCoroutines ends
	/// any running Shot loop on this component.
	/// </summary>
	public void Reset(){
		this.state = State.none;
		this.canShot = true;
		this.isInstalled = false;
		this.hasSfxShot = false;
		this.sfxShot = null;
		StopAllCoroutines();
	}

	/// <summary>
	/// The level is 1-based: level 1 reads bulletType[0]. A second call is ignored until Reset
	/// runs.
	/// </summary>
	public void Install(int _lvBullet){
		if (!this.isInstalled) {
			this.isInstalled = true;

			this.levelOfBullet = _lvBullet;
			this.bulletPrefab = CurrentBulletPrefab;
			this.bulletPrefabController = this.bulletPrefab.GetComponent<BulletControler> ();
			this.currentDamageBasicOfBullet = this.bulletType[this.levelOfBullet - 1].damage;
			this.currentCriticalChance = this.bulletType[this.levelOfBullet - 1].criticalChance;
			this.currentSizeOfBulletIncrease = this.bulletType[this.levelOfBullet - 1].sizeOfBulletIncrease;
			this.currentArmorPierceDamage = this.bulletType[this.levelOfBullet-1].armorPierceDamage;

			//super bullet
			if (this.superBullet.sprite != null) {
				if (this.superBullet.damage == -1) {
					this.superBullet.damage = currentDamageBasicOfBullet;
				}
				if (this.superBullet.speedOfBullet == -1) {
					this.superBullet.speedOfBullet = speedOfBullet;
				}
				if (this.superBullet.timeDelayToShot == -1) {
					this.superBullet.timeDelayToShot = timeDelayToShot;
				}
				if (this.superBullet.sizeOfBulletIncrease == -1) {
					this.superBullet.sizeOfBulletIncrease = this.currentSizeOfBulletIncrease;
				}
				if (this.superBullet.armorPierceDamage == -1) {
					this.superBullet.armorPierceDamage = this.currentArmorPierceDamage;
				}
			}
		}
	}

	public void SetSfxShot(AudioClip _sfxShot){
		this.hasSfxShot = true;
		this.sfxShot = _sfxShot;
	}


	/// <summary>
	/// Reads the entry for levelOfBullet, so it is valid only after Install has set the level; any
	/// element not listed falls to the normal prefab.
	/// </summary>
	public GameObject CurrentBulletPrefab {
		get {
			switch (elementOfBullet) {
			case BulletInfo.Element.fire:
				return this.bulletType [levelOfBullet - 1].bulletElementSprite.fire;
			case BulletInfo.Element.ice:
				return this.bulletType [levelOfBullet - 1].bulletElementSprite.ice;
			case BulletInfo.Element.lightning:
				return this.bulletType [levelOfBullet - 1].bulletElementSprite.lightning;
			case BulletInfo.Element.dark:
				return this.bulletType [levelOfBullet - 1].bulletElementSprite.dark;
			default:
				return this.bulletType [levelOfBullet - 1].bulletElementSprite.normal;
			}
		}
	}

	public State GetCurrentState(){
		return this.state;
	}

	//-----------------damage-------------------
	public float GetDamageBasicOfBullet(){
		return currentDamageBasicOfBullet;
	}

	public void SetAgainDamageBasicOfBullet(float _newDamage){
		this.currentDamageBasicOfBullet = _newDamage;
	}

	public float GetCurrentCriticalChance(){
		return this.currentCriticalChance;
	}

	public float GetCurrentSlowRatio(){
		return slowRatio;
	}

	public void SetAgainCriticalChance(float _newCriticalChance){
		this.currentCriticalChance = _newCriticalChance;
	}

	//--------------armor pierce damage of bullet------------
	public float GetCurrentArmorPierceDamageOfBullet(){
		return this.currentArmorPierceDamage;
	}

	public void SetAgainArmorPierceDamageOfBullet(float _newDamage){
		this.currentArmorPierceDamage = _newDamage;
	}


	public void SetParentOfBullet(Transform _t){
		this.parentOfBullet = _t;
	}

	//--------shot------
	public void SetUpShot(LeanTweenType _leanTweenTypeOfBullet = LeanTweenType.notUsed){
		if (!this.isInstalled) {
			return;
		}

		// The guard stops repeated calls from starting a second Shot coroutine while one is
		// running.
		if (this.state != State.shot) {
			this.state = State.shot;
			this.canShot = true;
			// With the default of -1 the counter is left as it is, because the style loops never
			// check it.
			if (numShotLoop >= 0) {
				this.countTimeShot = 0;
			}
			// Each case fetches the matching style component from this GameObject and starts its
			// loop; the laser style takes no tween type.
			switch (styleShot) {
			case StyleShot.normal:
				GetComponent<GunNormalControler> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.pursue:
				GetComponent<GunPursueControler> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.spread:
				GetComponent<GunSpreadControler> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.machine:
				GetComponent<GunMachineController> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.spreadRandom:
				GetComponent<GunSpreadRandomController> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.spiral:
				GetComponent<GunSpiralControler> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.spreadAndPursue:
				GetComponent<GunSpreadAndPursueControler> ().SetUpShotAction (_leanTweenTypeOfBullet);
				break;
			case StyleShot.laser:
				GetComponent<GunLaserController> ().SetUpShotAction ();
				break;
			}
		}
	}

	public void SetTarget(GameObject _target){
		this.targetLocked = _target;
	}

	/// <summary>
	/// Only canShot is cleared, so the style coroutine keeps running and waiting but fires nothing
	/// until ResumeShot.
	/// </summary>
	public void PauseShot(){
		if (!this.isInstalled) {
			return;
		}

		if (this.state == State.shot) {
			this.canShot = false;
		}
	}

	public void ResumeShot(){
		if (!this.isInstalled) {
			return;
		}

		if (this.state == State.shot) {
			this.canShot = true;
		}
	}

	public void SetUpStopShot(){
		if (!this.isInstalled) {
			return;
		}

		// Setting state to none ends the style loops, and StopAllCoroutines also cuts off any wait
		// in progress.
		if (this.state == State.shot) {
			this.state = State.none;
			this.canShot = false;
			StopAllCoroutines();
		}
	}

	//POWER SHOT
	public void SetUpPowerShot(){
		if (!this.isInstalled) {
			return;
		}

		if (superBullet == null || this.superBullet.sprite == null) {
			return;
		}
		// The current values are saved before being overwritten so that StopPowerShot can put them
		// back.
		if (this.state == State.shot) {
			//save old state
			bulletPrefab = superBullet.sprite;
			bulletPrefabController = this.bulletPrefab.GetComponent<BulletControler> ();
			damageBasicOfBullet_save = currentDamageBasicOfBullet;
			speedOfBullet_save = speedOfBullet;
			timeDelayToShot_save = timeDelayToShot;
			sizeOfBulletIncrease_save = currentSizeOfBulletIncrease;
			armorPierceDamage_save = currentArmorPierceDamage;

			//set state
			this.currentDamageBasicOfBullet = this.superBullet.damage;
			this.speedOfBullet = this.superBullet.speedOfBullet;
			this.timeDelayToShot = this.superBullet.timeDelayToShot;
			this.currentSizeOfBulletIncrease = this.superBullet.sizeOfBulletIncrease;
			this.currentArmorPierceDamage = this.superBullet.armorPierceDamage;
		}
	}

	public void StopPowerShot(){
		if (!this.isInstalled) {
			return;
		}

		if (superBullet == null || this.superBullet.sprite == null) {
			return;
		}
		// The prefab is worked out again from the element and level rather than restored from a
		// saved copy; the numbers come from the values the last SetUpPowerShot saved.
		bulletPrefab = CurrentBulletPrefab;
		bulletPrefabController = this.bulletPrefab.GetComponent<BulletControler> ();
		this.currentDamageBasicOfBullet = damageBasicOfBullet_save;
		this.speedOfBullet = speedOfBullet_save;
		this.timeDelayToShot = timeDelayToShot_save;
		this.currentSizeOfBulletIncrease = this.sizeOfBulletIncrease_save;
		this.currentArmorPierceDamage = armorPierceDamage_save;
	}
}
