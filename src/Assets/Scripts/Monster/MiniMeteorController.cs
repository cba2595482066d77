/*
 * Runs a pooled enemy from spawn to despawn. Install sets hit points, element, score and gun
 * settings once per spawn, and may raise the drop rates of gold items. SetUpMove tweens the enemy
 * toward a point, and SetUpHit applies bullet damage, a hit flash and hit effects. SetUpDie drops
 * items, plays effects, may fire a last shot and add score, then despawns the enemy into the
 * "Bosses" pool. That despawn runs Reset, which clears state, cancels tweens and restores drop
 * rates from the copy Awake took. Move, hit, explode, die and energy calls return early until
 * Install has run.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class MiniMeteorController : EnemyControler
{
	public enum State { 
		none,
		move,
		die,
		getEnergy
	}

	public enum SubState {
		none,
		hit,
	}

	/// <summary>
	/// Current main phase; die blocks later move, hit and energy calls and makes SetUpDie run its
	/// body once.
	/// </summary>
	private State state;

	/// <summary>
	/// Holds hit while a flash is running, so a second flash cannot start until DoActionHit clears
	/// it.
	/// </summary>
	private SubState subState;

	public GunControler gunSpreadController;

	private int level;

	/// <summary>
	/// Set by Install and cleared by Reset, so Install's body runs once per spawn.
	/// </summary>
	private bool isInstalled;

	/// <summary>
	/// Gates applying damage and dying from hp in SetUpHit; it is true only between Install and
	/// Reset.
	/// </summary>
	private bool canBeDamaged;
	
	void Awake() {
		info = GetComponent<MyCharacterInfo> ();
		
		//set hp bar
		if(this.hpBarPrefab != null) {
			this.hpBar = Instantiate(this.hpBarPrefab);
			this.hpBar.transform.SetParent(this.transform);
			// Centers the bar on the placeholder by shifting it left by half its width; a
			// placeholder at x 2 with width 1 puts the bar at x 1.5.
			this.hpBar.transform.position = new Vector3(this.hpBarPlaceHolder.transform.position.x - this.hpBar.GetComponent<HealthBarController>().GetSize().x/2, this.hpBarPlaceHolder.transform.position.y, 0f);
			
			// Puts every child sprite of the bar on the Enemy layer at order 100.
			for (int i = 0; i < this.hpBar.transform.childCount; i++) {
				SpriteRenderer sp = this.hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
				sp.sortingLayerName = "Enemy";
				sp.sortingOrder = 100;
			}
			this.healthBarController = this.hpBar.GetComponent<HealthBarController>();
			// The bar stays hidden until the first damaging hit shows it.
			this.hpBar.SetActive(false);
		}
		
		//role
		if(this.itemTypeDrop != null) {
			// Copies each entry into a new object so Reset can undo the rate boosts from Install;
			// nothing in this class changes these copies after Awake.
			this.save_itemTypeDrop = new ItemTypeDrop[this.itemTypeDrop.Length];
			for(int i = 0; i < this.itemTypeDrop.Length; i++) {
				ItemTypeDrop tm = new ItemTypeDrop();
				tm.item = this.itemTypeDrop[i].item;
				tm.tyLeXuatHien = this.itemTypeDrop[i].tyLeXuatHien;
				this.save_itemTypeDrop[i] = tm;
			}
		}
	}
	
	//reset
	void Reset() {
		// Runs from OnDespawned and returns the pooled object to its state before Install, so the
		// next spawn starts fresh.
		this.state = State.none;
		this.subState = SubState.none;
		this.isInstalled = false;
		this.canBeDamaged = false;
		
		MoveAroundController mc = GetComponent<MoveAroundController>();
		if(mc != null) {
			mc.Reset();
		}
		if(LeanTween.isTweening(this.gameObject)) {
			LeanTween.cancel(this.gameObject);
		}
		if(this.piecesOfBody != null) {
			for(int i = 0; i < this.piecesOfBody.Count; i++) {
				SpriteRenderer sp = this.piecesOfBody[i].GetComponent<SpriteRenderer>();
				// Clears any hit flash left on, since the coroutine that would clear it stops when
				// the object is disabled.
				sp.material.SetFloat("_FlashAmount", 0f);
			}
		}
		if(this.body != null) {
			this.body.transform.localScale = new Vector3(1, 1, 1);
		}
		
		//reset gun 
		if(this.gunSpreadController != null) {
			this.gunSpreadController.Reset();
		}
		
		//reset health bar
		if(this.hpBar != null) {
			this.healthBarController.Reset();
			this.hpBar.SetActive(false);
		}
		
		//reset rate drop
		if(this.itemTypeDrop != null) {
			for(int i = 0; i < this.itemTypeDrop.Length; i++) {
				// Restores the base rates; without this, each spawn would stack another bonus and
				// doubling on top of the last.
				this.itemTypeDrop[i].tyLeXuatHien = this.save_itemTypeDrop[i].tyLeXuatHien;
			}
		}
	}
	
	/// <summary>
	/// Ignored if already installed; the values given here last until the next despawn.
	/// </summary>
	public void Install(int _lv, float _hp, int _scoreBonus, MyCharacterInfo.Element _element, Transform _parentOfBullet = null) {
		if(!isInstalled) {
			this.isInstalled = true;
			this.isInstalled = true;
			this.canBeDamaged = true;
			this.level = _lv;
			
			//set hp and element
			info.hp = _hp;
			info.element = _element;
			
			this.scoreBonus = _scoreBonus;
			
			//set hp bar
			if(this.healthBarController != null) {
				this.healthBarController.Install(this.info.hp);
				this.healthBarController.Health = this.info.hp;
			}
			
			//set type of gun
			this.gunSpreadController.Install(1);
			
			//set gun speed
			int lv = Mathf.Min(this.level, Constant.MAX_BOSS_SPEED_UP_LEVEL);
			// Level is capped, then each level above 1 adds 0.01; level 5, if within the cap,
			// gives 0.04, and level 1 gives 0.
			this.gunSpreadController.additionalSpeed = 0.01f * (lv - 1);
			
			//set parent of bullet
			if(_parentOfBullet == null) {
				// Without a given parent, bullets go under this enemy's parent rather than under
				// the enemy.
				this.gunSpreadController.SetParentOfBullet(this.transform.parent);
			} else {
				this.gunSpreadController.SetParentOfBullet(_parentOfBullet);
			}
			this.gunSpreadController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			//effect of skill in ammo
			if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && 
				PcPlayerManager.GetInstance().GetControlerOfPlayer() != null) {
				// The block runs if either bonus applies. Only gold01 to gold03 are changed: the
				// player's bonus is added, then the sum is doubled if the consumable has quantity.
				// For example, rate 10 with bonus 5 and the consumable becomes 30.
				if(PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0f ||
				   ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
					if(this.itemTypeDrop != null) {
						for(int i = 0; i < this.itemTypeDrop.Length; i++) {
							ItemControler itemControler = this.itemTypeDrop[i].item.GetComponent<ItemControler>();
							if(itemControler.id == ItemControler.ItemID.gold01 || itemControler.id == ItemControler.ItemID.gold02 ||
							   itemControler.id == ItemControler.ItemID.gold03) {
								this.itemTypeDrop[i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;
								if(ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && 
									ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
									this.itemTypeDrop[i].tyLeXuatHien = this.itemTypeDrop[i].tyLeXuatHien * 2f;
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Setting none also lifts the die block on move and energy calls, and lets a new move start.
	/// </summary>
	public void ResetState() {
		this.state = State.none;
	}
	
	public void SetUpMove(float _speed, Vector2 _destination, bool _selfDestruction) {
		if(!this.isInstalled) {
			return;
		}
		if(this.state == State.die) {
			return;
		}
		// A call made while already moving is ignored, so the first destination stands.
		if(this.state != State.move) {
			this.state = State.move;
			float dis = Vector2.Distance(new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y), _destination);
			// Time is distance over speed, so the tween keeps a constant speed; 6 units at speed 2
			// takes 3 seconds.
			float time = dis / _speed;
			
			LeanTween.move(this.gameObject, _destination, time).setOnComplete(() => {
				//self destruction
				if(_selfDestruction) {
					DestroyEnemy();
				}
			});
		}
	}
	
	public void SetUpHit(Collider2D _bodyOfBullet) {
		if(!this.isInstalled) {
			return;
		}

		if(this.state == State.die) {
			return;
		}
		//set state is hit
		if(_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss && this.subState != SubState.hit) {
			this.subState = SubState.hit;
			
			//get piece of body
			if(this.piecesOfBody == null) {
				this.piecesOfBody = new List<GameObject>();
				if(this.body != null && this.body.GetComponent<SpriteRenderer>() != null) {
					this.piecesOfBody.Add(this.body);
				}

				for(int i = 0; i < this.body.transform.childCount; i++) {
					SpriteRenderer sp = this.body.transform.GetChild(i).GetComponent<SpriteRenderer>();
					if(sp != null) {
						this.piecesOfBody.Add(this.body.transform.GetChild(i).gameObject);
					}
				}
			}
			for(int i = 0; i < this.piecesOfBody.Count; i++) {
				SpriteRenderer sp = this.piecesOfBody[i].GetComponent<SpriteRenderer>();
				sp.material.SetFloat("_FlashAmount", 0.2f);
			}

			// The flash lasts 0.05 seconds before DoActionHit clears it.
			StartCoroutine(DoActionHit(0.05f));
		}

		GameObject bullet = _bodyOfBullet.transform.parent.gameObject;
		//get bullet info
		BulletInfo bulletInfo = bullet.GetComponent<BulletInfo>();
		if (bulletInfo != null) {

			//effect hit
			if(bulletInfo.effectHit != null) {
				// The effect goes at the bullet's PosOfEffectHit child if there is one, else at
				// the enemy, moved by up to 0.1 on each axis.
				Transform posOfHitTransform = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
				GameObject posOfHit = posOfHitTransform != null ? posOfHitTransform.gameObject : null;

				Vector3 positionOfEffect = this.transform.position;
				if(posOfHit == null) {
					positionOfEffect = this.transform.position;

					positionOfEffect.y += Random.Range(-0.1f, 0.1f);
					positionOfEffect.x += Random.Range(-0.1f, 0.1f);
				} else {
					positionOfEffect = posOfHit.transform.position;

					positionOfEffect.y += Random.Range(-0.1f, 0.1f);
					positionOfEffect.x += Random.Range(-0.1f, 0.1f);
				}

				if(bulletInfo.effectHit != null) {
					if(GamePlayManager.GetInstance() != null) {
						AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit, 1f);
					}

					if (EffectManager.GetInstance () != null) {
						EffectManager.GetInstance ().CreateEffect (bulletInfo.effectHit, positionOfEffect, this.gameObject, 
							this.speed * 3 / 4, new Vector2 (this.transform.position.x, GamePlayManager.GetInstance ().waveManagerInfo.posYEndOfWave));
					}
				}
			}
			
			//explosion bullet
			if(bulletInfo.style == BulletInfo.BulletStyle.canExplode) {
				if (ExplosionManager.GetInstance () != null && bulletInfo.explosionBonus != null) {
					Transform posOfHitTransform = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
					GameObject posOfHit = posOfHitTransform != null ? posOfHitTransform.gameObject : null;
					Vector3 positionOfEffect = this.transform.position;

					if(posOfHit == null) {
						positionOfEffect = this.transform.position;
						
						positionOfEffect.y += Random.Range(-0.1f, 0.1f);
						positionOfEffect.x += Random.Range(-0.1f, 0.1f);
					} else {
						positionOfEffect = posOfHit.transform.position;
						
						positionOfEffect.y += Random.Range(-0.1f, 0.1f);
						positionOfEffect.x += Random.Range(-0.1f, 0.1f);
					}				
					ExplosionManager.GetInstance ().CreateExplosion (bulletInfo.explosionBonus, positionOfEffect, 0f, bulletInfo, bulletInfo.soundExplode);
				}
			} 
			
			//damage
			else if(bullet.GetComponent<BulletInfo>().canDamageToBoss && this.canBeDamaged) {
				
				// Armored enemies take the bullet's armor-pierce damage; others take its total
				// damage against their element.
				if (this.info.hasArmor) {
					this.info.hp -= bullet.GetComponent<BulletInfo>().GetArmorPierceDamage ();
				} else {
					this.info.hp -= bullet.GetComponent<BulletInfo>().GetTotalDamage(this.info.element);
				}
				
				//update health bar
				if(this.hpBar != null) {
					if(!this.hpBar.activeSelf) {
						this.hpBar.SetActive(true);
					}
					if(this.healthBarController != null) {
						this.healthBarController.Health = this.info.hp;
					}
				}
				
				// Laser hits hide the laser's collider object and return at once. They skip the
				// bullet removal below, and a death here adds no score.
				if(bulletInfo.style == BulletInfo.BulletStyle.laser) {
					_bodyOfBullet.gameObject.SetActive(false);
					if(this.info.hp <= 0) {
						SetUpDie(false, false);
					}
					return;
				}
			}
			
			//destroy bullet
			if(!bulletInfo.canPenetrated) {
				// Non-penetrating projectiles are removed by their tag: missiles and plain bullets
				// through their controllers, while explosions are left alone.
				if(_bodyOfBullet.CompareTag("Missile")) {
					bullet.gameObject.GetComponent<MissileControler>().DestroyMissile();
				} else if(_bodyOfBullet.CompareTag("Explosion")) {
					
				} else {
					bullet.gameObject.GetComponent<BulletControler>().DestroyBullet();
				}
			}
		}
		
		//set die
		if(this.canBeDamaged && this.info.hp <= 0) {
			SetUpDie(false, true);
		}
	}

	/// <summary>
	/// Waits, then clears the flash and subState so the next qualifying hit can flash again.
	/// </summary>
	private IEnumerator DoActionHit(float _time)
	{
		yield return new WaitForSeconds(_time);
		if (this.piecesOfBody != null) {
			for(int i = 0; i < this.piecesOfBody.Count; i++) {
				SpriteRenderer sp = this.piecesOfBody[i].GetComponent<SpriteRenderer>();
				sp.material.SetFloat("_FlashAmount", 0f);
			}
		}
		this.subState = SubState.none;
	}

	/// <summary>
	/// Dies with a final shot but gives no score.
	/// </summary>
	public void SetUpExplode() {
		if(!this.isInstalled) {
			return;
		}
		SetUpDie(true, false);
	}
	
	public void SetUpDie(bool _hasFinalShot, bool _addBonusScore) {
		if(!this.isInstalled) {
			return;
		}
		if(this.state != State.die) {
			this.state = State.die;
			
			if(this.piecesOfBody != null) {
				for(int i = 0; i < this.piecesOfBody.Count; i++) {
					SpriteRenderer sp = this.piecesOfBody[i].GetComponent<SpriteRenderer>();
					sp.material.SetFloat("_FlashAmount", 0f);
				}
			}
			
			//destroy move around
			if(LeanTween.isTweening(this.gameObject)) {
				LeanTween.cancel(this.gameObject);
			}
			
			//set item drop
			if(ItemManager.GetInstance() != null && this.itemTypeDrop != null && this.itemTypeDrop.Length > 0 && this.maxItemDrop >= this.minItemDrop) {
				// The int Random.Range excludes its upper bound, hence the +1. Min 0 and max 2
				// gives 0, 1 or 2 items, and 0 drops nothing.
				int itemValue = Random.Range(this.minItemDrop, this.maxItemDrop + 1);
				if(itemValue == 1) {
					ItemManager.GetInstance().CreateItem(this.itemTypeDrop, this.transform.position, false);
				} else if(itemValue > 1) {
					ItemManager.GetInstance().CreateItems(this.itemTypeDrop, itemValue, this.transform.position, false);
				}
			}
			
			//set effect die
			if(effDie != null && EffectManager.GetInstance () != null) {
				EffectManager.GetInstance ().CreateEffect (effDie, this.transform.position, null, 0, Vector2.zero);
			}
			
			//final shot
			if(_hasFinalShot && this.gunSpreadController != null){
				// Fires the gun once more as the enemy dies.
				this.gunSpreadController.SetUpShot(LeanTweenType.notUsed);
			}
			
			//add score
			if(_addBonusScore) {
				this.AddScoreBonus();
			}
			
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.monsterDie, 1f);
			
			this.DestroyEnemy();
		}
	}
	
	/// <summary>
	/// Double score doubles both the points added and the popup, so a bonus of 50 adds 100. A bonus
	/// of zero or less adds nothing.
	/// </summary>
	private void AddScoreBonus() {
		//add score and show popup score
		int killingScorePlus = scoreBonus;
		if (killingScorePlus > 0 && PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && 
			PcPlayerManager.GetInstance().GetControlerOfPlayer() != null) {
			if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingDoubleScore) {
				GamePlayManager.GetInstance().collectionInfo.killingScore += killingScorePlus * 2;
				ScorePopupManager.CreatePopup (this.transform.position, (killingScorePlus * 2).ToString());
			} else {
				GamePlayManager.GetInstance().collectionInfo.killingScore += killingScorePlus;
				ScorePopupManager.CreatePopup (this.transform.position, (killingScorePlus).ToString());
			}
		}
	}
	
	public void SetUpGetEnergy () {
		if(!this.isInstalled) {
			return;
		}
		if(this.state == State.die) {
			return;
		}
		// Only records the state; in this class it has no effect beyond letting a later SetUpMove
		// start a tween.
		if(this.state != State.getEnergy) {
			this.state = State.getEnergy;
		}
	}
	
	public void DestroyEnemy() {
		// Skips despawning when the object is already inactive, so a second call after despawn
		// does nothing.
		if (!this.gameObject.activeSelf) {
			return;
		}
		PoolManager.Pools["Bosses"].Despawn (this.gameObject.transform);
	}
	
	
	void OnSpawned() {
	}
	
	/// <summary>
	/// The pool calls this on despawn, and Reset readies the object for its next spawn.
	/// </summary>
	void OnDespawned() {
		Reset();
	}
}
