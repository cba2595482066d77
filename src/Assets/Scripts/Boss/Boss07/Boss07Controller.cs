/*
 * Runs one boss from pooled spawn to despawn: Install sets HP from level, sets up six guns and
 * raises gold drop rates, SetUpIntro glides it into view, the attack SetUp methods run one action
 * at a time, SetUpHit applies bullet damage and SetUpDie drops loot and ends the wave. Awake keeps
 * a copy of the drop rates that Reset puts back on despawn. Each attack SetUp method records the
 * new state, then sets an animator trigger or, with no animator, starts the matching DoAction
 * coroutine. That coroutine returns the state to none and calls attackControler.SetFinishAction so
 * the next action can be chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss07Controller : BossControler
{
	/// <summary>
	/// Current action. none means idle, and most SetUp methods return early once it is die. Reset
	/// and ResetState set it back to none.
	/// </summary>
	private State state;
	/// <summary>
	/// hit blocks a new body flash until DoActionHit clears it, so bullets that land close together
	/// flash the body only once.
	/// </summary>
	private SubState subState;

	public GunControler gunSpreadOnLeftController;
	public GunControler gunSpreadOnRightController;
	public GunControler gunSpiralOnCenterController;
	public GunControler gunOrientateOnLeftController;
	public GunControler gunOrientateOnRightController;
	public GunControler gunSpreadRandomOnCenterController;
	/// <summary>
	/// Each child holds a MonsterPlaceHolder that gives one summoned monster's prefab, HP, score
	/// and slot.
	/// </summary>
	public GameObject miniMonsterPattern;
	public float speedOfMiniMonster;
	/// <summary>
	/// viTriNo and phamViNo are passed unchanged to SetShowEffectDie when the boss dies.
	/// </summary>
	public Vector2 viTriNo;
	public Vector2 phamViNo;

	public Boss07AttackController attackControler;
	public Boss07AnimationController animController;

	public enum State
	{
		none,
		intro,
		shotSpreadOnLeft,
		shotSpreadOnRight,
		shotSpiralOnCenter,
		shotOrientateOnLeft,
		shotOrientateOnRight,
		summonMonster,
		shotSpreadRandomOnCenter,
		leave,
		die
	}
	public enum SubState
	{
		none,
		hit
	}
	/// <summary>
	/// The animator is cached once here. Whether it is null later decides between the trigger path
	/// and the coroutine path in every attack SetUp method.
	/// </summary>
	void Awake()
	{
		this.info = GetComponent<MyCharacterInfo> ();
		animator = animController.currentAnimator;

		//HPBar
		if (hpBarPrefab != null) {
			hpBar = Instantiate (hpBarPrefab) as GameObject;
			hpBar.transform.SetParent (transform);
			// Centres the bar on the placeholder by moving it left by half its width; a
			// placeholder at x 0 with a bar 2 wide puts the bar at x -1, with z set to 0.
			hpBar.transform.position = new Vector3 (hpBarPlaceHolder.transform.position.x - hpBar.GetComponent <HealthBarController> ().GetSize ().x / 2, hpBarPlaceHolder.transform.position.y, 0);
			for (int i = 0; i < hpBar.transform.childCount; i++) {
				SpriteRenderer sprRend = hpBar.transform.GetChild (i).GetComponent <SpriteRenderer>();
				sprRend.sortingLayerName = "Enemy";
				sprRend.sortingOrder = 100;
			}
			healthBarController = hpBar.GetComponent<HealthBarController>();
			// Stays hidden until the first damaging hit in SetUpHit shows it.
			hpBar.SetActive (false);
		}

		// save item drop tỷ lệ xuất hiện
		if (itemTypeDrop != null) {
			// Copies each item and rate into fresh entries, so raising the live rates in Install
			// leaves these saved values as they were.
			save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
			for (int i = 0; i < itemTypeDrop.Length; i++) {
				ItemTypeDrop itemData = new ItemTypeDrop ();
				itemData.item = itemTypeDrop [i].item;
				itemData.tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien;
				save_itemTypeDrop [i] = itemData;
			}
		}
	}
	/// <summary>
	/// Puts a pooled boss back to its state before Install; OnDespawned calls it. Clearing
	/// isInstalled lets the next Install run again, and clearing canBeDamaged keeps the boss from
	/// taking damage until the next intro ends.
	/// </summary>
	void Reset()
	{
		transform.localScale = new Vector3 (1f, 1f, 1f);
		transform.rotation = Quaternion.identity;

		state = State.none;
		subState = SubState.none;
		isInstalled = false;
		canBeDamaged = false;

		// Stops any intro or leave movement still running on the boss.
		if (LeanTween.isTweening (gameObject)) {
			LeanTween.cancel (gameObject);
		}
		if (this.piecesOfBody != null) {
			for (int i = 0; i < this.piecesOfBody.Count; i++) {
				// Clears any hit flash still showing on the body.
				this.piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
			}
		}

		if (this.body != null) {
			this.body.transform.rotation = Quaternion.identity;
		}
		if (hpBar != null) {
			healthBarController.Reset ();
			hpBar.SetActive (false);
		}
		if (this.gunSpreadOnLeftController != null) {
			this.gunSpreadOnLeftController.Reset ();
		}
		if (this.gunSpreadOnRightController != null) {
			this.gunSpreadOnRightController.Reset ();
		}
		if (this.gunSpiralOnCenterController != null) {
			this.gunSpiralOnCenterController.Reset ();
		}
		if (this.gunOrientateOnLeftController != null) {
			this.gunOrientateOnLeftController.Reset ();
		}
		if (this.gunOrientateOnRightController != null) {
			this.gunOrientateOnRightController.Reset ();
		}
		if (this.gunSpreadRandomOnCenterController != null) {
			this.gunSpreadRandomOnCenterController.Reset ();
		}
		if (attackControler) {
			attackControler.Reset ();
		}

		// trả lại giá trị drop cũ để sp save bình thường
		if (itemTypeDrop != null) {
			for (int i = 0; i < itemTypeDrop.Length; i++) {
				itemTypeDrop [i].tyLeXuatHien = save_itemTypeDrop [i].tyLeXuatHien;
			}
		}
	}
	public void Install(int _lv, float _hpLv1, MyCharacterInfo.Element _element)
	{
		// Only the first call after Reset does anything; later calls leave HP, guns and drop rates
		// alone.
		if (!isInstalled) {
			isInstalled = true;
			canBeDamaged = false;

			level = _lv;
			// At level 40 HP is (2 − 1) × 1500 = 1500, and at level 130 it is 5.5 × 1500 = 8250.
			// Above 130 HP is level × 125, so level 131 gives 16375.
			if (level <= 130) {
				info.hp = (level / 20f - 1f) * 1500f;
			} else {
				info.hp = level * 125;
			}
			if (healthBarController != null) {
				healthBarController.Install (info.hp);
			}
			info.element = _element;

			// gán tốc độ tự động tăng của đạn theo level
			int _speedUpLv = Mathf.Min (level, Constant.MAX_BOSS_SPEED_UP_LEVEL);

			this.gunSpreadOnLeftController.Install (1);
			this.gunSpreadOnLeftController.additionalSpeed = this.additionalSpeed * (_speedUpLv - 1);
			// Bullets are parented to the boss's parent instead of the boss itself.
			this.gunSpreadOnLeftController.SetParentOfBullet (transform.parent);
			this.gunSpreadOnLeftController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			this.gunSpreadOnRightController.Install (1);
			this.gunSpreadOnRightController.additionalSpeed = this.additionalSpeed * (_speedUpLv - 1);
			this.gunSpreadOnRightController.SetParentOfBullet (transform.parent);
			this.gunSpreadOnRightController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			this.gunSpiralOnCenterController.Install (1);
			this.gunSpiralOnCenterController.additionalSpeed = this.additionalSpeed * (_speedUpLv - 1);
			this.gunSpiralOnCenterController.SetParentOfBullet (transform.parent);
			this.gunSpiralOnCenterController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			this.gunOrientateOnLeftController.Install (1);
			this.gunOrientateOnLeftController.additionalSpeed = this.additionalSpeed * (_speedUpLv - 1);
			// The aimed guns take the player object as it is when Install runs.
			this.gunOrientateOnLeftController.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
			this.gunOrientateOnLeftController.SetParentOfBullet (transform.parent);
			this.gunOrientateOnLeftController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			this.gunOrientateOnRightController.Install (1);
			this.gunOrientateOnRightController.additionalSpeed = this.additionalSpeed * (_speedUpLv - 1);
			this.gunOrientateOnRightController.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
			this.gunOrientateOnRightController.SetParentOfBullet (transform.parent);
			this.gunOrientateOnRightController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			this.gunSpreadRandomOnCenterController.Install (1);
			this.gunSpreadRandomOnCenterController.additionalSpeed = this.additionalSpeed * (_speedUpLv - 1);
			this.gunSpreadRandomOnCenterController.SetParentOfBullet (transform.parent);
			this.gunSpreadRandomOnCenterController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			// tăng drop nếu nhân vật nhặt ngọc
			if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null && (PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0f || (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0))) {
				if (this.itemTypeDrop != null) {
					for (int i = 0; i < this.itemTypeDrop.Length; i++) {
						ItemControler itemInfo = this.itemTypeDrop [i].item.GetComponent <ItemControler> ();
						// Only the three gold items change. The jewel bonus is added first and the
						// sum is then doubled, so 0.2 with a 0.1 bonus and the item held becomes
						// 0.6.
						if (itemInfo.id == ItemControler.ItemID.gold01 || itemInfo.id == ItemControler.ItemID.gold02 || itemInfo.id == ItemControler.ItemID.gold03) {
							this.itemTypeDrop [i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;
							if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
								this.itemTypeDrop [i].tyLeXuatHien = this.itemTypeDrop [i].tyLeXuatHien * 2f;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// BossControler.SetUpAttackAction reaches this through its id switch. It hands the choice of
	/// the next action to attackControler, but only after Install.
	/// </summary>
	public void SetUpAttackActionMore()
	{
		if (!isInstalled) {
			return;
		}
		if (attackControler != null) {
			attackControler.SetUpAction ();
		}
	}
	/// <summary>
	/// Marks the boss idle so the next SetUp call passes its state check, even when it repeats the
	/// same action.
	/// </summary>
	public void ResetState()
	{
		this.state = State.none;
	}
	/// <summary>
	/// Moves the boss over 1 second to 2.5 units below the top edge of the camera; with the camera
	/// at y 0 and a size of 10, the target is 0 + 5 − 2.5 = 2.5. When the move ends, damage is
	/// enabled, attackControler is told the action finished and the parent BossLeaderController
	/// starts its timing.
	/// </summary>
	public void SetUpIntro()
	{
		if (!isInstalled) {
			return;
		}
		if (this.state == State.die) {
			return;
		}
		if (this.state != State.intro) {
			this.state = State.intro;
			//set action
			float posYTarget = UnityEngine.Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 - 2.5f;
			LeanTween.moveY (this.gameObject, posYTarget, 1).setOnComplete (() => {
				this.ResetState();
				if (LeanTween.isTweening(this.gameObject)) {
					LeanTween.cancel (this.gameObject);
				}
				//set chosen reciveDamage
				this.canBeDamaged = true;
				this.attackControler.SetFinishAction();
				BossLeaderController bossLeaderCtrl = this.transform.parent.gameObject.GetComponent<BossLeaderController>();
				if (bossLeaderCtrl != null) {
					bossLeaderCtrl.StartTiming();
				}
			});
		}
	}
	/// <summary>
	/// Runs four steps in order: a brief body flash, hit effects, damage for bullets that don't
	/// explode, then removal of the bullet if it can't pass through. It ends by checking for death.
	/// </summary>
	public void SetUpHit(Collider2D _bodyOfBullet)
	{
		if (!isInstalled) {
			return;
		}
		if (this.state == State.die) {
			return;
		}
		// Bullet data lives on the parent of the collider that was hit. The flash starts only when
		// none is already pending.
		if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss && subState != SubState.hit) {
			this.subState = SubState.hit;
			// The list of flashing sprites is built on the first hit: the body plus each child
			// that has a SpriteRenderer. Reset doesn't clear it, so it is kept across respawns.
			if (this.piecesOfBody == null) {
				this.piecesOfBody = new List<GameObject> ();
				if (this.body != null && this.body.GetComponent<SpriteRenderer> () != null) {
					this.piecesOfBody.Add (this.body);
				}
				for (int i = 0; i < this.body.transform.childCount; i++) {
					SpriteRenderer sprRend = this.body.transform.GetChild (i).GetComponent <SpriteRenderer> ();
					if (sprRend != null) {
						this.piecesOfBody.Add (this.body.transform.GetChild (i).gameObject);
					}
				}
			}
			for (int i = 0; i < this.piecesOfBody.Count; i++) {
				this.piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0.2f);
			}
			StartCoroutine (DoActionHit (0.05f));
		}
		GameObject parentOfBullet = _bodyOfBullet.transform.parent.gameObject;

		BulletInfo _bulletInfo = parentOfBullet.GetComponent <BulletInfo> ();
		if (_bulletInfo != null) {
			// Effect Hit
			if (_bulletInfo.effectHit != null) {
				// The effect appears at the bullet's "PosOfEffectHit" child if it has one,
				// otherwise at the boss, moved by up to 0.1 on each axis.
				Transform tmpHitPos = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
				Vector3 posHit = this.transform.position;
				if (tmpHitPos == null) {
					posHit = this.transform.position;
					posHit.y += Random.Range (-0.1f, 0.1f);
					posHit.x	 += Random.Range (-0.1f, 0.1f);
				} else {
					posHit = tmpHitPos.transform.position;
					posHit.y += Random.Range (-0.1f, 0.1f);
					posHit.x	 += Random.Range (-0.1f, 0.1f);
				}
				if (_bulletInfo.effectHit != null) {
					if (GamePlayManager.GetInstance () != null) {
						AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hit,1f);
					}
					if (EffectManager.GetInstance () != null) {
						// The effect gets three quarters of the boss speed and a target at the
						// boss's x and the wave's end y.
						EffectManager.GetInstance ().CreateEffect (_bulletInfo.effectHit, posHit, this.gameObject, this.speed * 3 / 4, new Vector2 (this.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}
				}
			}
			// Explosion
			if (_bulletInfo.style == BulletInfo.BulletStyle.canExplode) {
				// tạo Explosion
				if (ExplosionManager.GetInstance () != null && _bulletInfo.explosionBonus != null) {
					Transform tmpHitPos = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
					Vector3 posHit = this.transform.position;
					if (tmpHitPos == null) {
						posHit = this.transform.position;
						posHit.y += Random.Range (-0.1f, 0.1f);
						posHit.x	 += Random.Range (-0.1f, 0.1f);
					} else {
						posHit = tmpHitPos.transform.position;
						posHit.y += Random.Range (-0.1f, 0.1f);
						posHit.x	 += Random.Range (-0.1f, 0.1f);
					}
					ExplosionManager.GetInstance ().CreateExplosion (_bulletInfo.explosionBonus, posHit, 0, _bulletInfo, _bulletInfo.soundExplode);
				}
			}
			// Gây sát thương
			else if ((parentOfBullet.GetComponent<BulletInfo>().canDamageToBoss) && (this.canBeDamaged)) {
				if (info.hasArmor) {
					info.hp -= parentOfBullet.GetComponent<BulletInfo>().GetArmorPierceDamage();
				}
				else {
					info.hp -= parentOfBullet.GetComponent<BulletInfo>().GetTotalDamage(info.element);
				}
				if (hpBar != null) {
					if (!hpBar.activeSelf) {
						hpBar.SetActive (true);
					}
					if (healthBarController != null) {
						healthBarController.Health = info.hp;
					}
				}
				//đạn cười
				if (_bulletInfo.style == BulletInfo.BulletStyle.laser) {
					_bodyOfBullet.gameObject.SetActive(false);
					if (info.hp <= 0) {
						this.SetUpDie ();
					}
					return;
				}
			}
			// Tuỳ theo đạn xuyên mục tiêu ko mà destroy
			if (!_bulletInfo.canPenetrated) {
				if (_bodyOfBullet.CompareTag("Missile")) {
					parentOfBullet.gameObject.GetComponent<MissileControler>().DestroyMissile ();
				}
				else if (_bodyOfBullet.CompareTag("Explosion")) {

				}
				else {
					// laser PB chung chỗ này :D
					parentOfBullet.gameObject.GetComponent<BulletControler>().DestroyBullet ();
				}
			}
		}
		// Final death check for the other hits. Like damage, it waits until the intro has enabled
		// canBeDamaged.
		if (canBeDamaged && info.hp <= 0) {
			this.SetUpDie ();
		}
	}
	/// <summary>
	/// After the delay (0.05 s from SetUpHit) the flash is removed and subState is cleared, so the
	/// next hit can flash again.
	/// </summary>
	IEnumerator DoActionHit(float _time)
	{
		yield return new WaitForSeconds(_time);
		if (this.piecesOfBody != null) {
			for (int i = 0; i < this.piecesOfBody.Count; i++) {
				this.piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
			}
		}
		this.subState = SubState.none;
	}
	/// <summary>
	/// Does nothing until Install has run or while no player exists. Setting state to die first
	/// makes the loot, effects and wave end happen only once.
	/// </summary>
	public void SetUpDie()
	{
		if (!isInstalled) {
			return;
		}

		if (PcPlayerManager.GetInstance().GetPlayer () == null) {
			return;
		}

		if (state != State.die) {
			this.state = State.die;

			if (this.piecesOfBody != null) {
				for (int i = 0; i < this.piecesOfBody.Count; i++) {
					this.piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
				}
			}
			if (LeanTween.isTweening (this.gameObject)) {
				LeanTween.cancel (this.gameObject);
			}
			animator.Play ("Idle");
			// Advancing the animator by 0.1 s right after Play puts the Idle pose on screen before
			// the death effect.
			animator.Update (0.1f);
			if (ItemManager.GetInstance () != null && this.itemTypeDrop != null && this.itemTypeDrop.Length > 0 && this.maxItemDrop >= this.minItemDrop) {
				// Random.Range with ints excludes its upper bound, hence the +1. With min 1 and
				// max 3 the boss drops 1, 2 or 3 items; if 0 is drawn, nothing drops.
				int quantityItem = Random.Range (this.minItemDrop, this.maxItemDrop + 1);
				if (quantityItem == 1) {
					ItemManager.GetInstance ().CreateItem (this.itemTypeDrop, this.transform.position, false);
				} else if (quantityItem > 1) {
					ItemManager.GetInstance().CreateItems (this.itemTypeDrop, quantityItem, this.transform.position, false);
				}
			}
			if (BossManagerControler.GetInstance () != null) {
				BossManagerControler.GetInstance().SetShowEffectDie(this.effDie, this.transform.position, this.viTriNo, this.phamViNo);
			}
			// The parent leader clears the remaining enemies and ends the wave.
			BossLeaderController bossLeaderCtrl = this.transform.parent.gameObject.GetComponent<BossLeaderController> ();
			if (bossLeaderCtrl != null) {
				bossLeaderCtrl.DestroyAllEnemies ();
				bossLeaderCtrl.EndWave ();
			}
		}
	}
	/// <summary>
	/// The attack SetUp methods all follow this pattern. With an animator, only the trigger is set
	/// here and this method doesn't start the DoAction coroutine itself.
	/// </summary>
	public void SetUpShotSpreadOnLeft()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.shotSpreadOnLeft) {
			this.state = State.shotSpreadOnLeft;
			//set action
			if (this.animator != null) {
				this.animator.SetTrigger ("ShotSpreadOnLeft");
			} else {
				StartCoroutine (DoActionShotSpreadOnLeft ());
			}
		}
	}
	/// <summary>
	/// Fires the gun and then checks it on each physics step until it is back to none. State is
	/// reset before SetFinishAction, so the next action that attackControler picks is not blocked
	/// by this one.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnLeft()
	{
		this.gunSpreadOnLeftController.SetUpShot (LeanTweenType.notUsed);
		while (this.gunSpreadOnLeftController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	public void SetUpShotSpreadOnRight()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.shotSpreadOnRight) {
			this.state = State.shotSpreadOnRight;
			//set action
			if (this.animator != null) {
				// Trigger name for the right spread animation; the coroutine below is the fallback
				// with no animator.
				this.animator.SetTrigger ("ShotSpreadOnRight");
			} else {
				StartCoroutine (DoActionShotSpreadOnRight ());
			}
		}
	}
	public IEnumerator DoActionShotSpreadOnRight()
	{
		this.gunSpreadOnRightController.SetUpShot (LeanTweenType.notUsed);
		while (this.gunSpreadOnRightController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	public void SetUpShotSpiralOnCenter()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.shotSpiralOnCenter) {
			this.state = State.shotSpiralOnCenter;
			//set action
			if (this.animator != null) {
				// The trigger name "ShotSpiral" differs from the state name.
				this.animator.SetTrigger ("ShotSpiral");
			} else {
				StartCoroutine (DoActionShotSpiralOnCenter ());
			}
		}
	}
	public IEnumerator DoActionShotSpiralOnCenter()
	{
		this.gunSpiralOnCenterController.SetUpShot (LeanTweenType.notUsed);
		while (this.gunSpiralOnCenterController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	public void SetUpShotOrientateOnLeft()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.shotOrientateOnLeft) {
			this.state = State.shotOrientateOnLeft;
			//set action
			if (this.animator != null) {
				// The trigger spells "Oriented", while the state and methods spell "Orientate".
				this.animator.SetTrigger ("ShotOrientedOnLeft");
			} else {
				StartCoroutine (DoActionShotOrientateOnLeft ());
			}
		}
	}
	public IEnumerator DoActionShotOrientateOnLeft()
	{
		this.gunOrientateOnLeftController.SetUpShot (LeanTweenType.notUsed);
		while (this.gunOrientateOnLeftController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	public void SetUpShotOrientateOnRight()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.shotOrientateOnRight) {
			this.state = State.shotOrientateOnRight;
			//set action
			if (this.animator != null) {
				this.animator.SetTrigger ("ShotOrientedOnRight");
			} else {
				StartCoroutine (DoActionShotOrientateOnRight ());
			}
		}
	}
	public IEnumerator DoActionShotOrientateOnRight()
	{
		this.gunOrientateOnRightController.SetUpShot (LeanTweenType.notUsed);
		while (this.gunOrientateOnRightController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	public void SetUpSummonMiniMonster()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.summonMonster) {
			this.state = State.summonMonster;
			//set action
			if (this.animator != null) {
				this.animator.SetTrigger ("SummonMonster");
			} else {
				StartCoroutine (DoActionSummonMiniMonster ());
			}
		}
	}
	/// <summary>
	/// Moves the pattern to the boss and spawns one pooled monster for each child, 1 unit below the
	/// boss. Each monster glides for 1 second to its child's slot, and after 1.2 seconds, once
	/// those glides are done, each still-referenced monster starts moving. With no pattern set, the
	/// boss only goes idle and reports back.
	/// </summary>
	public IEnumerator DoActionSummonMiniMonster()
	{
		if (this.miniMonsterPattern != null) {
			if (GamePlayManager.GetInstance () != null) {
				AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.summonMiniMonster,1f);
			}
			List<GameObject> _listMiniMonster = new List<GameObject> ();
			this.miniMonsterPattern.transform.position = this.transform.position;
			for (int i = 0; i < this.miniMonsterPattern.transform.childCount; i++) {
				GameObject _pattern = miniMonsterPattern.transform.GetChild (i).gameObject;
				MonsterPlaceHolder _monsterPlaceHolder = _pattern.GetComponent <MonsterPlaceHolder> ();
				GameObject monsterPrefab =  _monsterPlaceHolder.monsterPrefab;
				GameObject _tmpObj = PathologicalGames.PoolManager.Pools["Monsters"].Spawn (monsterPrefab.transform, new Vector3 (this.transform.position.x, this.transform.position.y - 1f), this.transform.rotation, this.transform.parent).gameObject;
				// By default a monster heads straight down to the wave's end y at its slot's x. If
				// its placeholder has moveToDestination set, it heads to that destination instead.
				Vector2 _des = new Vector2 (_pattern.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave);
				if (_monsterPlaceHolder.moveToDestination) {
					Vector3 _destination = _monsterPlaceHolder.destination;
					_des = new Vector2 (_destination.x, _destination.y);
				}

				float _tmpHp = _monsterPlaceHolder.hp;
				// HP and score are raised to at least 1, so an HP of 0.5 becomes 1.
				if (_tmpHp < 1) {
					_tmpHp = 1;
				}
				int _tmpBonusScore = _monsterPlaceHolder.scoreBonus;
				if (_tmpBonusScore < 1) {
					_tmpBonusScore = 1;
				}
				_tmpObj.GetComponent<MonsterControler> ().Install (_tmpHp, _tmpBonusScore, this.speedOfMiniMonster, _des);

				//set chuyển động thứ 1 đến tất cả các pattern
				Vector2 _posToGoFirst = new Vector2 (_pattern.transform.position.x, _pattern.transform.position.y);
				LeanTween.move (_tmpObj, _posToGoFirst, 1f);
				_listMiniMonster.Add (_tmpObj);
			}
			yield return new WaitForSeconds (1.2f);
			if (_listMiniMonster.Count > 0) {
				for (int i = 0; i < _listMiniMonster.Count; i++) {
					if (_listMiniMonster [i] != null) {
						_listMiniMonster [i].GetComponent <MonsterControler> ().SetUpMove ();
					}
				}
			}
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	public void SetUpShotSpreadRandomOnCenter()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.shotSpreadRandomOnCenter) {
			this.state = State.shotSpreadRandomOnCenter;
			//set action
			if (this.animator != null) {
				// Trigger for the random centre spread; the coroutine below is the fallback with
				// no animator.
				this.animator.SetTrigger ("ShotSpreadRandomOnCenter");
			} else {
				StartCoroutine (DoActionShotSpreadRandomOnCenter ());
			}
		}
	}
	public IEnumerator DoActionShotSpreadRandomOnCenter()
	{
		this.gunSpreadRandomOnCenterController.SetUpShot (LeanTweenType.notUsed);
		while (this.gunSpreadRandomOnCenterController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		this.ResetState ();
		this.attackControler.SetFinishAction();
	}
	/// <summary>
	/// Stops other tweens and moves straight down to the wave's end y at a steady speedToLeft. When
	/// it arrives, the leader turns off its enemies and calls DrawWave. Unlike SetUpDie, this drops
	/// no loot.
	/// </summary>
	public void SetUpLeave()
	{
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (this.state != State.leave) {
			this.state = State.leave;
			if (LeanTween.isTweening (gameObject)) {
				LeanTween.cancel (gameObject);
			}
			if (this.animator != null) {
				this.animator.SetTrigger ("Leave");
			}
			//set action
			float speed = this.speedToLeft;
			// Both points share the boss's x, so this is the vertical gap alone. From y 5 to an
			// end y of −7 at a speed of 4, time is 12 / 4 = 3 seconds.
			float dis = Vector2.Distance (new Vector2 (this.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave), new Vector2 (this.transform.position.x, this.transform.position.y));
			float time = dis / speed;
			LeanTween.moveY (this.gameObject, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave, time).setEase(LeanTweenType.linear).setOnComplete(()=>{
				BossLeaderController bossLeaderCtrl = this.transform.parent.gameObject.GetComponent<BossLeaderController>();
				if (bossLeaderCtrl != null) {
					bossLeaderCtrl.DissableAllEnemies();
					bossLeaderCtrl.DrawWave();
				}
			});
		}
	}

	void OnSpawned()
	{
	}
	/// <summary>
	/// PoolManager calls this when it despawns the boss, so the next spawn starts uninstalled with
	/// its original drop rates.
	/// </summary>
	void OnDespawned()
	{
		this.Reset ();
	}
}
