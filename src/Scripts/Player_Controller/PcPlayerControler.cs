/*
 * Controls one player ship: it builds its aura child objects, applies saved upgrade levels and pet
 * bonuses to its power-up timers and gun, moves the ship sideways from touch drags, and runs each
 * timed power-up as a coroutine. Unity's Awake prepares the objects, then Install runs once, then
 * SetUpIntro tweens the ship into place and switches to the fly state, whose coroutine polls the
 * first touch every fixed step. Each timed power-up has a public flag, a duration and a counter;
 * using it resets the counter and starts a coroutine only when the flag was off, and that
 * coroutine ends the effect once the counter passes the duration. A hit passes through CanDie and
 * the shields, may offer a final dash first, and otherwise kills the ship and reports a loss to
 * GamePlayManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PcPlayerControler : MonoBehaviour {
	/// <summary>
	/// Keys matched between abilitiesUpgrade entries and the saved per-player upgrade list in
	/// InstallAbilityUpgrade; each value picks which field receives the computed bonus.
	/// </summary>
	public enum IDAbilityUpgrade{
		criticalBooster,
		doubleScoreBooster,
		dualGunBooster,
		finalDashBooster,
		jewelDropBooster,
		hyperDashBooster,
		magnetBooster,
		petPowerBooster,
		powerShotBooster,
		powerShotInventoryBooster,
		slowBooster,
		spiritLifeBooster,
		spiritPowerBooster
	};

	/// <summary>
	/// Upgrade entries set on the prefab; InstallAbilityUpgrade copies each matching saved level
	/// into them and adds baseValue + dChangeValue * level to the stat named by the id.
	/// </summary>
	public List<PcAbilityUpgradeDetail> abilitiesUpgrade;

	/// <summary>
	/// Chooses which per-character component receives InstallMore, SelfDestruction and the special
	/// spirit call; a value outside the seven listed cases skips those calls.
	/// </summary>
	public IDPlayer idPlayer;

	public GameObject gun;
	public GameObject body;
	/// <summary>
	/// Cached in Awake from gun; it stays null when gun is unassigned, and most uses below check it
	/// for null first.
	/// </summary>
	protected GunControler gunControler;

	/// <summary>
	/// Taken from the instantiated speed-up aura; its over state decides whether a new hyper dash
	/// may start and whether the explode step runs again.
	/// </summary>
	protected SpeedUpAuraControler speedUpAuraControler;
	public AuraOfPcPlayer aura;

	public EffectOfPcPlayer effect;
	public GameObject slowExplosionPrefab;

	/// <summary>
	/// Returned by reference through GetShields and read by CanProtectedByShield; this class itself
	/// never adds to it, and Install replaces it with a new empty list.
	/// </summary>
	protected List<ShieldController> shields;

	/// <summary>
	/// World-space x bounds that PointerDrag clamps the ship's position into.
	/// </summary>
	public float limLeft = -5.23f;
	public float limRight = 5.23f;

	/// <summary>
	/// none after Install, intro during the entry tween, fly while touches are polled, die after
	/// death; CanDie refuses in every state except fly unless forceDie is set.
	/// </summary>
	public enum State {intro, fly, die, none};
	protected State state;
	public State CurrentState{
		get{
			return state;
		}
	}

	/// <summary>
	/// Duration and elapsed time of the deviation effect, during which isDeviated reverses the drag
	/// direction in PointerDrag.
	/// </summary>
	protected float timeDeviate;
	protected float countTimeDeviate;

	/// <summary>
	/// Duration in seconds of dual shot; InstallAbilityUpgrade and AddBonusFromOther raise it
	/// before play starts.
	/// </summary>
	public float timeUseDoubleBullet;
	protected float countTimeUseDoubleBullet;
	public bool isUsingDoubleBullet {get; set;}

	/// <summary>
	/// Durations in seconds; the matching counters are advanced by Time.fixedDeltaTime in each
	/// power-up coroutine.
	/// </summary>
	public float timeUseMagnet;
	public float timeUseSpeedUp;
	public float timeUseDoubleScore;
	public float timeUsePowerShot;
	protected float countTimeUseMagnet;
	protected float countTimeUseSpeedUp;
	protected float countTimeUseDoubleScore;
	protected float countTimeUsePowerShot;

	public bool isUsingMagnetItem {get; set;}
	public bool isUsingSpeedUpItem {get; set;}
	public bool isUsingDoubleScore {get; set;}
	public bool isUsingPowerShot {get; set;}

	/// <summary>
	/// Power shot charges left: set in Install from the owned quantity capped at
	/// maxPowerShotItemCanUse, and reduced by one in each UsingPowerShot.
	/// </summary>
	protected int totalPowerShotItemCanUse;
	public int TotalPowerShotItemCanUse{
		get{
			return totalPowerShotItemCanUse;
		}
	}

	/// <summary>
	/// Also becomes the final dash bar's Max in Install, so the bar's full length matches the
	/// upgraded duration.
	/// </summary>
	public float timeUseFinalDash;
	protected float countTimeUseFinalDash;
	protected GameObject finalDashBar;
	protected FinalDashBarController finalDashBarController;
	public GameObject finalDashBarPrefab;
	public bool isUsingFinalDash {get; set;}

	/// <summary>
	/// Percentage taken off 100 in UsingSlowWave; 30 gives a wave speed of 70, and anything above
	/// 100 is clamped to 0.
	/// </summary>
	public float speedSlowWave;

	/// <summary>
	/// A count of AddCountTimeUseSuperHyperDash calls rather than seconds; reaching it triggers the
	/// aura explode step.
	/// </summary>
	public int timeUseSuperHyperDash;
	protected float countTimeUseSuperHyperDash;
	public bool isUsingSuperHyperDash {get; set;}

	/// <summary>
	/// isDeviated flips drag direction; isImmortal makes CanDie refuse unless forceDie is set.
	/// </summary>
	public bool isDeviated{get; set;}
	public bool isImmortal{get; set;}

	/// <summary>
	/// isTouching marks a drag in progress, canTouch gates touch polling, forceDie lets the
	/// final-dash timeout kill past every other guard, and startTouch holds the last touch point in
	/// world units.
	/// </summary>
	protected bool isTouching;
	protected bool isInstalled;
	protected bool canTouch;
	protected bool forceDie;
	protected Vector2 startTouch;

	/// <summary>
	/// Handles of the coroutines started below; Awake's StopAllCoroutines stops every coroutine of
	/// this component.
	/// </summary>
	protected IEnumerator actionFly;
	protected IEnumerator actionUsingDoubleBullet;
	protected IEnumerator actionUsingMagnetItem;
	protected IEnumerator actionUsingSpeedUpItem;
	protected IEnumerator actionUsingDoubleScore;
	protected IEnumerator actionUsingPowerShot;
	protected IEnumerator actionUsingSuperHyperDash;
	protected IEnumerator actionUsingFinalDash;

	protected bool canGetScoreFromCollectCoins;
	protected bool canBonusDamageToPets;
	protected bool canUseFinalDash;
	public bool CanUseFinalDash{
		get{
			return canUseFinalDash;
		}
	}

	/// <summary>
	/// Set true by Install and false by the first slow wave, so slow wave works once per install.
	/// </summary>
	protected bool canUseSlowWaveAgain;
	protected bool canSummonElementalSpirit;

	public float jewelDropRateBonus;
	public float powerUpDropRateBonus;

	protected float damageBonusToPets;
	protected float timeSummonElementalSpirit;
	protected float damageOfElementalSpirit;

	/// <summary>
	/// Inspector base value; powerShotInventoryBooster adds to it inside InstallAbilityUpgrade,
	/// which Install runs before applying the cap.
	/// </summary>
	public int maxPowerShotItemCanUse;

	protected int lvBullet;

	protected bool summonSpecialSpirit;

	/// <summary>
	/// Resets the flags, caches the gun controller, creates the final dash bar hidden at scene
	/// root, and builds the aura objects; Install later reparents and sizes the bar.
	/// </summary>
	void Awake(){
		isImmortal = false;
		isInstalled = false;
		canTouch = false;
		forceDie = false;
		shields = new List<ShieldController> ();

		if (gun != null) {
			gunControler = gun.GetComponent<GunControler> ();
		}

		if (finalDashBarPrefab != null) {
			finalDashBar = GameObject.Instantiate (finalDashBarPrefab);
			finalDashBarController = finalDashBar.GetComponent<FinalDashBarController> ();
			// The bar is drawn on the "player" sorting layer.
			finalDashBarController.SetSortingLayer ("player");
			finalDashBar.SetActive (false);
		}
			
		LoadAura ();

		StopAllCoroutines ();
	}

	/// <summary>
	/// For each aura info that has a prefab, instantiates it under this ship at its positionLocal
	/// and leaves it inactive; aura must be assigned, and auras without a prefab keep their field
	/// unchanged.
	/// </summary>
	public void LoadAura(){
		if (aura.speedUpAuraInfo.auraPrefab != null) {
			aura.speedUpAura = GameObject.Instantiate (aura.speedUpAuraInfo.auraPrefab);
			aura.speedUpAura.transform.SetParent (this.transform);
			aura.speedUpAura.transform.localPosition = aura.speedUpAuraInfo.positionLocal;

			// speedUpAuraControler is set only here, so it stays null when there is no speed-up
			// prefab.
			speedUpAuraControler = aura.speedUpAura.GetComponent<SpeedUpAuraControler> ();

			aura.speedUpAura.SetActive (false);
		}

		if (aura.magnetAuraInfo.auraPrefab != null) {
			aura.magnetAura = GameObject.Instantiate (aura.magnetAuraInfo.auraPrefab);
			aura.magnetAura.transform.SetParent (this.transform);
			aura.magnetAura.transform.localPosition = aura.magnetAuraInfo.positionLocal;

			aura.magnetAura.SetActive (false);
		}

		if (aura.doubleScoreAuraInfo.auraPrefab != null) {
			aura.doubleScoreAura = GameObject.Instantiate (aura.doubleScoreAuraInfo.auraPrefab);
			aura.doubleScoreAura.transform.SetParent (this.transform);
			aura.doubleScoreAura.transform.localPosition = aura.doubleScoreAuraInfo.positionLocal;

			aura.doubleScoreAura.SetActive (false);
		}

		if (aura.powerShotAuraInfo.auraPrefab != null) {
			aura.powerShotAura = GameObject.Instantiate (aura.powerShotAuraInfo.auraPrefab);
			aura.powerShotAura.transform.SetParent (this.transform);
			aura.powerShotAura.transform.localPosition = aura.powerShotAuraInfo.positionLocal;

			aura.powerShotAura.SetActive (false);
		}

		if (aura.shieldAuraInfo.auraPrefab != null) {
			aura.shieldAura = GameObject.Instantiate (aura.shieldAuraInfo.auraPrefab);
			aura.shieldAura.transform.SetParent (this.transform);
			aura.shieldAura.transform.localPosition = aura.shieldAuraInfo.positionLocal;

			aura.shieldAura.SetActive (false);
		}

		if (aura.deviationAuraInfo.auraPrefab != null) {
			aura.deviationAura = GameObject.Instantiate (aura.deviationAuraInfo.auraPrefab);
			aura.deviationAura.transform.SetParent (this.transform);
			aura.deviationAura.transform.localPosition = aura.deviationAuraInfo.positionLocal;

			aura.deviationAura.SetActive (false);
		}

		if (aura.dualShotAuraInfo.auraPrefab != null) {
			aura.dualShotAura = GameObject.Instantiate (aura.dualShotAuraInfo.auraPrefab);
			aura.dualShotAura.transform.SetParent (this.transform);
			aura.dualShotAura.transform.localPosition = aura.dualShotAuraInfo.positionLocal;

			aura.dualShotAura.SetActive (false);
		}
	}
		
	/// <summary>
	/// Runs its body only the first time, guarded by isInstalled; the order matters because the gun
	/// is installed before upgrades change its critical chance, and the power shot cap and bar Max
	/// are read after the upgrades have raised them.
	/// </summary>
	public void Install(int _lvBullet){
		if (!isInstalled) {
			isInstalled = true;
			isImmortal = false;
			canTouch = false;
			state = State.none;
			canUseFinalDash = true;
			canUseSlowWaveAgain = true;
			forceDie = false;
			lvBullet = _lvBullet;
			// A new list drops any shields gathered before install.
			shields = new List<ShieldController> ();

			if (gunControler != null) {
				// The gun is given the bullet level first so the critical chance read in
				// InstallAbilityUpgrade is the installed one.
				gunControler.Install (lvBullet);
			}
			InstallAbilityUpgrade ();

			if (ConsumableItemManager.Instance != null) {
				if (ConsumableItemManager.Instance.PowerShotItem != null) {					
					// Charges are the owned quantity clamped to the cap: 5 owned with a cap of 3
					// gives 3, and that number is shown on the power shot button.
					totalPowerShotItemCanUse = ConsumableItemManager.Instance.PowerShotItem.quantity;
					if(totalPowerShotItemCanUse > maxPowerShotItemCanUse){
						totalPowerShotItemCanUse = maxPowerShotItemCanUse;
					}
					// btn_PowerShot must carry a Btn_PowerShotController for this call.
					ConsumableItemManager.Instance.btn_PowerShot.GetComponent<Btn_PowerShotController> ().SetShowQuantity (totalPowerShotItemCanUse);
				}
			}

			if (finalDashBarController != null) {
				finalDashBarController.Max = timeUseFinalDash;
				// The bar is placed under the ship's parent rather than the ship, so it does not
				// follow the ship's sideways moves, and sits at local (0, -2, 0) in that parent.
				finalDashBar.transform.SetParent (this.transform.parent);
				finalDashBar.transform.localPosition = new Vector3 (0, -2f, 0f);
			}
				
			// The component for idPlayer must be on this GameObject, since GetComponent returns
			// null otherwise and the call then throws.
			switch (idPlayer) {
			case IDPlayer.pc00:
				GetComponent<PcPlayer00Controller> ().InstallMore ();
				break;
			case IDPlayer.pc01:
				GetComponent<PcPlayer01Controller> ().InstallMore ();
				break;
			case IDPlayer.pc02:
				GetComponent<PcPlayer02Controller> ().InstallMore ();
				break;
			case IDPlayer.pc03:
				GetComponent<PcPlayer03Controller> ().InstallMore ();
				break;
			case IDPlayer.pc04:
				GetComponent<PcPlayer04Controller> ().InstallMore ();
				break;
			case IDPlayer.pc05:
				GetComponent<PcPlayer05Controller> ().InstallMore ();
				break;
			case IDPlayer.pc06:
				GetComponent<PcPlayer06Controller> ().InstallMore ();
				break;
			}
		}
	}

	/// <summary>
	/// For each local upgrade entry, searches the current player's saved upgrades for the same id,
	/// copies its level, and adds baseValue + dChangeValue * level to one field; base 2, step 0.5
	/// and level 3 add 3.5 seconds to timeUseMagnet. Entries with no saved match keep their prefab
	/// level and add nothing. The sums go onto the current field values, and Install calls this
	/// once behind its guard.
	/// </summary>
	public void InstallAbilityUpgrade(){
		for (int i = 0; i < abilitiesUpgrade.Count; i++) {
			for (int j = 0; j < PlayerSetting.Instance.pcInfos [PlayerSetting.Instance.currentPcPlayerIndex].abilitiesUpgrade.Count; j++) {
				if (abilitiesUpgrade [i].id == PlayerSetting.Instance.pcInfos [PlayerSetting.Instance.currentPcPlayerIndex].abilitiesUpgrade [j].id) {
					abilitiesUpgrade [i].level = PlayerSetting.Instance.pcInfos [PlayerSetting.Instance.currentPcPlayerIndex].abilitiesUpgrade [j].level;
					switch(abilitiesUpgrade[i].id){
					case IDAbilityUpgrade.criticalBooster:
						if (gunControler != null) {
							float cc = gunControler.GetCurrentCriticalChance ();
							// Critical chance is raised from the gun's current value, not set
							// outright.
							gunControler.SetAgainCriticalChance (cc + (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level));
							Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + gunControler.GetCurrentCriticalChance ());
						}
						break;
					case IDAbilityUpgrade.doubleScoreBooster:
						timeUseDoubleScore += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + timeUseDoubleScore);
						break;
					case IDAbilityUpgrade.dualGunBooster:
						timeUseDoubleBullet += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + timeUseDoubleBullet);
						break;
					case IDAbilityUpgrade.finalDashBooster:
						timeUseFinalDash += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + timeUseFinalDash);
						break;
					case IDAbilityUpgrade.jewelDropBooster:
						//bonus drop rate here
						jewelDropRateBonus += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + jewelDropRateBonus);
						break;
					case IDAbilityUpgrade.hyperDashBooster:
						timeUseSpeedUp += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + timeUseSpeedUp);
						break;
					case IDAbilityUpgrade.magnetBooster:
						timeUseMagnet += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + timeUseMagnet);
						break;
					case IDAbilityUpgrade.petPowerBooster:
						// Enabling the pet bonus flag happens only when a saved petPowerBooster
						// entry is found.
						canBonusDamageToPets = true;
						damageBonusToPets += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + damageBonusToPets);
						break;
					case IDAbilityUpgrade.powerShotBooster:
						timeUsePowerShot += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + timeUsePowerShot);
						break;
					case IDAbilityUpgrade.powerShotInventoryBooster:
						// The sum is truncated to int before it is added, so 1.5 + 0.5 * 2 = 2.5
						// adds 2 slots.
						maxPowerShotItemCanUse += ((int)(abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level));
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + maxPowerShotItemCanUse);
						break;
					case IDAbilityUpgrade.slowBooster:
						speedSlowWave += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + speedSlowWave);
						break;
					case IDAbilityUpgrade.spiritLifeBooster:
						//only elementa spirit
						timeSummonElementalSpirit += (abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level);
						Debug.Log (timeSummonElementalSpirit);
						break;
					case IDAbilityUpgrade.spiritPowerBooster:
						//only elentala spirit
						int offset = 1;
						offset += ((int)(abilitiesUpgrade [i].baseValue + abilitiesUpgrade [i].dChangeValue * abilitiesUpgrade [i].level));
						damageOfElementalSpirit = gunControler.bulletType [offset-1].damage;
						Debug.Log (abilitiesUpgrade [i].id + " - level: " + abilitiesUpgrade [i].level + " - " + damageOfElementalSpirit);
						break;
					}
					// Leaves the inner loop at the first saved match, so a duplicated saved id
					// applies once.
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sums the current bonuses of every pet that has a controller, both the normal bonus and the
	/// special skill bonus, then applies them to the gun, the power-up durations, the drop rate and
	/// the gold and score percentages. When GetPets returns null nothing changes at all.
	/// </summary>
	public void AddBonusFromOther(){
		PcPlayerManager pcManager = PcPlayerManager.GetInstance ();
		GameObject[] pets = pcManager.GetPets ();
		if (pets != null) {
			// Most percentage fields are divided by 100 into fractions as they are summed;
			// critical chance and power-up rate are summed as given.
			float totalPowerUpRateBonus = 0f;
			float total_percentGoldBonus = 0;
			float total_percentScoreBonus = 0;
			float total_percentDamageBonus = 0;
			float total_percentCriticalBonus = 0;
			float total_powerUpDurationTimeBonus = 0;

			float timeBonusUseMagnet = 0;
			float timeBonusUseDoubleScore = 0;
			float timeBonusUseDoubleBullet = 0;
			float timeBonusUsePowerShot = 0;
			for (int i = 0; i < pets.Length; i++) {
				// Pet controllers are fetched by array position, and a null controller adds
				// nothing.
				PetControler controler = pcManager.GetControlerOfPet (i);
				if (controler != null) {
					PetBonusToPc bonus = controler.GetCurrentBonusToPC ();
					if (bonus != null) {
						total_percentCriticalBonus += bonus.criticalChanceBonus;
						total_powerUpDurationTimeBonus += (bonus.powerUpDurationTimeBonus / 100);
						total_percentDamageBonus += (bonus.damageBonus / 100);
						total_percentGoldBonus += (bonus.goldBonus / 100);
						totalPowerUpRateBonus += bonus.powerUpRateBonus;
					}

					if (controler.GetSpecialSkillPetBonusToPc () != null) {
						timeBonusUseMagnet += (controler.GetSpecialSkillPetBonusToPc ().timeBonusUseMagnet / 100);
						timeBonusUseDoubleScore += (controler.GetSpecialSkillPetBonusToPc ().timeBonusUseDoubleScore / 100);
						timeBonusUseDoubleBullet += (controler.GetSpecialSkillPetBonusToPc ().timeBonusUseDoubleBullet / 100);
						timeBonusUsePowerShot += (controler.GetSpecialSkillPetBonusToPc ().timeBonusUsePowerShot / 100);
						total_percentDamageBonus += (controler.GetSpecialSkillPetBonusToPc ().percentDamageBonus / 100);
						total_percentCriticalBonus += controler.GetSpecialSkillPetBonusToPc ().percentCriticalBonus;
						total_percentGoldBonus += (controler.GetSpecialSkillPetBonusToPc ().percentGoldBonus / 100);
						total_percentScoreBonus += (controler.GetSpecialSkillPetBonusToPc ().percentScoreBonus / 100);
						if (idPlayer == IDPlayer.pc00) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc00) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						} else if (idPlayer == IDPlayer.pc01) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc01) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						} else if (idPlayer == IDPlayer.pc02) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc02) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						} else if (idPlayer == IDPlayer.pc03) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc03) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						} else if (idPlayer == IDPlayer.pc04) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc04) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						} else if (idPlayer == IDPlayer.pc05) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc05) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						} else if (idPlayer == IDPlayer.pc06) {
							if (controler.GetSpecialSkillPetBonusToPc ().hasBonusDamageToPc06) {
								total_percentDamageBonus = total_percentDamageBonus;
							}
						}
					}
				}
			}

			// Critical chance grows additively, damage multiplicatively: base damage 10 with a
			// summed fraction of 0.25 becomes 12.5.
			if (gunControler != null) {
				float cc = gunControler.GetCurrentCriticalChance ();
				gunControler.SetAgainCriticalChance (cc + total_percentCriticalBonus);
				float damage = gunControler.GetDamageBasicOfBullet ();
				gunControler.SetAgainDamageBasicOfBullet (damage + total_percentDamageBonus * damage);
			}

			// Each duration is scaled by one plus the shared duration fraction and its own
			// fraction: a summed 0.3 turns timeUseMagnet 8 into 10.4; hyper dash uses only the
			// shared fraction.
			timeUseDoubleBullet = timeUseDoubleBullet + timeUseDoubleBullet * (total_powerUpDurationTimeBonus + timeBonusUseDoubleBullet);
			timeUseMagnet = timeUseMagnet + timeUseMagnet * (total_powerUpDurationTimeBonus + timeBonusUseMagnet);
			timeUsePowerShot = timeUsePowerShot + timeUsePowerShot * (total_powerUpDurationTimeBonus + timeBonusUsePowerShot);
			timeUseSpeedUp = timeUseSpeedUp + timeUseSpeedUp * total_powerUpDurationTimeBonus;
			timeUseDoubleScore = timeUseDoubleScore + timeUseDoubleScore * (total_powerUpDurationTimeBonus + timeBonusUseDoubleScore);

			powerUpDropRateBonus += totalPowerUpRateBonus;
			if (GamePlayManager.GetInstance () != null) {
				// Gold and score percentages are assigned, not added, so a later call replaces the
				// earlier totals.
				GamePlayManager.GetInstance ().collectionInfo.percentGoldBonus = total_percentGoldBonus;
				GamePlayManager.GetInstance ().collectionInfo.percentScoreBonus = total_percentScoreBonus;
			}
		}
	}


	public bool CanGetScoreFromCollectCoins(){
		return canGetScoreFromCollectCoins;
	}

	public bool CanBonusDamageToPets(){
		return canBonusDamageToPets;
	}

	public float GetDamageBonusToPets(){
		return damageBonusToPets;
	}

	public bool IsInstalled {
		get {
			return isInstalled;
		}
	}

	public GameObject GetGun(){
		return gun;
	}

	public GunControler GetGunControler(){
		return gunControler;
	}

	/// <summary>
	/// Returns the field itself, so callers change the same list the shield check reads.
	/// </summary>
	public List<ShieldController> GetShields(){
		return shields;
	}

	/// <summary>
	/// Needs Install first; tweens the ship to local y 0 over 0.5 seconds with LeanTween, then
	/// enters the tutorial fly on a first play or the normal fly otherwise, and sets the kill
	/// style.
	/// </summary>
	public void SetUpIntro(){
		if (!isInstalled) {
			return;
		}
		if (state != State.intro) {
			state = State.intro;
			LeanTween.moveLocalY (this.gameObject, 0.0f, 0.5f).setOnComplete (() => {
				if(PlayerSetting.Instance.playFirstTime){
					SetUpFlyTutorial();
				}else{
					SetUpFly();
				}
				if (GamePlayManager.GetInstance () != null) {
					GamePlayManager.GetInstance ().SetUpStyleKillingMonster ();
				}
			});
		}
	}

	/// <summary>
	/// Same as SetUpFly except that StartShotAll is not called, so shooting is not started here.
	/// </summary>
	public void SetUpFlyTutorial(){
		if (!isInstalled) {
			return;
		}
		if (state != State.fly) {
			state = State.fly;
			canTouch = true;
			actionFly = DoActionFly ();
			StartCoroutine (actionFly);

			if (ConsumableItemManager.Instance != null) {
				// Auto-starts a super hyper dash when the consumable manager allows it on entering
				// fly.
				if (ConsumableItemManager.Instance.CanAutoUseSuperHyperDash) {
					ConsumableItemManager.Instance.UseSuperHyperDash ();
				}
			}
		}
	}

	public void SetUpFly(){
		if (!isInstalled) {
			return;
		}
		if (state != State.fly) {
			state = State.fly;
			if (gunControler != null) {
				// Shooting for all is started through the manager only when this ship has a gun
				// controller.
				PcPlayerManager.GetInstance ().StartShotAll ();
			}
			canTouch = true;
			actionFly = DoActionFly ();
			StartCoroutine (actionFly);

			if (ConsumableItemManager.Instance != null) {
				if (ConsumableItemManager.Instance.CanAutoUseSuperHyperDash) {
					ConsumableItemManager.Instance.UseSuperHyperDash ();
				}
			}
		}
	}
	/// <summary>
	/// Loops once per fixed step while the state is fly, reading only the first touch; the Began,
	/// Moved and Ended phases map to touch, drag and release, other phases do nothing, and the loop
	/// ends once the state changes.
	/// </summary>
	IEnumerator DoActionFly(){
		while (state == State.fly) {
			yield return new WaitForFixedUpdate ();
			if (canTouch) {
				if (Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						PointerTouch ();
					} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						PointerDrag ();
					} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
						PointerRelease ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignored before install, after death, or when there is no deviation aura. Each call resets
	/// the timer to the new duration; when the aura is already on, no second coroutine starts, so a
	/// call after 1 of 3 seconds with 5 runs 5 more seconds.
	/// </summary>
	public void SetUpDeviate(float _timeDeviate){
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (aura.deviationAura == null) {
			return;
		}
		timeDeviate = _timeDeviate;
		countTimeDeviate = 0;
		if (!aura.deviationAura.activeSelf) {
			isDeviated = true;
			aura.deviationAura.SetActive (true);
			StartCoroutine (DoActionDeviated ());
		}
	}

	/// <summary>
	/// Adds fixed steps until the duration is reached, then clears isDeviated and hides the aura.
	/// </summary>
	IEnumerator DoActionDeviated(){
		if (aura.deviationAura == null) {
			yield break;
		}
		while (countTimeDeviate < timeDeviate) {
			yield return new WaitForFixedUpdate ();
			countTimeDeviate += Time.fixedDeltaTime;
			if (countTimeDeviate >= timeDeviate) {
				isDeviated = false;
				aura.deviationAura.SetActive (false);
				yield break;
			}
		}
	}

	/// <summary>
	/// Plays the hit sound and effect only when the ship can really die and no shield absorbs the
	/// hit. CanProtectedByShield breaks a shield when it returns true, and returning here then
	/// means one shield is spent per hit.
	/// </summary>
	public void SetUpHit(){
		if (!CanDie ()) {
			return;
		}

		if (CanProtectedByShield ()) {
			return;
		}

		if (effect.effHitPrefab != null) {

			if (GamePlayManager.GetInstance () != null) {
				AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hit);
			}

			if (EffectManager.GetInstance () != null) {
				// The effect is aimed at the ship's x and the wave manager's posYEndOfWave.
				EffectManager.GetInstance ().CreateEffect (effect.effHitPrefab, this.transform.position, this.gameObject, 0f, 
																			new Vector2 (this.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
			}
		}

		SetUpDie ();
	}

	/// <summary>
	/// When a final dash is still available and the consumable manager allows it, the ship stays
	/// alive and the player is asked after 0.1 seconds; otherwise the camera shakes, the state
	/// becomes die, effects and sound play, the character destroys itself and the game ends as a
	/// loss.
	/// </summary>
	public void SetUpDie(){
		if (!CanDie ()) {
			return;
		}

		if (CanProtectedByShield ()) {
			return;
		}

		// ConsumableItemManager.Instance must exist whenever canUseFinalDash is still true.
		if (canUseFinalDash && ConsumableItemManager.Instance.CanUsingFinalDash()) {
			StartCoroutine (DoActionWaitAndAskForUsingFinalDash (0.1f));
		} else {
			ShakeController shake = Camera.main.GetComponent<ShakeController> ();
			if (shake != null) {
				shake.SetUpShakeWorldPoint (0.0f, 0.5f);
			}

			// Setting die before the effects makes CanDie refuse any further hit while the death
			// plays out.
			state = State.die;

			if (effect.effDiePrefab != null) {
				if (EffectManager.GetInstance () != null) {
					EffectManager.GetInstance ().CreateEffect (effect.effDiePrefab, this.transform.position, this.gameObject, 0f, 
						new Vector2 (this.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
				}
			}

			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.playerDie);

			switch (idPlayer) {
			case IDPlayer.pc00:
				GetComponent<PcPlayer00Controller> ().SelfDestruction ();
				break;
			case IDPlayer.pc01:
				GetComponent<PcPlayer01Controller> ().SelfDestruction ();
				break;
			case IDPlayer.pc02:
				GetComponent<PcPlayer02Controller> ().SelfDestruction ();
				break;
			case IDPlayer.pc03:
				GetComponent<PcPlayer03Controller> ().SelfDestruction ();
				break;
			case IDPlayer.pc04:
				GetComponent<PcPlayer04Controller> ().SelfDestruction ();
				break;
			case IDPlayer.pc05:
				GetComponent<PcPlayer05Controller> ().SelfDestruction ();
				break;
			case IDPlayer.pc06:
				GetComponent<PcPlayer06Controller> ().SelfDestruction ();
				break;
			}

			if (GamePlayManager.GetInstance () != null) {
				GamePlayManager.GetInstance ().SetUpEndGame (GamePlayManager.StatusEndGame.lose, 2f);
			}
		}
	}

	/// <summary>
	/// Touch is off for the wait so no drag moves the ship before the question appears.
	/// </summary>
	IEnumerator DoActionWaitAndAskForUsingFinalDash(float _time){
		canTouch = false;
		yield return new WaitForSeconds (_time);
		canTouch = true;
		ConsumableItemManager.Instance.AskForUsingFinalDash ();
	}

	/// <summary>
	/// Stores the world position of the first touch as the drag origin; ignored while a drag is
	/// already running.
	/// </summary>
	public void PointerTouch(){
		if (isTouching) {
			return;
		}
		isTouching = true;
		Vector3 wp = new Vector3 (0f, 0f, 0f);
		wp = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f));
		Vector2 p = new Vector2 (wp.x, wp.y);
		startTouch = p;
	}

	/// <summary>
	/// Moves the ship by the change in touch x since the last step times the sensitivity: last x
	/// 0.0, now 0.4, sensitivity 1.5 gives 0.6, and a ship at 5.0 is clamped to 5.23. Deviation
	/// negates the offset, the background receives the unclamped offset, and startTouch is updated
	/// so each step measures only its own change.
	/// </summary>
	public void PointerDrag(){
		if (!isTouching) {
			PointerTouch ();
		}

		Vector3 wp = Vector3.zero;
		wp = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0f));
		Vector2 p = new Vector2(wp.x, wp.y);

		float offsetThisUpdate = ((p.x - startTouch.x) * PlayerSetting.Instance.sensitive);
		if (isDeviated) {
			offsetThisUpdate = -offsetThisUpdate;
		}
		Vector3 currentPos = this.transform.position;
		currentPos.x = Mathf.Clamp(currentPos.x + offsetThisUpdate, limLeft, limRight);
		this.transform.position = currentPos;

		if (BackgroundManager.Instance != null) {
			BackgroundManager.Instance.SetSpeedAtHorizontalAgain (offsetThisUpdate);
		}

		startTouch = p;

		// On a first play, any drag hides the tutorial.
		if (PlayerSetting.Instance.playFirstTime) {
			TutorialController.Instance.SetUpDisappear ();
		}
	}

	public void PointerRelease(){
		isTouching = false;
	}

	/// <summary>
	/// During a power shot this only counts the achievement and returns, so dual shot never runs
	/// together with power shot. Otherwise it sets two bullets per shot and resets the timer;
	/// picking it up while active restarts the full duration without a second coroutine.
	/// </summary>
	public void UsingDoubleBulletItem(){
		if (isUsingPowerShot) {
			PlayerSetting.Instance.achievementValueDetail.countTimeUseDualShot += 1;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useDualShot, PlayerSetting.Instance.achievementValueDetail.countTimeUseDualShot);
			return;
		}

		bool start = true;
		if (isUsingDoubleBullet) {
			start = false;
		}
		isUsingDoubleBullet = true;

		if (gunControler != null) {
			gunControler.numBulletPerShot = 2;
		}
		countTimeUseDoubleBullet = 0;

		if (start) {
			actionUsingDoubleBullet = DoActionUsingDoubleBulletItem ();
			StartCoroutine (actionUsingDoubleBullet);
		}

		PlayerSetting.Instance.achievementValueDetail.countTimeUseDualShot += 1;
		TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useDualShot, PlayerSetting.Instance.achievementValueDetail.countTimeUseDualShot);
	}

	IEnumerator DoActionUsingDoubleBulletItem(){
		while(isUsingDoubleBullet){
			yield return new WaitForFixedUpdate ();
			countTimeUseDoubleBullet += Time.fixedDeltaTime;

			// The strict comparison lets the effect run until elapsed time passes the duration; 5
			// seconds at 0.02 s steps ends after about 251 steps.
			if (countTimeUseDoubleBullet > timeUseDoubleBullet) {
				StopUsingDoubleBulletItem ();
			}
		}
	}

	/// <summary>
	/// Clearing the flag ends the coroutine at its next loop check, and the gun goes back to one
	/// bullet per shot.
	/// </summary>
	public void StopUsingDoubleBulletItem(){
		isUsingDoubleBullet = false;
		if (gunControler != null) {
			gunControler.numBulletPerShot = 1;
		}
		countTimeUseDoubleBullet = 0;
	}

	/// <summary>
	/// Shows the magnet aura and resets the timer; a pickup while active only restarts the
	/// duration.
	/// </summary>
	public void UsingMagnetItem(){

		bool start = true;
		if (isUsingMagnetItem) {
			start = false;
		}
		isUsingMagnetItem = true;

		if (aura.magnetAura != null) {
			aura.magnetAura.SetActive (true);
		}
		countTimeUseMagnet = 0;

		if (start) {
			actionUsingMagnetItem = DoActionUsingMagnetItem ();
			StartCoroutine (actionUsingMagnetItem);
		}

		PlayerSetting.Instance.achievementValueDetail.countTimeUseMagnet++;
		TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useMagnet, PlayerSetting.Instance.achievementValueDetail.countTimeUseMagnet);
	}

	IEnumerator DoActionUsingMagnetItem(){
		while(isUsingMagnetItem){
			yield return new WaitForFixedUpdate ();
			countTimeUseMagnet += Time.fixedDeltaTime;

			if (countTimeUseMagnet > timeUseMagnet) {
				StopUsingMagnetItem ();
			}
		}
	}

	public void StopUsingMagnetItem(){
		isUsingMagnetItem = false;
		if (aura.magnetAura != null) {
			aura.magnetAura.SetActive (false);
		}
		countTimeUseMagnet = 0;
	}

	/// <summary>
	/// Refused during a super hyper dash. The first pickup shows the aura, saves the wave speed and
	/// switches to speedWhenUseSpeedUp, rebuilds the waves, pauses meteors and stops shooting; a
	/// pickup while the aura is still running only resets the timer.
	/// </summary>
	public void UsingSpeedUpItem(){
		if (isUsingSuperHyperDash) {
			return;
		}

		if (aura.speedUpAura != null) {
			if (aura.speedUpAura.activeSelf) {
				// An aura already in its over state is stopped before the activation check below
				// looks at activeSelf.
				if (speedUpAuraControler.GetCurrentState () == SpeedUpAuraControler.State.over) {
					speedUpAuraControler.Stop ();
				}
			}
		}

		bool start = true;
		if (isUsingSpeedUpItem) {
			start = false;
		}
		isUsingSpeedUpItem = true;

		AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hyperDash);

		ShakeController shake = Camera.main.GetComponent<ShakeController> ();
		if (shake != null) {
			shake.SetUpShakeWorldPoint (-1f, -1f);
		}

		if (aura.speedUpAura != null) {
			if (!aura.speedUpAura.activeSelf) {
				if (speedUpAuraControler != null) {
					aura.speedUpAura.SetActive (true);
					speedUpAuraControler.SetUpActive ();

					GamePlayManager.GetInstance ().waveManagerInfo.SaveCurrentSpeed ();
					GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave = GamePlayManager.GetInstance ().waveManagerInfo.speedWhenUseSpeedUp;
					WaveManagerControler.GetInstance ().SetUpAgainCreateWave ();

					MeteorManagerControler.GetInstance ().PauseCreateWave ();

					PcPlayerManager.GetInstance ().PauseShotAll ();
				}
			}
		} 

		countTimeUseSpeedUp = 0;
		if (start) {
			actionUsingSpeedUpItem = DoActionUsingSpeedUpItem ();
			StartCoroutine (actionUsingSpeedUpItem);
		}

		PlayerSetting.Instance.achievementValueDetail.countTimeUseHyperDash++;
		TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useHyperDash, PlayerSetting.Instance.achievementValueDetail.countTimeUseHyperDash);
	}

	/// <summary>
	/// Puts the speed-up aura into its over state once and stops the shake; it does not clear
	/// isUsingSpeedUpItem, which only StopUsingSpeedUpItem does, and this class never calls that
	/// method itself.
	/// </summary>
	public void SetUpExplodeSpeedUpAura(){

		if (aura.speedUpAura != null) {
			if (aura.speedUpAura.activeSelf) {
				if (speedUpAuraControler != null) {
					if (speedUpAuraControler.GetCurrentState () == SpeedUpAuraControler.State.over) {
						return;
					}

					speedUpAuraControler.SetUpOver ();

					ShakeController shake = Camera.main.GetComponent<ShakeController> ();
					if (shake != null) {
						shake.SetUpStopShake ();
					}
				}
			}
		}
	}

	IEnumerator DoActionUsingSpeedUpItem(){
		while(isUsingSpeedUpItem){
			yield return new WaitForFixedUpdate ();
			countTimeUseSpeedUp += Time.fixedDeltaTime;

			if (countTimeUseSpeedUp > timeUseSpeedUp) {
				// After the timeout this runs each step, and the over check at the top returns at
				// once on the later calls.
				SetUpExplodeSpeedUpAura ();
			}
		}
	}

	/// <summary>
	/// Runs only while the flag is set, so a second call does nothing; it restores the speed saved
	/// on activation, rebuilds the waves and resumes shooting and meteors.
	/// </summary>
	public void StopUsingSpeedUpItem(){
		if (isUsingSpeedUpItem) {
			isUsingSpeedUpItem = false;

			if (aura.speedUpAura != null) {
				if (aura.speedUpAura.activeSelf) {
					aura.speedUpAura.SetActive (false);
				}
			}

			GamePlayManager.GetInstance ().waveManagerInfo.LoadCurrentSpeed ();
			WaveManagerControler.GetInstance ().SetUpAgainCreateWave ();

			PcPlayerManager.GetInstance ().ResumeShotAll ();
			MeteorManagerControler.GetInstance ().ResumeCreateWave ();
		}
	}

	/// <summary>
	/// Shows the double score aura and resets the timer; a pickup while active only restarts the
	/// duration.
	/// </summary>
	public void UsingDoubleScore(){

		bool start = true;
		if (isUsingDoubleScore) {
			start = false;
		}
		isUsingDoubleScore = true;

		if (aura.doubleScoreAura != null) {
			aura.doubleScoreAura.SetActive (true);
		}
		countTimeUseDoubleScore = 0;

		if (start) {
			actionUsingDoubleScore = DoActionUsingDoubleScore ();
			StartCoroutine (actionUsingDoubleScore);
		}

		PlayerSetting.Instance.achievementValueDetail.countTimeUseDoubleScore++;
		TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useDoubleScore, PlayerSetting.Instance.achievementValueDetail.countTimeUseDoubleScore);
	}

	IEnumerator DoActionUsingDoubleScore(){
		while(isUsingDoubleScore){
			yield return new WaitForFixedUpdate ();
			countTimeUseDoubleScore += Time.fixedDeltaTime;

			if (countTimeUseDoubleScore > timeUseDoubleScore) {
				StopUsingDoubleScore ();
			}
		}
	}

	public void StopUsingDoubleScore(){
		isUsingDoubleScore = false;
		if (aura.doubleScoreAura != null) {
			aura.doubleScoreAura.SetActive (false);
		}
		countTimeUseDoubleScore = 0;
	}

	/// <summary>
	/// Refused during hyper dash, super hyper dash, a running power shot, or with no charges left.
	/// It ends any dual shot first, spends one charge, starts the gun's power shot and pauses its
	/// auto-use flag until StopUsingPowerShot clears it.
	/// </summary>
	public void UsingPowerShot(){
		if (!CanUsePowerShot ()) {
			return;
		}

		if (isUsingDoubleBullet) {
			StopUsingDoubleBulletItem ();
		}

		AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.usingPowerShot);

		isUsingPowerShot = true;
		countTimeUsePowerShot = 0;
		if (aura.powerShotAura != null) {
			aura.powerShotAura.SetActive (true);
		}
		if (gunControler != null) {
			gunControler.SetUpPowerShot ();
			if (gunControler.autoUsePowerShotControl.autoUsePowerShot) {
				gunControler.autoUsePowerShotControl.StopAutoUsePowerShot = true;
			}
		}

		totalPowerShotItemCanUse--;

		// The coroutine starts every time, but CanUsePowerShot refuses while one is running, so
		// only one exists at a time.
		actionUsingPowerShot = DoActionUsingPowerShot ();
		StartCoroutine (actionUsingPowerShot);

		PlayerSetting.Instance.achievementValueDetail.countTimeUsePowerShot++;
		TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.usePowerShot, PlayerSetting.Instance.achievementValueDetail.countTimeUsePowerShot);
	}

	IEnumerator DoActionUsingPowerShot(){
		while(isUsingPowerShot){
			yield return new WaitForFixedUpdate ();
			countTimeUsePowerShot += Time.fixedDeltaTime;

			if (countTimeUsePowerShot > timeUsePowerShot) {
				StopUsingPowerShot ();
			}
		}
	}

	public void StopUsingPowerShot(){
		if (aura.powerShotAura != null) {
			aura.powerShotAura.SetActive (false);
		}
		if (gunControler != null) {
			gunControler.StopPowerShot ();
			if (gunControler.autoUsePowerShotControl.autoUsePowerShot) {
				gunControler.autoUsePowerShotControl.StopAutoUsePowerShot = false;
			}
		}
		isUsingPowerShot = false;
	}

	/// <summary>
	/// Has no timer coroutine; it ends by count through AddCountTimeUseSuperHyperDash and the
	/// explode step. The aura, wave speed, meteor and shooting changes are the same as for the
	/// hyper dash item.
	/// </summary>
	public void UsingSuperHyPerDash(){
		if (!CanUseSuperHyperDash ()) {
			return;
		}

		if (!isUsingSuperHyperDash) {
			isUsingSuperHyperDash = true;

			AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hyperDash);

			ShakeController shake = Camera.main.GetComponent<ShakeController> ();
			if (shake != null) {
				shake.SetUpShakeWorldPoint (-1f, -1f);
			}

			if (aura.speedUpAura != null) {
				if (!aura.speedUpAura.activeSelf) {
					if (speedUpAuraControler != null) {
						aura.speedUpAura.SetActive (true);
						speedUpAuraControler.SetUpActive ();

						GamePlayManager.GetInstance ().waveManagerInfo.SaveCurrentSpeed ();
						GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave = GamePlayManager.GetInstance ().waveManagerInfo.speedWhenUseSpeedUp;
						WaveManagerControler.GetInstance ().SetUpAgainCreateWave ();

						MeteorManagerControler.GetInstance ().PauseCreateWave ();

						PcPlayerManager.GetInstance ().PauseShotAll ();
					}
				}
			} 
			countTimeUseSuperHyperDash = 0;

			PlayerSetting.Instance.achievementValueDetail.countTimeUseSuperHyperDash++;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useSuperHyperDash, PlayerSetting.Instance.achievementValueDetail.countTimeUseSuperHyperDash);
		}
	}

	/// <summary>
	/// Hides the aura whether or not it is active, then restores the saved wave speed and resumes
	/// shooting and meteors.
	/// </summary>
	public void StopUsingSuperHyPerDash(){
		if (isUsingSuperHyperDash) {
			isUsingSuperHyperDash = false;

			if (aura.speedUpAura != null) {
				aura.speedUpAura.SetActive (false);
			}

			GamePlayManager.GetInstance ().waveManagerInfo.LoadCurrentSpeed ();
			WaveManagerControler.GetInstance ().SetUpAgainCreateWave ();

			PcPlayerManager.GetInstance ().ResumeShotAll ();
			MeteorManagerControler.GetInstance ().ResumeCreateWave ();
		}
	}

	/// <summary>
	/// Each call adds one; with a limit of 3 the third call starts the explode step, and later
	/// calls repeat it harmlessly once the aura is over.
	/// </summary>
	public void AddCountTimeUseSuperHyperDash(){
		countTimeUseSuperHyperDash += 1;
		if (countTimeUseSuperHyperDash >= timeUseSuperHyperDash) {
			SetUpExplodeSpeedUpAura ();
		}
	}

	/// <summary>
	/// Works once per install because canUseFinalDash is cleared here; shows the aura when present
	/// and the countdown bar.
	/// </summary>
	public void UsingFinalDash(){
		if (!canUseFinalDash) {
			return;
		}

		if (!isUsingFinalDash) {

			AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.finalDash);

			isUsingFinalDash = true;
			canUseFinalDash = false;
			countTimeUseFinalDash = 0;

			if (aura.finalDashAura != null) {
				aura.finalDashAura.SetActive (true);
			}

			if (finalDashBar != null) {
				finalDashBar.SetActive (true);
			}

			actionUsingFinalDash = DoActionUsingFinalDash ();
			StartCoroutine (actionUsingFinalDash);

			PlayerSetting.Instance.achievementValueDetail.countTimeUseFinalDash++;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useFinalDash, PlayerSetting.Instance.achievementValueDetail.countTimeUseFinalDash);
		}
	}

	IEnumerator DoActionUsingFinalDash(){
		while(isUsingFinalDash){
			yield return new WaitForFixedUpdate ();
			countTimeUseFinalDash += Time.fixedDeltaTime;

			if (finalDashBar != null && finalDashBar.activeSelf) {
				// The bar shows the time left: a 5 second dash after 1.2 seconds shows 3.8.
				finalDashBarController.Value = timeUseFinalDash - countTimeUseFinalDash;
			}

			if (countTimeUseFinalDash > timeUseFinalDash) {
				if (finalDashBar != null) {
					if (finalDashBar.activeSelf) {
						finalDashBar.SetActive (false);
					}
				}
				StopUsingFinalDash ();
			}
		}
	}

	/// <summary>
	/// forceDie makes CanDie return true and skips shields, and with canUseFinalDash already false
	/// SetUpDie goes straight to death.
	/// </summary>
	public void StopUsingFinalDash(){
		isUsingFinalDash = false;
		forceDie = true;

		if (aura.finalDashAura != null) {
			aura.finalDashAura.SetActive (false);
		}

		SetUpDie ();
	}

	/// <summary>
	/// Works once per install; sets the slow speed to 100 - speedSlowWave, clamped at 0, and
	/// creates the slow explosion at the ship with the prefab's BulletInfo.
	/// </summary>
	public void UsingSlowWave(){
		if (!CanUseSlowWave ()) {
			return;
		}
			
		if (canUseSlowWaveAgain) {

			AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.usingSlow);

			canUseSlowWaveAgain = false;

			float speed = 100 - speedSlowWave;
			if (speed < 0) {
				speed = 0;
			}
			GamePlayManager.GetInstance ().waveManagerInfo.speedOfWaveInfo.SetSpeedWhenUseSlowItem (speed);

			if (slowExplosionPrefab != null) {
				if (ExplosionManager.GetInstance () != null) {
					BulletInfo info = slowExplosionPrefab.GetComponent<BulletInfo> ();
					ExplosionManager.GetInstance ().CreateExplosion (slowExplosionPrefab, this.transform.position, 0.0f, info, null);
				}
			}

			PlayerSetting.Instance.achievementValueDetail.countTimeUseSlow++;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.useSlow, PlayerSetting.Instance.achievementValueDetail.countTimeUseSlow);
		}
	}

	/// <summary>
	/// Refused while the hyper dash item runs, while its aura is still in the over state, or when a
	/// super hyper dash is already active.
	/// </summary>
	public bool CanUseSuperHyperDash(){
		if (isUsingSpeedUpItem) {
			return false;
		}

		if (aura.speedUpAura != null) {
			if (aura.speedUpAura.activeSelf) {
				if (speedUpAuraControler.GetCurrentState () == SpeedUpAuraControler.State.over) {
					return false;
				}
			}
		}

		if (isUsingSuperHyperDash) {
			return false;
		}

		return true;
	}

	public bool CanUseSlowWave(){
		if (!canUseSlowWaveAgain) {
			return false;
		}

		if (isUsingSuperHyperDash) {
			return false;
		}

		if (isUsingSpeedUpItem) {
			return false;
		}

		return true;
	}

	public bool CanUsePowerShot(){
		if (isUsingSuperHyperDash) {
			return false;
		}

		if (isUsingSpeedUpItem) {
			return false;
		}

		if (isUsingPowerShot) {
			return false;
		}

		if (TotalPowerShotItemCanUse <= 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Checked in order: not installed refuses, forceDie then allows everything, and otherwise
	/// immortality, every state but fly, and any active dash, final dash, hyper dash or power shot
	/// refuse death.
	/// </summary>
	public bool CanDie(){
		if (!isInstalled) {
			return false;
		}
		if (forceDie) {
			return true;
		}
		if (isImmortal) {
			return false;
		}
		if (state == State.none) {
			return false;
		}
		if (state == State.intro) {
			return false;
		}
		if (state == State.die) {
			return false;
		}

		if (isUsingSuperHyperDash) {
			return false;
		}
		if (isUsingFinalDash) {
			return false;
		}
		if (isUsingSpeedUpItem) {
			return false;
		}
		if (isUsingPowerShot) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Not just a query: it breaks the first shield that can protect, plays the break effect, hides
	/// the shield aura when no other shield still protects, and returns true; forceDie and active
	/// dashes skip shields entirely.
	/// </summary>
	public bool CanProtectedByShield(){
		if (forceDie) {
			return false;
		}

		if (isUsingSuperHyperDash) {
			return false;
		}
		if (isUsingFinalDash) {
			return false;
		}
		if (isUsingSpeedUpItem) {
			return false;
		}


		if (shields != null) {
			for (int i = 0; i < shields.Count; i++) {
				if (shields [i].canProtect) {

					if (effect.effBreakShieldPrefab != null) {
						if (EffectManager.GetInstance () != null) {
							EffectManager.GetInstance ().CreateEffect (effect.effBreakShieldPrefab, this.transform.position, this.gameObject, 0f, 
								new Vector2 (this.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
						}
					}

					shields [i].SetUpBreakShield ();

					bool allShieldDeactive = true;
					// The broken shield is skipped by index, so this result does not depend on
					// what SetUpBreakShield changes on it.
					for (int j = 0; j < shields.Count; j++) {
						if (j != i) {
							if (shields [j].canProtect) {
								allShieldDeactive = false;
								break;
							}
						}
					}
					if (allShieldDeactive) {
						if (aura.shieldAura != null) {
							aura.shieldAura.SetActive (false);
						}
					}

					return true;
				}
			}
		}

		return false;
	}

	public bool CanUseSlowWaveAgain(){
		return canUseSlowWaveAgain;
	}

	public bool CanSummonElementalSpirit(){
		return canSummonElementalSpirit;
	}

	public bool CanSummonSpecialSpirit(){
		return summonSpecialSpirit;
	}

	/// <summary>
	/// Only pc06 reacts, passing true to its controller; every other id does nothing.
	/// </summary>
	public void SetUpSummonSpecialElementalSpirit(){
		switch(idPlayer){
		case IDPlayer.pc00:
			break;
		case IDPlayer.pc01:
			break;
		case IDPlayer.pc02:
			break;
		case IDPlayer.pc03:
			break;
		case IDPlayer.pc04:
			break;
		case IDPlayer.pc05:
			break;
		case IDPlayer.pc06:
			GetComponent<PcPlayer06Controller> ().SetUpSummonSpecialElementalSpirit (true);
			break;
		}
	}

	void OnDestroy(){
	}
}
