/*
 * Runs one boss enemy as a set of actions, each entered through a SetUp method and finished
 * through a DoAction coroutine. Each SetUp method does nothing before Install or after death, and
 * ignores a repeat call while its own state is current. It then either sets an animator trigger or
 * starts the matching DoAction directly. Every action that completes calls ResetState and
 * attackControler.SetFinishAction, which hands control back to the attack controller. SetUpHit
 * subtracts bullet damage from info.hp, and SetUpDie drops items, shows the death effect and ends
 * the wave. Despawning calls Reset, which clears all state so Install can run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss05Controller : BossControler
{
	/// <summary>
	/// Each value other than none marks the action in progress; none means idle, so any SetUp
	/// method will accept a call.
	/// </summary>
	public enum State
	{
		none,
		intro,
		shotSpreadOnLeft,
		shotSpreadOnRight,
		shotSpreadOnCenter,
		shotSpreadAllOnCenter,
		shotSpiral,
		shotSpreadAndPursue,
		changeElement,
		kamekameha3Times,
		leave,
		die
	}
	
	/// <summary>
	/// Tracks only the short hit flash, separately from the action state, so a flash can play
	/// during any action.
	/// </summary>
	public enum SubState
	{
		none,
		hit
	}
	
	/// <summary>
	/// Exactly one action value at a time; each SetUp method compares against it to refuse
	/// re-entry, and die blocks every later action.
	/// </summary>
	private State state;
	/// <summary>
	/// While hit, further hits do not restart the flash until DoActionHit clears it.
	/// </summary>
	private SubState subState;
	
	//	determine weapon
	public GameObject laserBeam;
	public GunControler gunSpreadOnLeftController;
	public GunControler gunSpreadOnRightController;
	public GunControler gunSpreadOnCenterController;
	public GunControler gunSpreadAllOnCenterController;
	public GunControler gunSpiralController;
	public GunControler gunSpreadAndPursueController;
	
	//	position and range of explosion of effect die
	public Vector2 viTriNo;
	/// <summary>
	/// Passed together with viTriNo to the boss manager when the death effect is shown.
	/// </summary>
	public Vector2 phamViNo;
	public Boss05AttackController attackControler;
	public Boss05AnimationController animController;
	
	// element
	private MyCharacterInfo.Element currentElement;
	
	public Boss05SpriteHolder neutralSprites;
	public Boss05SpriteHolder fireSprites;
	public Boss05SpriteHolder iceSprites;
	public Boss05SpriteHolder steelSprites;
	
	public SpriteRenderer bodyRenderer;
	public SpriteRenderer eyeRenderer;
	public SpriteRenderer eyeHoleRenderer;
	public SpriteRenderer leftShieldRenderer;
	public SpriteRenderer leftEyeHoleOnShieldRenderer;
	public SpriteRenderer leftEyeOnShieldRenderer;
	public SpriteRenderer leftHandRenderer;
	public SpriteRenderer rightShieldRenderer;
	public SpriteRenderer rightEyeHoleOnShieldRenderer;
	public SpriteRenderer rightEyeOnShieldRenderer;
	public SpriteRenderer rightHandRenderer;
	public SpriteRenderer legRenderer;
	
	/// <summary>
	/// Position at the start of a kamehameha dive; Kamehameha returns to its y after the laser.
	/// </summary>
	private Vector3 _savePos;
	/// <summary>
	/// Dives completed in the current kamehameha skill; compared against _loop to decide whether to
	/// dive again.
	/// </summary>
	private int _countLoop;
	private int _loop = 3;
	
	//	=========================================================
	//									BASIC
	//	=========================================================
	void Awake()
	{
		// The animator reference is copied once here, so a later change to
		// animController.currentAnimator is not seen by this class.
		info = GetComponent<MyCharacterInfo>();
		
		animator = animController.currentAnimator;
			
		if(hpBarPrefab != null)
		{
			hpBar = Instantiate(hpBarPrefab) as GameObject;
			hpBar.transform.SetParent(transform);
			// Shifts the bar left by half its width from the placeholder x. For example, with the
			// placeholder at x = 0 and a bar width of 2, the bar is placed at x = -1.
			hpBar.transform.position = new Vector3(hpBarPlaceHolder.transform.position.x - hpBar.GetComponent<HealthBarController>().GetSize().x / 2, hpBarPlaceHolder.transform.position.y, 0);
			for(int i = 0; i < hpBar.transform.childCount; i ++)
			{
				SpriteRenderer sprite = hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
				// Every bar sprite is moved to the Enemy layer at order 100, so it draws over
				// sprites with lower orders in that layer.
				sprite.sortingLayerName = "Enemy";
				sprite.sortingOrder = 100;
			}
			
			healthBarController = hpBar.GetComponent<HealthBarController>();
			
			hpBar.SetActive(false);
		}
		
		if(itemTypeDrop != null)
		{
			// Keeps a separate copy of each drop rate, because Install may raise the live rates
			// and Reset must restore them from this copy.
			save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
			for(int i = 0; i < itemTypeDrop.Length; i ++)
			{
				ItemTypeDrop itd = new ItemTypeDrop();
				itd.item = itemTypeDrop[i].item;
				itd.tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien;
				save_itemTypeDrop[i] = itd;
			}
		}
	}
	
	/// <summary>
	/// Returns the boss to its uninstalled, idle condition; it is called from OnDespawned so the
	/// same object can be installed again.
	/// </summary>
	void Reset()
	{
		state = State.none;
		subState = SubState.none;
		
		isInstalled = false;
		canBeDamaged = false;
		
		//reset, change element the default value element
		ChangeToElement(MyCharacterInfo.Element.normal);

		// Cancels intro, leave or dive movement so their completion callbacks cannot act on a
		// reset boss.
		if(LeanTween.isTweening(gameObject))
		{
			LeanTween.cancel(gameObject);
		}
		
		if(piecesOfBody != null)
		{
			for(int i = 0; i < piecesOfBody.Count; i ++)
			{
				// Clears any hit flash that was still showing when the boss was reset.
				piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
			}
		}
				
		if(body != null)
		{
			body.transform.rotation = Quaternion.identity;
		}
		
		if(hpBar != null)
		{
			healthBarController.Reset();
			
			hpBar.SetActive(false);
		}	
		
		if(laserBeam != null)
		{
			laserBeam.SetActive(false);
		}
		
		if(gunSpreadOnLeftController != null)
		{
			gunSpreadOnLeftController.Reset();
		}
		if(gunSpreadOnRightController != null)
		{
			gunSpreadOnRightController.Reset();
		}
		if(gunSpreadOnCenterController != null)
		{
			gunSpreadOnCenterController.Reset();
		}
		if(gunSpreadAllOnCenterController != null)
		{
			gunSpreadAllOnCenterController.Reset();
		}
		if(gunSpiralController != null)
		{
			gunSpiralController.Reset();
		}
		if(gunSpreadAndPursueController != null)
		{
			gunSpreadAndPursueController.Reset();
		}
		if(attackControler)
		{
			attackControler.Reset();
		}
		
		
		if(itemTypeDrop != null)
		{
			for(int i = 0; i < itemTypeDrop.Length; i ++)
			{
				// Undoes the gold-rate boost from Install. This relies on save_itemTypeDrop having
				// been built in Awake with the same length.
				itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop[i].tyLeXuatHien;
			}
		}
		
	}
	
	//	install boss
	public void Install(int _lv, MyCharacterInfo.Element _element)
	{
		// Runs only once per install; a second call is ignored until Reset clears isInstalled, so
		// the drop-rate boost below cannot stack.
		if(isInstalled == false)
		{
			isInstalled = true;
			canBeDamaged = false;
			
			level = _lv;
			// hpMultiplier is level/20 - 2, floored at 0. Level 40 or lower gives 0, so hp is 600.
			// Level 100 gives 3, so hp is 600 + 4200 = 4800.
			hpMultiplier = level / 20f - 2f;
			if(hpMultiplier < 0)
				hpMultiplier = 0;
			
			// At level 130 the first formula gives 600 + 4.5 * 1400 = 6900. Level 131 switches to
			// the second formula, giving (6.55 - 1) * 2500 = 13875.
			if(level <= 130)
			{
				info.hp = 600f + hpMultiplier * 1400f;
			}
			else
			{
				info.hp = (level / 20f - 1f) * 2500f;
			}
					
			if(healthBarController != null)
			{
				// The bar's full value is the hp just computed, so later Health updates in
				// SetUpHit show as a fraction of it.
				healthBarController.Install(info.hp);
			}
			
			// Only the damage element is set here; currentElement and the sprites keep whatever
			// ChangeToElement last applied.
			info.element = _element;
			
			//	speed of bullet
			int realLevel = Mathf.Min(level, Constant.MAX_BOSS_SPEED_UP_LEVEL);
			
			// Only the left, right and spread-and-pursue guns receive the player as a target.
			// Bullets are parented to the boss's parent rather than the boss, so they do not move
			// with the boss.
			gunSpreadOnLeftController.Install(1);
			gunSpreadOnLeftController.additionalSpeed = additionalSpeed * (realLevel - 1);
			gunSpreadOnLeftController.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
			gunSpreadOnLeftController.SetParentOfBullet(transform.parent);	
			gunSpreadOnLeftController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
			
			gunSpreadOnRightController.Install(1);
			gunSpreadOnRightController.additionalSpeed = additionalSpeed * (realLevel - 1);
			gunSpreadOnRightController.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
			gunSpreadOnRightController.SetParentOfBullet(transform.parent);	
			gunSpreadOnRightController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
			
			gunSpreadOnCenterController.Install(1);
			gunSpreadOnCenterController.additionalSpeed = additionalSpeed * (realLevel - 1);
			gunSpreadOnCenterController.SetParentOfBullet(transform.parent);	
			gunSpreadOnCenterController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
			
			gunSpreadAllOnCenterController.Install(1);
			gunSpreadAllOnCenterController.additionalSpeed = additionalSpeed * (realLevel - 1);
			gunSpreadAllOnCenterController.SetParentOfBullet(transform.parent);	
			gunSpreadAllOnCenterController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
			
			gunSpiralController.Install(1);
			gunSpiralController.additionalSpeed = additionalSpeed * (realLevel - 1);
			gunSpiralController.SetParentOfBullet(transform.parent);	
			gunSpiralController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
			
			gunSpreadAndPursueController.Install(1);
			gunSpreadAndPursueController.additionalSpeed = additionalSpeed * (realLevel - 1);
			gunSpreadAndPursueController.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
			gunSpreadAndPursueController.SetParentOfBullet(transform.parent);	
			gunSpreadAndPursueController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
			
			if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null) {					
				// The boost applies only when the player has a jewel bonus or owns at least one
				// double-coin item.
				if(PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0 ||
					(ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)) {
					if(itemTypeDrop != null)
					{
						for(int i = 0; i < itemTypeDrop.Length; i ++)
						{
							ItemControler itemControler = itemTypeDrop[i].item.GetComponent<ItemControler>();
							// Only the three gold item ids are boosted; other drops keep their
							// rates.
							if(itemControler.id == ItemControler.ItemID.gold01 || itemControler.id == ItemControler.ItemID.gold02 || itemControler.id == ItemControler.ItemID.gold03)
							{
								// The bonus is added first and then doubled. For example, a rate
								// of 10 with a bonus of 5 and the double item gives (10 + 5) * 2 =
								// 30, and with no bonus it gives 20.
								itemTypeDrop[i].tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien + PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;
								if(ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
									itemTypeDrop[i].tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien * 2;
								}
							}
						}
					}
				}
			}	
		}
	}
	
	//	setup attack action more
	public void SetUpAttackActionMore()
	{
		// Does nothing until Install has run.
		if(isInstalled == false)
		{
			return;
		}
		
		if(attackControler != null)
		{
			attackControler.SetUpAction();
		}
	}
	
	//	reset state of boss
	public void ResetState () 
	{
		// Only the action state is cleared; a running hit flash continues. Because SetUp methods
		// reject only their own current state, clearing it lets the same action be chosen again.
		state = State.none;
	}
	
	//=====================	INTRO	=======================
	public void SetUpIntro()
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.intro)
		{
			state = State.intro;
			
			// Places the boss 2.5 units below the top edge of the camera view. For example, with
			// the camera at y = 0 and a view height of 10, targetY is 5 - 2.5 = 2.5.
			float targetY = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y/2 - 2.5f;
			
			// The boss cannot be damaged during this one-second entry; damage is enabled only in
			// the completion callback.
			LeanTween.moveY(gameObject, targetY, 1).setOnComplete(
					() 
					=>
				{
					ResetState ();
				
					if(LeanTween.isTweening(gameObject))
					{
						LeanTween.cancel(gameObject);
					}
					
					canBeDamaged = true;
					// Signals the attack controller that the intro is over, and then starts the
					// leader's timing if the parent has a BossLeaderController.
					attackControler.SetFinishAction();
					
					BossLeaderController bossLeader = transform.parent.gameObject.GetComponent<BossLeaderController>();
					if(bossLeader != null)
					{
						bossLeader.StartTiming();
		
					}
					
				}
			);
			
			
			
		}
	}
	
	//=====================	HIT	=======================
	public void SetUpHit (Collider2D _bodyOfBullet) 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		//	set up hit for all pieces of body
		if(_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss)
		{
			if(subState != SubState.hit)
			{
				subState = SubState.hit;
				//cache all piece of pieces
				if(piecesOfBody == null)
				{
					piecesOfBody = new List<GameObject>();
					if(body != null && body.GetComponent<SpriteRenderer>() != null)
					{
						piecesOfBody.Add(body);
					}
					for(int i = 0; i < body.transform.childCount; i ++)
					{
						SpriteRenderer renderer = body.transform.GetChild(i).GetComponent<SpriteRenderer>();
						if((renderer != null))
						{
							piecesOfBody.Add(body.transform.GetChild(i).gameObject);
						}
					}
				}
				for(int i = 0; i < piecesOfBody.Count; i ++)
				{
					piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.2f);
				}
				// The flash lasts 0.05 seconds, after which DoActionHit clears it and allows the
				// next flash.
				StartCoroutine(DoActionHit(0.05f));
			}
		}
		
		GameObject bullet = _bodyOfBullet.transform.parent.gameObject;
		BulletInfo bulletInfo = bullet.GetComponent<BulletInfo>();
		
		if(bulletInfo != null)
		{
			if(bulletInfo.effectHit != null)
			{
				Transform posOfEffectHit = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
				GameObject posOfEffectHitObj = posOfEffectHit != null ? posOfEffectHit.gameObject : null;
				Vector3 _errorPos = transform.position;
				
				// The hit effect is placed at the bullet's PosOfEffectHit child if it has one,
				// otherwise at the boss position, jittered by up to 0.1 on each axis.
				if(posOfEffectHitObj == null)
				{
					_errorPos = transform.position;
					_errorPos.y += Random.Range(-0.1f, 0.1f);
					_errorPos.x += Random.Range(-0.1f, 0.1f);
				}
				else
				{
					_errorPos = posOfEffectHitObj.transform.position;
					_errorPos.y += Random.Range(-0.1f, 0.1f);
					_errorPos.x += Random.Range(-0.1f, 0.1f);
				}
	
				if(bulletInfo.effectHit != null)
				{
					if(GamePlayManager.GetInstance() != null)
					{
						AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit);
					}
					if(EffectManager.GetInstance() != null)
					{
						// Passes three quarters of the boss speed and a point at the boss x and
						// the wave's end y to the effect manager.
						EffectManager.GetInstance().CreateEffect(bulletInfo.effectHit, _errorPos, gameObject, speed * 3 / 4, new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}
				}
			}
			
			//	type of bullet ?
			if(bulletInfo.style == BulletInfo.BulletStyle.canExplode)
			{
				if(ExplosionManager.GetInstance() != null && bulletInfo.explosionBonus != null)
				{
					Transform posOfEffectHit = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
					GameObject posOfEffectHitObj = posOfEffectHit != null ? posOfEffectHit.gameObject : null;
					Vector3 _errorPos = transform.position;
					
					if(posOfEffectHitObj == null)
					{
						_errorPos = transform.position;
						_errorPos.y += Random.Range(-0.1f, 0.1f);
						_errorPos.x += Random.Range(-0.1f, 0.1f);
					}
					else
					{
						_errorPos = posOfEffectHitObj.transform.position;
						_errorPos.y += Random.Range(-0.1f, 0.1f);
						_errorPos.x += Random.Range(-0.1f, 0.1f);
					}
					ExplosionManager.GetInstance().CreateExplosion(bulletInfo.explosionBonus, _errorPos, 0, bulletInfo, bulletInfo.soundExplode);
				}
			}
			else if(bullet.GetComponent<BulletInfo>().canDamageToBoss && canBeDamaged == true)
			{
				// With armor only the bullet's armor-pierce damage counts. Otherwise damage is
				// computed against info.element, which ChangeToElement changes during the fight.
				if(info.hasArmor)
				{
					info.hp -= bullet.GetComponent<BulletInfo>().GetArmorPierceDamage();
				}
				else
				{
					info.hp -= bullet.GetComponent<BulletInfo>().GetTotalDamage(info.element);
				}
				
				if(hpBar != null)
				{
					// The bar stays hidden until the first damaging hit.
					if(!hpBar.activeSelf)
					{
						hpBar.SetActive(true);
					}

					if(healthBarController != null)
					{
						healthBarController.Health = info.hp;
					}
						
				}
				
				//	if it is a laser
				if(bulletInfo.style == BulletInfo.BulletStyle.laser)
				{
					// The laser's collider object is turned off and the method returns at once,
					// which skips the bullet destruction and the final death check below.
					_bodyOfBullet.gameObject.SetActive(false);
					
					if(info.hp <= 0)
					{
						SetUpDie();
					}
					
					return; //stop don't continue
				}
			}
			
			// if not penetrating, destroy bullets
			if(bulletInfo.canPenetrated == false)
			{
				// The cleanup depends on the tag: a missile runs its own destroy, an explosion is
				// left alone, and anything else is treated as a plain bullet.
				if(_bodyOfBullet.CompareTag("Missile"))
				{
					bullet.gameObject.GetComponent<MissileControler>().DestroyMissile();
				}
				else if(_bodyOfBullet.CompareTag("Explosion"))
				{
					//pass
				}
				else
				{
					bullet.gameObject.GetComponent<BulletControler>().DestroyBullet();
				}
			}
		}
		
		//	destroy
		if(canBeDamaged == true)
		{
			if(info.hp <= 0)
			{
				SetUpDie();
			}
		}
	}
	
	/// <summary>
	/// Coroutine started by SetUpHit that turns the flash off after the delay and reopens subState
	/// for the next hit.
	/// </summary>
	private IEnumerator DoActionHit (float _time) 
	{
		yield return new WaitForSeconds(_time);
					
		if(piecesOfBody != null)
		{
			for(int i = 0; i < piecesOfBody.Count; i ++)
			{
				piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
			}
		}
		
		subState = SubState.none;
	}
	
	//=====================	DIE	=======================
	public void SetUpDie () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		// Without a player the boss does not die; state stays unchanged, so a later call can still
		// run the death.
		if(PcPlayerManager.GetInstance().GetPlayer() == null)
		{
			return;
		}
		
		if(state != State.die)
		{
			state = State.die;
			
			if(piecesOfBody != null)
			{
				for(int i = 0; i < piecesOfBody.Count; i ++)
				{
					piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
				}
			}
			
			//render body sprite
			animator.Play("Idle");
			
			//rebuild skeleton booost!
			animator.Update(0.1f);
			
			if(LeanTween.isTweening(gameObject))
			{
				LeanTween.cancel(gameObject);
			}
			
			//	create gift
			if(ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
			{
				// The integer Random.Range excludes its maximum, so the +1 makes maxItemDrop
				// reachable. For example, a minimum of 1 and a maximum of 3 gives 1, 2 or 3 items,
				// and a result of 0 drops nothing.
				int totalItemDrop = Random.Range(minItemDrop, maxItemDrop + 1);
				if(totalItemDrop == 1)
				{
					ItemManager.GetInstance().CreateItem(itemTypeDrop, transform.position, false);
				}
				else if(totalItemDrop > 1)
				{
					ItemManager.GetInstance().CreateItems(itemTypeDrop, totalItemDrop, transform.position, false);
				}
			}
			
			//	effect die
			if(BossManagerControler.GetInstance() != null)
			{
				BossManagerControler.GetInstance().SetShowEffectDie(effDie, transform.position, viTriNo, phamViNo);
			}
			
			BossLeaderController bossLeader = transform.parent.gameObject.GetComponent<BossLeaderController>();
			if(bossLeader != null)
			{
				// Other enemies are cleared and the wave is ended, provided the parent has a
				// BossLeaderController.
				bossLeader.DestroyAllEnemies();
				bossLeader.EndWave();
			}
		}
	}
	
	//	=====================	SHOT SPREAD ON LEFT	=======================
	public void SetUpShotSpreadOnLeft () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.shotSpreadOnLeft)
		{
			state = State.shotSpreadOnLeft;
			
			// With an animator, this method only sets the trigger and does not start
			// DoActionShotSpreadOnLeft; the coroutine starts here only when there is no animator.
			if(animator != null)
			{
				animator.SetTrigger("AttackLeft");
			}
			else
			{
				StartCoroutine(DoActionShotSpreadOnLeft());
			}
		}
	}
	
	/// <summary>
	/// Fires once and reports the action finished at once, without waiting for the gun to stop.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnLeft () 
	{
		//shot
		if(gunSpreadOnLeftController != null)
		{
			gunSpreadOnLeftController.SetUpShot(LeanTweenType.notUsed);
		}
		
		ResetState();
		attackControler.SetFinishAction();
		
		yield break;
	}
	
	//	=====================	SHOT SPREAD ON RIGHT	=======================
	public void SetUpShotSpreadOnRight () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.shotSpreadOnRight)
		{
			state = State.shotSpreadOnRight;
			
			if(animator != null)
			{
				animator.SetTrigger("AttackRight");
			}
			else
			{
				StartCoroutine(DoActionShotSpreadOnRight());
			}
		}
	}
	
	/// <summary>
	/// Like the left volley, this finishes as soon as the shot is started.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnRight () 
	{
		//shot
		if(gunSpreadOnRightController != null)
		{
		gunSpreadOnRightController.SetUpShot(LeanTweenType.notUsed);
		}
		
		ResetState();
		attackControler.SetFinishAction();
		
		yield break;
	}
	
	//	=====================	SHOT SPIRAL	=======================
	public void SetUpShotSpiral () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.shotSpiral)
		{
			state = State.shotSpiral;
			
			if(animator != null)
			{
				animator.SetTrigger("AttackSpiral");
			}
			else
			{
				StartCoroutine(DoActionShotSpiral());
			}
		}
	}
	
	/// <summary>
	/// Unlike the left and right volleys, this waits, one physics step at a time, until the spiral
	/// gun returns to its none state before finishing.
	/// </summary>
	public IEnumerator DoActionShotSpiral () 
	{
		//shot
		if(gunSpiralController != null)
		{
			gunSpiralController.SetUpShot(LeanTweenType.notUsed);
		}
		
		while(gunSpiralController.GetCurrentState() != GunControler.State.none)
		{
			yield return new WaitForFixedUpdate();
		}
		
		ResetState();
		attackControler.SetFinishAction();
		
		yield break;
	}
	
	//	=====================	CHANGE ELEMENT	=======================
	public void SetUpChangeElement () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.changeElement)
		{
			state = State.changeElement;
			
			if(animator != null)
			{
				animator.SetTrigger("ChangeElement");
			}
			else
			{
				StartCoroutine(DoActionChangeElement());
			}
		}
	}
	
	/// <summary>
	/// Picks a random element that is neither the current one nor normal, so the boss never returns
	/// to normal through this action.
	/// </summary>
	public IEnumerator DoActionChangeElement () 
	{
		//random element
		List<MyCharacterInfo.Element> elements = new List<MyCharacterInfo.Element>()
		{
			MyCharacterInfo.Element.normal,
			MyCharacterInfo.Element.fire,
			MyCharacterInfo.Element.ice,
			MyCharacterInfo.Element.steel
		};
		
		// The new list is edited in place. For example, if the current element is fire, ice and
		// steel remain, and Random.Range(0, 2) picks one of them.
		List<MyCharacterInfo.Element> remainElements = elements;
		remainElements.Remove(currentElement);
		//	remove element normal
		remainElements.Remove(MyCharacterInfo.Element.normal);
		
		int _random = Random.Range(0, remainElements.Count);
		//change to element
		ChangeToElement(remainElements[_random]);
		
		ResetState ();
		attackControler.SetFinishAction();
		yield break;
	}
	
	//	=====================	SHOT SPREAD AND PURSUE	=======================
	
	public void SetUpShotSpreadAndPursue () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.shotSpreadAndPursue)
		{
			state = State.shotSpreadAndPursue;
			
			if(animator != null)
			{
				animator.SetTrigger("ShotSpreadAndPursue");
			}
			else
			{
				StartCoroutine(DoActionShotSpreadAndPursue());
			}
		}
	}
	
	/// <summary>
	/// Waits for the pursuing gun to finish before handing control back.
	/// </summary>
	public IEnumerator DoActionShotSpreadAndPursue () 
	{
		//pursue player
		//shot
		if(gunSpreadAndPursueController != null)
		{
			gunSpreadAndPursueController.SetUpShot(LeanTweenType.notUsed);
		}
		
		while(gunSpreadAndPursueController.GetCurrentState() != GunControler.State.none)
		{
			yield return new WaitForFixedUpdate();
		}
		
		ResetState();
		attackControler.SetFinishAction();
		
		yield break;
	}
	
		//	=====================	SHOT SPREAD ON CENTER	=======================
	public void SetUpShotSpreadOnCenter () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.shotSpreadOnCenter)
		{
			state = State.shotSpreadOnCenter;
			
			if(animator != null)
			{
				animator.SetTrigger("ShotSpreadOnCenter");
			}
			else
			{
				StartCoroutine(DoActionShotSpreadOnCenter());
			}
		}
	}
	
	/// <summary>
	/// Waits for the centre gun to finish before handing control back.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnCenter () 
	{
		//shot
		if(gunSpreadOnCenterController != null)
		{
			gunSpreadOnCenterController.SetUpShot(LeanTweenType.notUsed);
		}
		
		while(gunSpreadOnCenterController.GetCurrentState() != GunControler.State.none)
		{
			yield return new WaitForFixedUpdate();
		}
		
		ResetState ();
		attackControler.SetFinishAction();
		yield break;
	}
	
		//	=====================	SHOT SKILL KAMEHAMEHA 3 TIMES	=======================
	
	public void SetUpSkillKamekameha3Times () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.kamekameha3Times)
		{
			state = State.kamekameha3Times;
			// The counters are reset here, so the skill always starts with three dives.
			_countLoop = 0;
			_loop = 3;
			StartCoroutine(DoActionSkillKamehameha3Times());
		}
	}
	
	/// <summary>
	/// Performs one dive: it moves down to the player's x at y = 0 and then sets the Kamemeha
	/// trigger. Kamehameha runs the laser and then starts this coroutine again for the next dive.
	/// </summary>
	public IEnumerator DoActionSkillKamehameha3Times () 
	{
		// Saved on every dive, so each return goes to the height the boss had at the start of that
		// dive.
		_savePos = transform.position;
		
		// If another action has replaced this state or all dives are done, the coroutine ends
		// without moving or reporting finish.
		if(state == State.kamekameha3Times && _countLoop < _loop)
		{
			//pursue player
			yield return new WaitForFixedUpdate();
			
			if(PcPlayerManager.GetInstance() == null || PcPlayerManager.GetInstance().GetPlayer() == null)
			{
				ResetState();
				attackControler.SetFinishAction();
				yield break;
			}
			
			//move to pc
			float speed = 8;
			Vector3 des = transform.position;
			des.x = PcPlayerManager.GetInstance().GetPlayer().transform.position.x;
			des.y = 0;
			
			// The duration gives a constant average speed of 8. For example, moving from (2, 4) to
			// (-1, 0) covers 5 units and takes 0.625 seconds.
			float time = Vector3.Distance(des, transform.position)/speed;
			
			int idMoveFollowPc = LeanTween.move(gameObject, new Vector2(des.x, des.y), time).setEase(LeanTweenType.easeInCubic).id;
			
			//wait to finish pursuion
			while(LeanTween.isTweening(idMoveFollowPc))
			{
				yield return new WaitForFixedUpdate();
			}
			
			animator.SetTrigger("Kamemeha");
		}
	}
	
	/// <summary>
	/// Completes one dive with the laser active while the boss rises back up. It then either
	/// reports the skill finished or starts the next dive.
	/// </summary>
	public IEnumerator Kamehameha()
	{
		//create kamekameha laser
		if(laserBeam != null)
		{
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.usingPowerShot);
			laserBeam.SetActive(true);
		}
		
		float speed = 8;
		Vector3 des = transform.position;
		des.y = _savePos.y;
		// Only y changes, so the distance is vertical. For example, rising from 0 to 4 takes 4 / 8
		// = 0.5 seconds.
		float time = Vector3.Distance(des, transform.position)/speed;
		
		int idMoveBack = LeanTween.move(gameObject, new Vector2(des.x, des.y), time).setEase(LeanTweenType.easeOutCirc).id;
		
		//wait to finish move back
		while(LeanTween.isTweening(idMoveBack))
		{
			yield return new WaitForFixedUpdate();
		}
		
		//destroy kamekameha laser
		if(laserBeam != null)
		{
			laserBeam.SetActive(false);
		}
		
		_countLoop += 1;
		// With _loop at 3, the third return ends the skill; earlier returns start another dive.
		if(_countLoop >= _loop)
		{
			ResetState();
			attackControler.SetFinishAction();
			yield break;
		}
		
		StartCoroutine(DoActionSkillKamehameha3Times());
	}
	
		//	=====================	SHOT SPREAD ALL ON CENTER	=======================
	public void SetUpShotSpreadAllOnCenter () 
	{
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.shotSpreadAllOnCenter)
		{
			state = State.shotSpreadAllOnCenter;
			
			if(animator != null)
			{
				animator.SetTrigger("ShotSpreadAllOnCenter");
			}
			else
			{
				StartCoroutine(DoActionShotSpreadAllOnCenter());
			}
		}
	}
	
	/// <summary>
	/// Fires once and finishes immediately, like the left and right volleys.
	/// </summary>
	public IEnumerator DoActionShotSpreadAllOnCenter () 
	{
		//shot
		if(gunSpreadAllOnCenterController != null)
		{
			gunSpreadAllOnCenterController.SetUpShot(LeanTweenType.notUsed);
		}
		
		ResetState ();
		attackControler.SetFinishAction();
		yield break;
	}
	
		//	=====================	LEAVE	=======================
	
	public void SetUpLeave () {
		if(isInstalled == false)
		{
			return;
		}
		
		if(state == State.die)
		{
			return;
		}
		
		if(state != State.leave)
		{
			state = State.leave;
			
			// Cancels any running movement first, so the leave tweens are not mixed with intro or
			// dive tweens.
			if(LeanTween.isTweening(gameObject))
			{
				LeanTween.cancel(gameObject);
			}
			
			if(animator != null)
			{
				animator.SetTrigger("Leave");
			}
			
			//	active at the first
			LeanTween.moveY(gameObject, transform.position.y + 1, 1).setEase(LeanTweenType.easeOutCirc).	setOnComplete(
					() 
					=>
				{
					//	move to end map
					float speed = speedToLeft;
					// The duration is the vertical distance to the wave's end y divided by
					// speedToLeft. For example, from y = 4 to -10 at speed 7, the boss travels 14
					// units in 2 seconds.
					float distance = Vector2.Distance(new Vector2
					(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave), new Vector2(transform.position.x, transform.position.y));
					float time = distance/speed;

					LeanTween.moveY(gameObject, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave, time).setEase(LeanTweenType.easeInCirc).	setOnComplete(
								() 
								=>
							{
								BossLeaderController bossLeader = transform.parent.gameObject.GetComponent<BossLeaderController>();
								if(bossLeader != null)
								{
									// When it arrives, enemies are disabled and the wave is drawn
									// through the leader. The boss's own state stays leave.
									bossLeader.DissableAllEnemies();
									bossLeader.DrawWave();
								}
							}
						);
					
				}
			);
		}
	}

	//	=====================	SPAWNED	=======================
	private void OnSpawned()
	{
	}

	/// <summary>
	/// Despawning calls Reset, so a pooled boss starts uninstalled and idle the next time it is
	/// used.
	/// </summary>
	private void OnDespawned()
	{
		Reset();
	}
	
	/// <summary>
	/// Changes both the damage element and every body sprite. Calls with the current element are
	/// ignored, which avoids reassigning identical sprites.
	/// </summary>
	private void ChangeToElement(MyCharacterInfo.Element element)
	{
		if(currentElement != element)
		{
			currentElement = element;
			
			info.element = element;
			
			//set element sprite
			Boss05SpriteHolder targetHolder = neutralSprites;
			// Any element without a case keeps the neutral sprites.
			switch(element)
			{
				case MyCharacterInfo.Element.normal:
				{
					targetHolder = neutralSprites;
					break;
				}
				case MyCharacterInfo.Element.fire:
				{
					targetHolder = fireSprites;
					break;
				}
				case MyCharacterInfo.Element.ice:
				{
					targetHolder = iceSprites;
					break;
				}
				case MyCharacterInfo.Element.steel:
				{
					targetHolder = steelSprites;
					break;
				}
			}
			
			bodyRenderer.sprite = targetHolder.body;
			eyeRenderer.sprite = targetHolder.eye;
			eyeHoleRenderer.sprite = targetHolder.eyeHole;
			// Both shields share one sprite set, and the body's eye hole and both shield eye holes
			// use the same eyeHole sprite.
			leftShieldRenderer.sprite = targetHolder.shield;
			leftEyeHoleOnShieldRenderer.sprite = targetHolder.eyeHole;
			leftEyeOnShieldRenderer.sprite = targetHolder.eyeOnShield;
			leftHandRenderer.sprite = targetHolder.hand;
			rightShieldRenderer.sprite = targetHolder.shield;
			rightEyeHoleOnShieldRenderer.sprite = targetHolder.eyeHole;
			rightEyeOnShieldRenderer.sprite = targetHolder.eyeOnShield;
			rightHandRenderer.sprite = targetHolder.hand;
			legRenderer.sprite = targetHolder.leg;
		}
	}
}
