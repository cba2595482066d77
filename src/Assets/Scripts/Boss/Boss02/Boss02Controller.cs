/*
 * Runs one boss through a series of actions, each driven by a tween, an animator trigger or a
 * coroutine. Install scales HP by level, arms two bombs and four guns, and raises gold drop rates
 * for player bonuses; Reset, run on despawn, undoes all of this. Every action method checks
 * isInstalled and the die state, and sets state so that a repeat call does nothing. When an action
 * completes it calls ResetState and then attackControler.SetFinishAction, so the attack controller
 * can start the next one. Bullets reach SetUpHit, which flashes the sprites, spawns hit effects,
 * takes off HP and calls SetUpDie at zero or below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss02Controller : BossControler {

	public GameObject laser;
	public GunControler gunLaserController;
	public GunControler gunSpreadController;
	public GunControler gunSpreadFinalController;
	public GunControler gunSpreadRandomController;

	LineRenderer laserController;
	Animator laserAnimator;

	public enum State
	{
		none,
		intro,
		shotLaser,
		shotSpread,
		shotSpreadRandom,
		moveX,
		shake,
		die,
		shotSpreadFinal,
		dissapear
	}

	public enum SubState
	{
		none,
		hit
	}

	/// <summary>
	/// The current action. Each SetUp method ignores a call for the action already running, and
	/// once state is die they refuse every action; only ResetState can clear it.
	/// </summary>
	State state;
	/// <summary>
	/// Set to hit while a flash is showing, so further hits don't restart the flash until
	/// DoActionHit clears it.
	/// </summary>
	SubState subState;

	public float moveTime;

	/// <summary>
	/// viTriNo and phamViNo are passed as given to SetShowEffectDie when the boss dies.
	/// </summary>
	public Vector2 viTriNo;
	public Vector2 phamViNo;

	public Boss02AttackController attackControler;

	public Boss02AnimationController animController;

	/// <summary>
	/// Assigned by Install and cleared by Reset; each bomb is used only while it is non-null and
	/// active.
	/// </summary>
	GameObject bombOnLeft, bombOnRight;
	BombController bombOnLeftController, bombOnRightController;

	void Awake()
	{
		info = GetComponent<MyCharacterInfo>();
		// Taken from the animation controller's current animator; when it is null, the shot
		// actions start their coroutines directly instead of setting a trigger.
		animator = animController.currentAnimator;
		laserController = laser.GetComponent<LineRenderer> ();
		laserAnimator = laser.GetComponent<Animator> ();

		if(hpBarPrefab != null)
		{
			hpBar = Instantiate(hpBarPrefab) as GameObject;
			hpBar.transform.SetParent(transform);
			// The bar is placed half its own width to the left of the placeholder, at the
			// placeholder's height; for a bar of width 4 and a placeholder at x 3, the bar's x
			// becomes 1.
			hpBar.transform.position = new Vector3(hpBarPlaceHolder.transform.position.x - hpBar.GetComponent<HealthBarController>().GetSize().x/2, hpBarPlaceHolder.transform.position.y, 0);
			// Every child sprite of the bar moves to the Enemy sorting layer at order 100, so it
			// draws above sprites on that layer with a lower order.
			for (int i = 0; i < hpBar.transform.childCount; i++)
			{
				SpriteRenderer childRenderer = hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
				childRenderer.sortingLayerName = "Enemy";
				childRenderer.sortingOrder = 100;
			}
			healthBarController = hpBar.GetComponent<HealthBarController>();
			// Stays hidden until the boss first takes damage; SetUpHit shows it.
			hpBar.SetActive(false);
		}
		// Keeps the starting tyLeXuatHien of every drop so that Reset can restore them after
		// Install has raised them.
		if (itemTypeDrop != null) {
			save_itemTypeDrop = new ItemTypeDrop [itemTypeDrop.Length];
			for (int i = 0; i < itemTypeDrop.Length; i++) {
				ItemTypeDrop newItemTypeDrop = new  ItemTypeDrop ();
				newItemTypeDrop.item = itemTypeDrop [i].item;
				newItemTypeDrop.tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien;
				save_itemTypeDrop [i] = newItemTypeDrop;
			}
		} 
	}

	/// <summary>
	/// Returns the boss to its state before Install: no action, not installed, not damageable,
	/// tweens cancelled and hit flash cleared.
	/// </summary>
	void Reset()
	{
		state = State.none;
		subState = SubState.none;
		isInstalled = false;
		canBeDamaged = false;
		//huy action di chu,, tween,
		if (LeanTween.isTweening(gameObject))
		{
			LeanTween.cancel(gameObject);
		}

		if (piecesOfBody != null) {
			for(int i = 0; i< piecesOfBody.Count; i ++) {
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
			}
		}
		if (body != null) {
			body.SetActive (false);
			// The body is toggled off and on and its rotation zeroed, which removes any tilt left
			// by SetUpShake.
			body.SetActive (true);
			body.transform.rotation = Quaternion.identity;
		}

		if(hpBar != null)
		{
			healthBarController.Reset();
			hpBar.SetActive(false);
		}

		bombOnLeft = bombOnRight = null;
		bombOnLeftController = bombOnRightController = null;

		laser.SetActive (false);
		laser.SetActive (true);
		// Both ends of the line are set to the origin, so no aim line from the last laser stays
		// visible.
		laser.GetComponent<LineRenderer>().SetPosition(0, new Vector3(0,0,0));
		laser.GetComponent<LineRenderer>().SetPosition(1,  new Vector3(0,0,0));

		if(gunLaserController != null)
		{
			gunLaserController.Reset();
		}

		if(gunSpreadController != null)
		{
			gunSpreadController.Reset();
		}

		if(gunSpreadRandomController != null)
		{
			gunSpreadRandomController.Reset();
		}

		if(gunSpreadFinalController != null)
		{
			gunSpreadFinalController.Reset();
		}

		if(attackControler)
		{
			attackControler.Reset();
		}
		//hoi lai ti le roi do ban dau cho boss
		if (itemTypeDrop != null) {
			// Indices match save_itemTypeDrop, which Awake sized from this same array.
			for (int i = 0; i < itemTypeDrop.Length; i++) {
				itemTypeDrop [i].tyLeXuatHien = save_itemTypeDrop [i].tyLeXuatHien;
			}
		} 
	}

	public void Install(int _lv, MyCharacterInfo.Element _element, GameObject _bombOnLeft, GameObject _bomOnRight)
	{
		// Runs only once until Reset clears isInstalled, so repeated calls cannot stack the
		// drop-rate boosts.
		if (!isInstalled) {
			isInstalled = true;
			canBeDamaged = false;
			level = _lv;
			// Level 100 gives (100/20 - 1) * 1500 = 6000 HP and level 130 gives 8250. From level
			// 131 on, HP is level * 125, so level 131 gives 16375.
			if(level <= 130)
			{
				info.hp = ((float)level/20 - 1f)*1500f;
			}
			else 
			{
				info.hp = level*125;
			}

			if(healthBarController != null)
			{
				healthBarController.Install(info.hp);
			}

			info.element = _element;

			bombOnLeft = _bombOnLeft;
			bombOnLeftController = bombOnLeft.GetComponent<BombController>();

			bombOnRight = _bomOnRight;
			bombOnRightController = bombOnRight.GetComponent<BombController>();

			// Both bombs get the boss's level and element; the 80 is passed as given.
			bombOnLeftController.Install(_lv, 80f, info.element, null);
			bombOnRightController.Install(_lv, 80f, info.element, null);
			// The guns' speed bonus grows with level but stops at
			// Constant.MAX_BOSS_SPEED_UP_LEVEL; at level 1 it is zero.
			int levelBoss = Mathf.Min(level, Constant.MAX_BOSS_SPEED_UP_LEVEL);
			gunLaserController.Install(1);
			gunLaserController.additionalSpeed = additionalSpeed * (levelBoss-1);
			gunLaserController.SetParentOfBullet(transform.parent);
			gunLaserController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			gunSpreadController.Install(1);
			gunSpreadController.additionalSpeed = additionalSpeed * (levelBoss-1);
			gunSpreadController.SetParentOfBullet(transform.parent);
			gunSpreadController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			gunSpreadRandomController.Install(1);
			gunSpreadRandomController.additionalSpeed = additionalSpeed * (levelBoss-1);
			gunSpreadRandomController.SetParentOfBullet(transform.parent);
			gunSpreadRandomController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			gunSpreadFinalController.Install(1);	
			gunSpreadFinalController.additionalSpeed = additionalSpeed * (levelBoss-1);
			// Bullets from the final-spread gun are parented one level higher than the other guns'
			// bullets.
			gunSpreadFinalController.SetParentOfBullet(transform.parent.parent);
			gunSpreadFinalController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			// Needs a player and its controller. Gold items gold01 to gold03 get
			// jewelDropRateBonus added, then the rate is doubled while an X2HighCoinsDropRateItem
			// is held; a rate of 10 with a bonus of 5 and the item becomes 30.
			if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null && PcPlayerManager.GetInstance ().GetControlerOfPlayer () != null) {
				if (PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus > 0 || (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)) {
					if (itemTypeDrop != null) {
						for (int i = 0; i < itemTypeDrop.Length; i++) {
							ItemControler itemControler = itemTypeDrop [i].item.GetComponent<ItemControler> ();
							if (itemControler.id == ItemControler.ItemID.gold01 || itemControler.id == ItemControler.ItemID.gold02 || itemControler.id == ItemControler.ItemID.gold03) {
								itemTypeDrop [i].tyLeXuatHien += PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus;
								if ((ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)) {
									itemTypeDrop [i].tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien * 2;
								}
							}
						}
					}
				}
			}
		}
	}

    //======= SAU KHI BOSS ĐI VÀO MÀN HÌNH
    public void SetUpAttackActionMore()
	{
		// Hands control to the attack controller, which starts its first action; does nothing
		// before Install.
		if(!isInstalled) return;

		if(attackControler != null)
		{
			attackControler.SetUpAction();
		}
	}


	/// <summary>
	/// Clears only state, so the same action can be started again; subState and any running tweens
	/// are left as they are.
	/// </summary>
	public void ResetState()
	{
		state = State.none;
	}

	public void SetUpIntro()
	{
		if(!isInstalled) return;
		
		if(state != State.intro)
		{
			state = State.intro;

			// The target height is 2.5 units below the top edge of the main camera's view.
			float endPointY = Camera.main.transform.position.y + StaticObj.SizeOfCamera ().y/2 - 2.5f;

			if(bombOnLeft != null && bombOnLeft.activeSelf)
			{
				// The bombs slide 4 units out to each side while the boss descends.
				bombOnLeftController.SetUpMoveHorizontal(-4);
			}

			if(bombOnRight != null && bombOnRight.activeSelf)
			{
				bombOnRightController.SetUpMoveHorizontal(4);
			}

			// The boss can't be damaged until this 3-second descent ends. At the end, damage is
			// enabled, the attack controller is told the intro has finished, and the parent's
			// BossLeaderController, if there is one, starts its timing.
			LeanTween.moveY(gameObject, endPointY, 3f).setOnComplete(()=>{
				ResetState();

				if(LeanTween.isTweening(gameObject))
				{
					LeanTween.cancel(gameObject);
				}

				canBeDamaged = true;
				attackControler.SetFinishAction();

				BossLeaderController leader = transform.parent.gameObject.GetComponent<BossLeaderController>();
				if (leader != null) {
					leader.StartTiming ();
				}

			});
		}
	}

	public void SetUpHit(Collider2D _bodyOfBullet)
	{
		if(!isInstalled) return;

		if(state == State.die) return;

		// Expects the collider to be a child of the bullet object that holds BulletInfo.
		if(((BulletInfo)_bodyOfBullet.transform.parent.GetComponent(typeof(BulletInfo))).canDamageToBoss)
		{
			if(subState != SubState.hit)
			{
				subState = SubState.hit;

				// The flashable parts are gathered on the first hit and reused afterwards: the
				// body itself if it has a SpriteRenderer, plus each direct child that has one.
				if(piecesOfBody == null)
				{
					piecesOfBody = new List<GameObject>();

					if(body != null && body.GetComponent<SpriteRenderer>() != null)
					{
						piecesOfBody.Add(body);
					}

					for(int i =0; i < body.transform.childCount; i++)
					{
						SpriteRenderer childRenderer = body.transform.GetChild(i).GetComponent<SpriteRenderer>();
						if(childRenderer != null)
						{
							piecesOfBody.Add(body.transform.GetChild(i).gameObject);
						}
					}
				}
				for(int i = 0; i< piecesOfBody.Count; i ++) {
					piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0.2f);
				}

				// The flash lasts 0.05 seconds before DoActionHit turns it off.
				StartCoroutine (DoActionHit (0.05f));
			}
		}

		GameObject bulletObject = _bodyOfBullet.transform.parent.gameObject;
		BulletInfo bulletInfo = bulletObject.GetComponent<BulletInfo>();

		if(bulletInfo != null)
		{
			if(bulletInfo.effectHit != null)
			{
				// The hit effect appears at the bullet's PosOfEffectHit child if it has one,
				// otherwise at the boss, jittered by up to 0.1 units on each axis.
				Transform posEffectRoot = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
				Vector3 posEffect = this.transform.position;
				if(posEffectRoot == null)
				{
					posEffect = this.transform.position;
					posEffect.y += Random.Range(-0.1f, 0.1f);
					posEffect.x += Random.Range(-0.1f, 0.1f);
				}
				else
				{
					posEffect = posEffectRoot.transform.position;
					posEffect.y += Random.Range(- 0.1f,0.1f);
					posEffect.x += Random.Range(- 0.1f,0.1f);
				}
				if(bulletInfo.effectHit != null)
				{
					if(GamePlayManager.GetInstance() != null)
					{
						AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hit, 1f);
					}

					if(EffectManager.GetInstance() != null)
					{
						// The effect is given three quarters of speed and a target at the boss's x
						// and the wave's end y.
						EffectManager.GetInstance().CreateEffect(bulletInfo.effectHit, posEffect, gameObject, speed*3f/4f, 
						                                         new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}					
				}
			}

			// Exploding bullets spawn their bonus explosion here, and the direct-damage branch
			// below is skipped for them.
			if(bulletInfo.style == BulletInfo.BulletStyle.canExplode)
			{
				if(ExplosionManager.GetInstance() != null && bulletInfo.explosionBonus != null)
				{
					
					Vector3 posEffect = this.transform.position;
					Transform posEffectRoot = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
					if(posEffectRoot == null)
					{
						posEffect = this.transform.position;
						posEffect.y += Random.Range(- 0.1f,0.1f);
						posEffect.x += Random.Range(- 0.1f,0.1f);
					}
					else
					{
						posEffect = posEffectRoot.transform.position;
						posEffect.y += Random.Range(- 0.1f,0.1f);
						posEffect.x += Random.Range(- 0.1f,0.1f);
					}
					
					ExplosionManager.GetInstance().CreateExplosion(bulletInfo.explosionBonus, posEffect, 0f,
					                                               bulletInfo, bulletInfo.soundExplode);
				}
             
			}
			else if(bulletObject.GetComponent<BulletInfo>().canDamageToBoss && canBeDamaged)
			{
				// An armoured boss takes the bullet's armour-pierce damage; otherwise the damage
				// depends on the boss's element.
				if(info.hasArmor)
				{
					info.hp -= bulletObject.GetComponent<BulletInfo>().GetArmorPierceDamage();
				}
				else 
				{
					info.hp -= bulletObject.GetComponent<BulletInfo>().GetTotalDamage(info.element);
				}

				if(hpBar != null)
				{
					if(hpBar.activeSelf == false)
					{
						hpBar.SetActive(true);
					}

					if(healthBarController != null)
					{
						healthBarController.Health = info.hp;
					}
				}
				
				// A laser hit disables only the collider that hit and returns early, so the laser
				// is not destroyed; the death check runs here instead of at the end of the method.
				if(bulletInfo.style == BulletInfo.BulletStyle.laser)
				{
					_bodyOfBullet.gameObject.SetActive(false);

					if(info.hp <= 0)
					{
						SetUpDie();
					}
					return;
				}
			}

            // Non-penetrating projectiles are removed: missiles through MissileControler,
            // everything else through BulletControler. Explosions are left as they are.
            if (!bulletInfo.canPenetrated)
            {
                if (_bodyOfBullet.CompareTag("Missile"))
                {
                    bulletObject.gameObject.GetComponent<MissileControler>().DestroyMissile();
                }
                else if (_bodyOfBullet.CompareTag("Explosion"))
                {

                }
                else
                {
                    bulletObject.gameObject.GetComponent<BulletControler>().DestroyBullet();
                }
            }
		}

		// SetUpDie protects itself from running twice through the die state.
		if(canBeDamaged && info.hp <= 0 )
		{
			SetUpDie();
		}
	}

	/// <summary>
	/// After _time seconds, turns off the flash and allows the next hit to flash again.
	/// </summary>
	IEnumerator DoActionHit(float _time)
	{
		yield return new WaitForSeconds (_time);
		if (piecesOfBody != null) {
			for (int i = 0; i < piecesOfBody.Count; i++) {
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
			}
		}
		subState = SubState.none;
	}

	public void SetUpDie()
	{
		if(!isInstalled) return;
		// Death waits for a live player; with none, the boss stays alive even at zero HP.
		if(PcPlayerManager.GetInstance().GetPlayer() == null)
			return;

		if(state != State.die)
		{
			state = State.die;
			if (piecesOfBody != null) {
				for(int i = 0; i< piecesOfBody.Count; i ++) {
					piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
				}
			}
			if(LeanTween.isTweening(gameObject)) LeanTween.cancel(gameObject);
			// Idle is played and the animator is advanced by 0.1 seconds, so the pose switches at
			// once.
			animator.Play("Idle");
			animator.Update(0.1f);

			if(ItemManager.GetInstance() != null &&  itemTypeDrop != null
			   && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
			{
				// Random.Range on ints excludes its upper bound, hence the +1. With minItemDrop 1
				// and maxItemDrop 3, the boss drops 1 to 3 items; a roll of 0 drops nothing.
				int numberOfItems = Random.Range(minItemDrop , maxItemDrop + 1);
				if(numberOfItems == 1)
				{
					ItemManager.GetInstance().CreateItem(itemTypeDrop, transform.position, false);
				}
				else if(numberOfItems >1) 
				{
					ItemManager.GetInstance().CreateItems(itemTypeDrop, numberOfItems, transform.position, false);
				}
			}

			if(BossManagerControler.GetInstance () != null) {
				BossManagerControler.GetInstance().SetShowEffectDie(effDie, transform.position, viTriNo, phamViNo);
			}
			// The parent's leader clears the remaining enemies and ends the wave.
			BossLeaderController leaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
			if(leaderController != null)
			{
				leaderController.DestroyAllEnemies();
				leaderController.EndWave();
			}
		}
	}


	/// <summary>
	/// Does not change state, so this can run alongside another action.
	/// </summary>
	public void SetUpBombIntro()
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(bombOnLeft != null && bombOnLeft.activeSelf)
		{
			bombOnLeftController.SetUpIntro();
		}

		if(bombOnRight != null && bombOnRight.activeSelf)
		{
			bombOnRightController.SetUpIntro();
		}
		
		StartCoroutine(DoActionBombIntro());
	}

	/// <summary>
	/// Waits for the left bomb's intro, then the right bomb's, before reporting the action
	/// finished.
	/// </summary>
	IEnumerator DoActionBombIntro()
	{
		if(bombOnLeft != null && bombOnLeft.activeSelf)
		{
			yield return bombOnLeftController.CheckIntroFinish();
		}

		if(bombOnRight != null && bombOnRight.activeSelf)
		{
			yield return bombOnRightController.CheckIntroFinish();
		}

		attackControler.SetFinishAction();
	}


	public void SetUpShotLaser()
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.shotLaser)
		{
			state = State.shotLaser;

			// With an animator, only the trigger is set here; the public DoActionShotLaser
			// coroutine is what finishes the action.
			if(animator != null)
			{
				animator.SetTrigger("ShotLaser");
			}
			else 
			{
				StartCoroutine(DoActionShotLaser());
			}
	
		}
	}

	public IEnumerator DoActionShotLaser()
	{
		int maxCountShot = 1;
		int countShot = 0;
		
		while(state == State.shotLaser && countShot < maxCountShot)
		{
			// The target's x is random in [-5.23, 5.23], at y -13.
			Vector3 _des = new Vector3(Random.Range(-5.23f, 5.23f), -13, 0);
			Vector3 dir = _des - gunLaserController.transform.position;
			dir.Normalize();
			// Atan2 gives the angle from the +x axis, and subtracting 90 turns the gun's up axis
			// toward the target. A target straight below gives -90 - 90 = -180, which points the
			// gun down.
			float zAngle = Mathf.Atan2(dir.y, dir.x)*Mathf.Rad2Deg - 90;
			gunLaserController.transform.rotation = Quaternion.Euler(0f, 0f, zAngle);

			if(GamePlayManager.GetInstance() != null)
			{
				AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.laserAim, 1f);
			}

			// The line drawn from the gun to the target shows the aim before the shot.
			laserController.SetPosition(0, gunLaserController.transform.position);
			laserController.SetPosition(1, _des);

			laserAnimator.SetTrigger("aim");
			// The shot fires only after the laser's Aim animation ends.
			yield return StartCoroutine(laserAnimator.WaitForFinish("Aim"));

			gunLaserController.SetUpShot();
			// With maxCountShot at 1, the loop fires once and finishes.
			countShot++;
			if(countShot >= maxCountShot)
			{
				ResetState();
				attackControler.SetFinishAction();
				yield break;
			}
			yield return new WaitForSeconds(2f);
		}
	}	

	public void SetUpShotSpread()
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.shotSpread)
		{
			state = State.shotSpread;

			if(animator != null)
			{
				animator.SetTrigger("ShotSpread");
			}
			else 
			{
				StartCoroutine(DoActionShotSpread());
			}
		}
	}

	public IEnumerator DoActionShotSpread()
	{
		int maxCountShot = 1;
		int countShot = 0;

		while(state == State.shotSpread && countShot < maxCountShot)
		{
			gunSpreadController.SetUpShot();
			// After each volley the gun turns 12 degrees further about z. The turn stays on the
			// gun, so the next spread action starts from the new angle.
			float _angleZ = float.Parse(gunSpreadController.transform.rotation.eulerAngles.z.ToString()) + 12;
			gunSpreadController.transform.rotation = Quaternion.Euler(float.Parse(gunSpreadController.transform.rotation.eulerAngles.x.ToString()),
			                                                          float.Parse(gunSpreadController.transform.rotation.eulerAngles.y.ToString()),
			                                                          _angleZ);

			countShot++;
			if(countShot >= maxCountShot)
			{
				ResetState();
				attackControler.SetFinishAction();
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void SetUpMoveX(float _x)
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.moveX)
		{
			state = State.moveX;
			
			// Slides to x = _x over moveTime, with sine easing at both ends.
			LeanTween.moveX(gameObject, _x, moveTime).setEase(LeanTweenType.easeInOutSine)
				.setOnComplete(()=>{
					ResetState();
					attackControler.SetFinishAction();
				});
		}
	}

	public void SetUpShotSpreadRandom()
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.shotSpreadRandom)
		{
			state = State.shotSpreadRandom;

			if(animator != null)
			{
				animator.SetTrigger("ShotSpreadRandom");
			}
			else 
			{
				StartCoroutine(DoActionShotSpreadRandom());
			}
		}
	}

	public IEnumerator DoActionShotSpreadRandom()
	{
		// Fires once, then finishes the action and leaves the coroutine.
		while(state == State.shotSpreadRandom)
		{
			gunSpreadRandomController.SetUpShot();

			ResetState();
			attackControler.SetFinishAction();
			yield break;
		}
	}

	/// <summary>
	/// Holds the id of the first shake tween, so one that is still running is cancelled before a
	/// new shake starts.
	/// </summary>
	int idTweenBodyShake;
	
	public void SetUpShake(float shakeTime)
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.shake)
		{
			state = State.shake;

			if(LeanTween.isTweening(idTweenBodyShake))
			{
				LeanTween.cancel(body, idTweenBodyShake);
			}

			// The rotation goes to 330 degrees (30 degrees the other way) in a sixth of shakeTime,
			// then to 30 over a third of it with 2 ping-pong loops, then back to 0 in a sixth. The
			// last step finishes the action.
			idTweenBodyShake = LeanTween.rotateZ(body, 330f, shakeTime/(6)).setEase(LeanTweenType.easeOutQuad)
				.setOnComplete(()=>{
					LeanTween.rotateZ(body, 30f, shakeTime/(3)).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong(2).setOnComplete(()=>{
						LeanTween.rotateZ(body, 0, shakeTime/(6)).setEase(LeanTweenType.easeOutQuad).setOnComplete(()=>{
							ResetState();
							attackControler.SetFinishAction();
						});
					});
				}).id;
		}
	}

	public void SetUpShotSpreadFinal()
	{	
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.shotSpreadFinal)
		{
			state = State.shotSpreadFinal;
			StartCoroutine(DoActionShotSpreadFinal());
		}
	}

	IEnumerator DoActionShotSpreadFinal()
	{
		// Fires two volleys 0.25 seconds apart, turning the gun 12 degrees between them as
		// DoActionShotSpread does.
		int maxCountShot = 2;
		int countShot = 0;

		while(state == State.shotSpreadFinal && countShot < maxCountShot)
		{
			gunSpreadFinalController.SetUpShot();
			float _angleZ = float.Parse(gunSpreadFinalController.transform.rotation.eulerAngles.z.ToString()) + 12;
			gunSpreadFinalController.transform.rotation = Quaternion.Euler(float.Parse(gunSpreadFinalController.transform.rotation.eulerAngles.x.ToString()),
			                                                          float.Parse(gunSpreadFinalController.transform.rotation.eulerAngles.y.ToString()),
			                                                          _angleZ);

			countShot++;
			if(countShot >= maxCountShot)
			{
				ResetState();
				attackControler.SetFinishAction();
				yield break;
			}
			yield return new WaitForSeconds(0.25f);
		}
	}

	public void SetUpDissapear()
	{
		if(!isInstalled) return;
		
		if(state == State.die) return;

		if(state != State.dissapear)
		{
			state = State.dissapear;
			StartCoroutine(DoActionDissapear());
		}
	}

	IEnumerator DoActionDissapear()
	{
		// Moves the whole parent group, not just the boss, to (99, 99, 0). After 4 seconds the
		// leader disables all enemies and calls DrawWave.
		transform.parent.position = new Vector3(99, 99, 0); 
		yield return new WaitForSeconds(4f);

		BossLeaderController _bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();

		if(_bossLeaderController != null)
		{
			_bossLeaderController.DissableAllEnemies();
			_bossLeaderController.DrawWave();
		}
	}



	void OnSpawned()
	{

	}

	/// <summary>
	/// Runs Reset, so the boss carries no state, tweens, bombs or raised drop rates into its next
	/// use.
	/// </summary>
	void OnDespawned()
	{
		Reset();
	}

}
