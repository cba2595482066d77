/*
 * Runs a level-scaled boss as a state machine. Install sets hit points, the four guns and the drop
 * rates once per spawn. Each SetUp* method sets `state` and then fires an animator trigger or
 * starts a coroutine. Each DoAction* coroutine carries out one move, then calls ResetState and
 * attackControler.SetFinishAction to hand control back. SetUpHit applies bullet damage and flashes
 * the body, and SetUpDie handles drops and ends the wave. A summoned shadow puts pets inside its
 * horizontal span to sleep, and OnDespawned calls Reset so the pooled object can be installed
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss06Controller : BossControler {
	public enum State {
		none,
		intro,
		summonShadow,
		shotSpreadRandom,
		createExplosion,
		shotSpreadOnCenter00,
		shotSpreadOnCenter01,
		shotNormalOnCenter,
		disappear,
		die,
		deviatePlayer,
	}

	public enum SubState {
		none,
		hit,
	}

	/// <summary>
	/// Current move. Each SetUp* acts only when this differs from its own value, so a running move
	/// is not restarted; most SetUp* methods refuse to act once it is `die`.
	/// </summary>
	private State state;
	/// <summary>
	/// `hit` while the damage flash is showing, so overlapping hits do not start more flash
	/// coroutines until DoActionHit clears it.
	/// </summary>
	private SubState subState;

	public GameObject shadowPrefab;
	public GameObject explosionPrefab;
	public GunControler gunSpreadReandomController;
	public GunControler gunSpreadOnCenter00Controller;
	public GunControler gunSpreadOnCenter01Controller;
	public GunControler gunNormalOnCenterController;

	/// <summary>
	/// The single summoned shadow. While it is non-null SetUpSummonShadow refuses to summon again,
	/// and DoActionCheckLullToSleep measures pets against its position.
	/// </summary>
	[HideInInspector]
	private ShadowController shadowController;

	/// <summary>
	/// Passed unchanged with effDie to BossManagerControler.SetShowEffectDie when the boss dies.
	/// </summary>
	public Vector2 viTriNo, phamViNo;

	public Boss06AttackController attackControler;
	public Boss06AnimationController animController;

	/// <summary>
	/// Caches components, builds the health bar, and snapshots the drop table. Runs before Install,
	/// which relies on `info`, `healthBarController` and `save_itemTypeDrop` being set here.
	/// </summary>
	void Awake () {
		info = GetComponent<MyCharacterInfo> ();
		animator = animController.currentAnimator;
		
		if (hpBarPrefab != null) { 
			hpBar = GameObject.Instantiate (hpBarPrefab) as GameObject; 
			hpBar.transform.SetParent (transform); 
			// Shifts the bar left by half its width from the placeholder. For example, placeholder
			// x 2 and bar width 3 give x 0.5.
			hpBar.transform.position = new Vector3 (hpBarPlaceHolder.transform.position.x - hpBar.GetComponent<HealthBarController> ().GetSize ().x / 2f, hpBarPlaceHolder.transform.position.y, 0); 
			for (int i = 0; i < hpBar.transform.childCount; i++) {
				SpriteRenderer _sprRenderer = hpBar.transform.GetChild (i).GetComponent<SpriteRenderer> ();
				_sprRenderer.sortingLayerName = "Enemy";
				_sprRenderer.sortingOrder = 100;
			}
			healthBarController = hpBar.GetComponent<HealthBarController> (); hpBar.SetActive (false);
		}

		if (itemTypeDrop != null) {
			// Copies each entry into a new ItemTypeDrop, so Install can raise tyLeXuatHien on
			// itemTypeDrop and Reset can restore it from these copies.
			save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
			for (int i = 0; i < itemTypeDrop.Length; i++) {
				ItemTypeDrop _loaiItemTypeDrop = new ItemTypeDrop ();
				_loaiItemTypeDrop.item = itemTypeDrop [i].item;
				_loaiItemTypeDrop.tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien;
				save_itemTypeDrop [i] = _loaiItemTypeDrop;
			}
		}
	}

	/// <summary>
	/// Returns the pooled boss to an uninstalled, idle state so the next Install runs its full
	/// setup again.
	/// </summary>
	void Reset () {
		transform.localScale = new Vector3 (1, 1, 1);
		transform.rotation = Quaternion.identity;
		state = State.none;
		subState = SubState.none;
		isInstalled = false;
		canBeDamaged = false;

		// Cancelling the intro tween keeps its completion callback from firing on a later spawn
		// and calling SetFinishAction out of turn.
		if (LeanTween.isTweening(gameObject)) {
			LeanTween.cancel (gameObject);
		}
		if (piecesOfBody != null) {
			for (int j = 0; j < piecesOfBody.Count; j++) {
				piecesOfBody [j].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0);
			}
		}
		if (body != null) {
			body.transform.rotation = Quaternion.identity;
		}
		if (hpBar != null) {
			healthBarController.Reset ();
			hpBar.SetActive (false);
		}
		if (gunSpreadReandomController != null) {
			gunSpreadReandomController.Reset ();
		}
		if (gunSpreadOnCenter00Controller != null) {
			gunSpreadOnCenter00Controller.Reset ();
		}
		if (gunSpreadOnCenter01Controller != null) {
			gunSpreadOnCenter01Controller.Reset ();
		}
		if (gunNormalOnCenterController != null) {
			gunNormalOnCenterController.Reset ();
		}
		// Clearing the reference lets SetUpSummonShadow summon again after respawn.
		shadowController = null;
		if (attackControler) {
			attackControler.Reset ();
		}

		// Undoes Install's gold-rate boost; without it each respawn would add the bonus on top of
		// the last. Index j relies on `save_itemTypeDrop` having the same length, as built in
		// Awake.
		if (itemTypeDrop != null) {
			for (int j = 0; j < itemTypeDrop.Length; j++) {
				itemTypeDrop [j].tyLeXuatHien = save_itemTypeDrop [j].tyLeXuatHien;
			}
		}
	}

	/// <summary>
	/// Does nothing if already installed. Reset (on despawn) is what re-enables it.
	/// </summary>
	public void Install (int _lv, MyCharacterInfo.Element _element) {
		if (!isInstalled) {
			isInstalled = true;
			canBeDamaged = false;
			level = _lv;

			// Float division. Level 40 or lower clamps to 0 and gives 600 hp. Level 100 gives 3,
			// so 600 + 4200 = 4800 hp. Level 130 gives 4.5, so 6900 hp. Above 130 the other
			// formula applies: level 140 gives (7 − 1) × 2500 = 15000 hp.
			hpMultiplier = level/20f - 2f;
			if(hpMultiplier < 0) {
				hpMultiplier = 0;
			}

			if (level <= 130) {
				info.hp = 600 + hpMultiplier*1400;
			} else {
				info.hp = (level/20f - 1f)*2500;
			}

			if (healthBarController != null) {
				healthBarController.Install (info.hp);
			}
			info.element = _element;
		
			// Speed bonus grows with level up to the cap. At level 1 the factor (1 − 1) makes
			// additionalSpeed contribute nothing.
			int _speedUpLv = Mathf.Min (level, Constant.MAX_BOSS_SPEED_UP_LEVEL);
			// Unlike the other three guns, this one gets no SetTarget call.
			gunSpreadReandomController.Install (1);
			gunSpreadReandomController.additionalSpeed = additionalSpeed*(_speedUpLv - 1);
			gunSpreadReandomController.SetParentOfBullet (transform.parent);
			gunSpreadReandomController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			gunSpreadOnCenter00Controller.Install (1);
			gunSpreadOnCenter00Controller.additionalSpeed = additionalSpeed*(_speedUpLv - 1);
			gunSpreadOnCenter00Controller.SetTarget (PcPlayerManager.GetInstance().GetPlayer ());
			gunSpreadOnCenter00Controller.SetParentOfBullet (transform.parent);
			gunSpreadOnCenter00Controller.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			gunSpreadOnCenter01Controller.Install (1);
			gunSpreadOnCenter01Controller.additionalSpeed = additionalSpeed*(_speedUpLv - 1);
			gunSpreadOnCenter01Controller.SetTarget (PcPlayerManager.GetInstance().GetPlayer ());
			gunSpreadOnCenter01Controller.SetParentOfBullet (transform.parent);
			gunSpreadOnCenter01Controller.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			gunNormalOnCenterController.Install (1);
			gunNormalOnCenterController.additionalSpeed = additionalSpeed*(_speedUpLv - 1);
			gunNormalOnCenterController.SetTarget (PcPlayerManager.GetInstance().GetPlayer ());
			gunNormalOnCenterController.SetParentOfBullet (transform.parent);
			gunNormalOnCenterController.SetSfxShot (DataAudioList.Instance.listAudioInGamePlay.bossAttack);

			// For gold items only: adds the player's jewelDropRateBonus, then doubles the total if
			// the X2 item has quantity. Rate 10 with bonus 5 and the X2 item gives (10 + 5) × 2 =
			// 30.
			if(PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null) {
				if(PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0 || (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)) {
					if(itemTypeDrop != null) {
						for (int i = 0; i < itemTypeDrop.Length; i++) {
							ItemControler _item = itemTypeDrop[i].item.GetComponent<ItemControler>();
							if(_item.id == ItemControler.ItemID.gold01 || _item.id == ItemControler.ItemID.gold02 || _item.id == ItemControler.ItemID.gold03) {
								itemTypeDrop[i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;
								if(ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
									itemTypeDrop[i].tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien * 2f;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Forwards to the attack controller only after Install has run.
	/// </summary>
	public void SetUpAttackActionMore () {
		if (!isInstalled) {
			return;
		}
		if (attackControler != null) {
			attackControler.SetUpAction ();
		}
	}

	/// <summary>
	/// Setting `none` lets the next SetUp* call proceed even if it asks for the same move as
	/// before.
	/// </summary>
	public void ResetState () {
		state = State.none;
	}

	public void SetUpIntro () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.intro) {
			state = State.intro;

			StartCoroutine (DoActionIntro ());
		}
	}

	/// <summary>
	/// Places the boss 2.5 units below the top edge of the camera view, at the shadow's x if a
	/// shadow exists, otherwise at the player's x. It pops from 0.1 to full scale after 0.1 s.
	/// Damage is allowed only once the Intro animation finishes.
	/// </summary>
	IEnumerator DoActionIntro () {
		Vector3 _pos = transform.position;
		if (shadowController != null) {
			_pos.x = shadowController.gameObject.transform.position.x;
		} else if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null) {
			_pos.x = PcPlayerManager.GetInstance ().GetPlayer ().transform.position.x;
		}
		_pos.y = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y/2f - 2.5f;
		transform.position = _pos;
		transform.localScale = new Vector3 (0.1f, 0.1f);

		animator.SetTrigger ("Intro");
		yield return new WaitForSeconds (0.1f);
		transform.localScale = new Vector3 (1, 1);

		yield return StartCoroutine (animator.WaitForFinish ("Intro"));
		canBeDamaged = true;

		// Needs the boss to have a parent; the leader component there is optional.
		BossLeaderController _bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
		if (_bossLeaderController != null) {
			_bossLeaderController.StartTiming();
		}

		yield return new WaitForSeconds (0.5f);
		// Slides to x = 0 over one second; only on completion does control return to the attack
		// controller.
		LeanTween.moveX (gameObject, 0, 1f).setEase(LeanTweenType.easeOutCirc).setOnComplete (() => {
			ResetState ();
			attackControler.SetFinishAction ();
		});
	}

	/// <summary>
	/// Called with a bullet's collider, whose parent is expected to carry BulletInfo. Handles the
	/// flash, the hit effect, the damage or explosion, and projectile removal, then checks for
	/// death.
	/// </summary>
	public void SetUpHit (Collider2D _bodyOfBullet) {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss && subState != SubState.hit) {
			subState = SubState.hit;
			// The list of flashable sprites is built once, on the first qualifying hit: the body
			// plus each direct child that has a SpriteRenderer.
			if (piecesOfBody == null) {
				piecesOfBody = new List<GameObject>();
				if (body != null && body.GetComponent<SpriteRenderer> () != null) {
					piecesOfBody.Add (body);
				}
				for (int i = 0; i < body.transform.childCount; i++) {
					SpriteRenderer _spr = body.transform.GetChild(i).GetComponent<SpriteRenderer>();
					if(_spr != null) {
						piecesOfBody.Add(body.transform.GetChild(i).gameObject);
					}
				}
			}
			for (int j = 0; j < piecesOfBody.Count; j++) {
				piecesOfBody [j].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0.2f);
			}
			// Clears the flash after 0.05 s and frees subState for the next hit.
			StartCoroutine (DoActionHit (0.05f));
		}

		GameObject _bullet = _bodyOfBullet.transform.parent.gameObject;
		BulletInfo _bulletInfo = _bullet.GetComponent<BulletInfo> ();
		if (_bulletInfo != null) {
			if (_bulletInfo.effectHit != null) {
				// Effect position comes from the bullet's "PosOfEffectHit" child if present,
				// otherwise the boss position, jittered by up to ±0.1 on each axis.
				Transform _objPosOfEffect = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
				Vector3 _posOfEffectHit = transform.position;
				if(_objPosOfEffect == null) {
					_posOfEffectHit = transform.position; _posOfEffectHit.y += Random.Range(-0.1f, 0.1f); 
					_posOfEffectHit.x += Random.Range(-0.1f, 0.1f);
				} else {
					_posOfEffectHit = _objPosOfEffect.transform.position; _posOfEffectHit.y += Random.Range(-0.1f, 0.1f); 
					_posOfEffectHit.x += Random.Range(-0.1f, 0.1f);
				}
				if(_bulletInfo.effectHit != null) {
                    if (GamePlayManager.GetInstance() != null)
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit);
					if (EffectManager.GetInstance () != null) {
						// The effect follows the boss at three quarters of its speed toward the
						// wave's end y.
						EffectManager.GetInstance ().CreateEffect (_bulletInfo.effectHit, _posOfEffectHit, gameObject, speed*3f/4f, new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}
				}
			}
			// Exploding bullets deal no direct damage here; they only spawn their explosionBonus,
			// which carries the BulletInfo along.
			if (_bulletInfo.style == BulletInfo.BulletStyle.canExplode) {
				if (ExplosionManager.GetInstance () != null) {
					if (_bulletInfo.explosionBonus != null) {
						Transform _objPosOfEffect = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
						Vector3 _posOfExplosion = transform.position;
						if(_objPosOfEffect == null) {
							_posOfExplosion = transform.position; _posOfExplosion.y += Random.Range(-0.1f, 0.1f); 
							_posOfExplosion.x += Random.Range(-0.1f, 0.1f);
						} else {
							_posOfExplosion = _objPosOfEffect.transform.position; _posOfExplosion.y += Random.Range(-0.1f, 0.1f); 
							_posOfExplosion.x += Random.Range(-0.1f, 0.1f);
						}
						ExplosionManager.GetInstance().CreateExplosion (_bulletInfo.explosionBonus, _posOfExplosion, 0, _bulletInfo, _bulletInfo.soundExplode);
					}
				}
			} else {
				// Damage lands only after the intro (canBeDamaged). Armor switches the amount to
				// the armor-pierce value instead of the element-based total.
				if (_bullet.GetComponent<BulletInfo> ().canDamageToBoss && canBeDamaged) {
					if (info.hasArmor) {
						info.hp -= _bullet.GetComponent<BulletInfo> ().GetArmorPierceDamage ();
					} else {
						info.hp -= _bullet.GetComponent<BulletInfo> ().GetTotalDamage (info.element);
					}
					if (hpBar != null) {
						if (hpBar.activeSelf == false) hpBar.SetActive (true);
						if (healthBarController != null) healthBarController.Health = info.hp;
					}
					// A laser's collider is switched off and the method returns early. It skips
					// the penetration handling below, so death is checked here instead.
					if (_bulletInfo.style == BulletInfo.BulletStyle.laser) {
						_bodyOfBullet.gameObject.SetActive (false);
						if (info.hp <= 0) {
							SetUpDie ();
						}
						return;
					}
				}
			}
			// Non-penetrating projectiles are removed: missiles and plain bullets through their
			// own controllers. Objects tagged "Explosion" are left alone.
			if (!_bulletInfo.canPenetrated) {
				if (_bodyOfBullet.CompareTag ("Missile")) {
					_bullet.gameObject.GetComponent<MissileControler> ().DestroyMissile ();
				} else if (_bodyOfBullet.CompareTag ("Explosion")) {
				} else {
					_bullet.gameObject.GetComponent<BulletControler> ().DestroyBullet ();
				}
			}
		}

		// Also catches hp already at or below zero from earlier hits, as long as damage is
		// enabled.
		if (canBeDamaged && info.hp <= 0) {
			SetUpDie ();
		}
	}

	IEnumerator DoActionHit (float _time) {
		yield return new WaitForSeconds (_time);
		if (piecesOfBody != null) {
			for (int i = 0; i < piecesOfBody.Count; i++) {
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0);
			}
		}
		subState = SubState.none;
	}

	/// <summary>
	/// Runs once per spawn because `state` becomes `die`. It is skipped entirely while no player
	/// exists.
	/// </summary>
	public void SetUpDie () {
		if (!isInstalled) {
			return;
		}
		if (PcPlayerManager.GetInstance().GetPlayer() == null) {
			return;
		}
		if (state != State.die) {
			state = State.die;
			if (piecesOfBody != null) {
				for (int i = 0; i < piecesOfBody.Count; i++) {
					piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0);
				}
			}
			if (LeanTween.isTweening(gameObject)) {
				LeanTween.cancel (gameObject);
			}
			// Play followed by Update(0.1f) applies the Idle pose immediately rather than on the
			// next frame.
			animator.Play ("Idle");
			animator.Update (0.1f);

			if(ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop) {
				// The integer Random.Range excludes its maximum, so the +1 makes maxItemDrop
				// reachable. Min 1 and max 3 give 1–3 items, and a roll of 0 drops nothing.
				int _numOfItem = Random.Range (minItemDrop, maxItemDrop + 1);
				if (_numOfItem == 1) {
					ItemManager.GetInstance ().CreateItem (itemTypeDrop, transform.position);
				} else if (_numOfItem > 1) {
					ItemManager.GetInstance ().CreateItems (itemTypeDrop, _numOfItem, transform.position);
				}
			}

			if (BossManagerControler.GetInstance () != null) {
				BossManagerControler.GetInstance ().SetShowEffectDie (effDie, transform.position, viTriNo, phamViNo);
			}
			// The sleep loop stops at `die`, so any pets still asleep are woken here explicitly.
			if (shadowController != null) {
				Destroy (shadowController.gameObject);
			}
			for(int i = 0; i < PcPlayerManager.GetInstance().GetPets().Length; i++) {
				if(PcPlayerManager.GetInstance().GetControlerOfPet(i) != null && PcPlayerManager.GetInstance().GetControlerOfPet(i).IsSleepping) {
					PcPlayerManager.GetInstance().GetControlerOfPet(i).SetUpWakeUp();
				}
			}

			// Clears the remaining enemies and closes the wave through the leader on the parent,
			// if it has one.
			BossLeaderController _bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
			if (_bossLeaderController != null) {
				_bossLeaderController.DestroyAllEnemies ();
				_bossLeaderController.EndWave();
			}
		}
	}

	/// <summary>
	/// Allows only one shadow at a time and does nothing without a prefab. It starts both the
	/// summon and the pet-sleep watcher.
	/// </summary>
	public void SetUpSummonShadow () {
		if (!isInstalled) {
			return;
		}
		if (shadowController != null || shadowPrefab == null) {
			return;
		}
		if (state != State.summonShadow) {
			state = State.summonShadow;

			StartCoroutine (DoActionSummonShadow ());
			StartCoroutine (DoActionCheckLullToSleep ());
		}
	}

	/// <summary>
	/// Checks every fixed update until death. A pet whose x lies within [shadow x − size.x/2,
	/// shadow x + size.x/2] is put to sleep, and a sleeping pet outside that range is woken. With
	/// the shadow at x 0 and size.x 4, a pet at 1.5 sleeps and one at 2.5 wakes. A destroyed shadow
	/// compares equal to null in Unity, so the loop then idles.
	/// </summary>
	IEnumerator DoActionCheckLullToSleep () {
		if (PcPlayerManager.GetInstance () == null || PcPlayerManager.GetInstance ().GetPlayer () == null || PcPlayerManager.GetInstance ().GetPets () == null) {
			yield break;
		}
		while (state != State.die) {
			yield return new WaitForFixedUpdate ();
			if (shadowController != null) {
				for (int i = 0; i < PcPlayerManager.GetInstance ().GetPets ().Length; i++) {
					if (PcPlayerManager.GetInstance ().GetControlerOfPet (i) != null) {
						if (!PcPlayerManager.GetInstance ().GetControlerOfPet (i).IsSleepping) {
							if (PcPlayerManager.GetInstance ().GetPets () [i].transform.position.x >= shadowController.gameObject.transform.position.x - shadowController.size.x / 2f && PcPlayerManager.GetInstance ().GetPets () [i].transform.position.x <= shadowController.gameObject.transform.position.x + shadowController.size.x / 2f) {
								PcPlayerManager.GetInstance ().GetControlerOfPet (i).SetUpSleep ();
							}
						} else {
							if (PcPlayerManager.GetInstance ().GetPets () [i].transform.position.x >= shadowController.gameObject.transform.position.x - shadowController.size.x / 2f && PcPlayerManager.GetInstance ().GetPets () [i].transform.position.x <= shadowController.gameObject.transform.position.x + shadowController.size.x / 2f) {
							} else {
								PcPlayerManager.GetInstance ().GetControlerOfPet (i).SetUpWakeUp ();
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns the shadow at the player's x (y 0) under the boss's parent and hands control back
	/// immediately.
	/// </summary>
	IEnumerator DoActionSummonShadow () {
		Vector3 _pos = new Vector3 (0, 0, 0);
		if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null) {
			_pos.x = PcPlayerManager.GetInstance ().GetPlayer ().transform.position.x;
		}
		GameObject _tmpShadow = Instantiate (shadowPrefab, _pos, Quaternion.identity) as GameObject;
		_tmpShadow.transform.SetParent (transform.parent);
		shadowController = _tmpShadow.GetComponent<ShadowController> ();
		ResetState ();
		attackControler.SetFinishAction ();
		yield break;
	}

	/// <summary>
	/// Only sets the state and fires the animator trigger. The volley itself is in
	/// DoActionShotSpreadRandom, which this class never starts.
	/// </summary>
	public void SetUpShotSpreadRandom () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.shotSpreadRandom) {
			state = State.shotSpreadRandom;
			animator.SetTrigger ("ShotSpreadRandom");
		}
	}

	/// <summary>
	/// Fires, then polls the gun each fixed update until it reports `none`, and only then hands
	/// control back.
	/// </summary>
	public IEnumerator DoActionShotSpreadRandom () {
		if (gunSpreadReandomController != null) {
			gunSpreadReandomController.SetUpShot (LeanTweenType.notUsed);
		}
		while (gunSpreadReandomController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		ResetState ();
		attackControler.SetFinishAction ();
	}

	public void SetUpCreateExplosion () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.createExplosion) {
			state = State.createExplosion;
			animator.SetTrigger ("CreateExplosion");
		}
	}

	/// <summary>
	/// Without a player the move is skipped but control is still handed back, so the attack
	/// sequence does not stall.
	/// </summary>
	public IEnumerator DoActionCreateExplosion () {
		if (PcPlayerManager.GetInstance() == null || PcPlayerManager.GetInstance().GetPlayer() == null) {
			ResetState ();
			attackControler.SetFinishAction ();
			yield break;
		}
		// Targets the player's position at the moment the coroutine runs; the explosion does not
		// follow the player afterward.
		Vector3 _pos = PcPlayerManager.GetInstance().GetPlayer().transform.position;
		if (explosionPrefab != null && ExplosionManager.GetInstance () != null) {
			BulletInfo _info = explosionPrefab.GetComponent<BulletInfo> ();
			ExplosionManager.GetInstance ().CreateExplosion (explosionPrefab, _pos, 0, _info);
		}
		ResetState ();
		attackControler.SetFinishAction ();
		yield return 0;
	}

	public void SetUpShotSpreadOnCenter00 () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.shotSpreadOnCenter00) {
			state = State.shotSpreadOnCenter00;
			animator.SetTrigger ("ShotSpreadCenter");
		}
	}

	public IEnumerator DoActionShotSpreadOnCenter00 () {
		if (gunSpreadOnCenter00Controller != null) {
			gunSpreadOnCenter00Controller.SetUpShot (LeanTweenType.notUsed);
		}
		while (gunSpreadOnCenter00Controller.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		ResetState ();
		attackControler.SetFinishAction ();
		yield return 0;
	}

	public void SetUpShotNormalOnCenter () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.shotNormalOnCenter) {
			state = State.shotNormalOnCenter;
			animator.SetTrigger ("ShotNormalOnCenter");
		}
	}

	public IEnumerator DoActionShotNormalOnCenter () {
		if (gunNormalOnCenterController != null) {
			gunNormalOnCenterController.SetUpShot (LeanTweenType.notUsed);
		}
		while (gunNormalOnCenterController.GetCurrentState () != GunControler.State.none) {
			yield return new WaitForFixedUpdate ();
		}
		ResetState ();
		attackControler.SetFinishAction ();
		yield return 0;
	}

	public void SetUpShotSpreadOnCenter01 () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.shotSpreadOnCenter01) {
			state = State.shotSpreadOnCenter01;
			animator.SetTrigger ("ShotSpreadOnCenter2");
		}
	}

	/// <summary>
	/// Fires two volleys. After each one it adds half of the spread's dDegree to the gun's z angle.
	/// With dDegree 20 the second volley comes 10° further round, and the gun is left 20° turned
	/// afterward.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnCenter01 () {
		if (gunSpreadOnCenter01Controller == null) {
			ResetState ();
			attackControler.SetFinishAction ();
			yield break;
		}
		int _countShot = 0;
		int _numShot = 2;
		float _degree = gunSpreadOnCenter01Controller.GetComponent<GunSpreadControler> ().dDegree / 2f;
		while (_countShot < _numShot) {
			gunSpreadOnCenter01Controller.SetUpShot (LeanTweenType.notUsed);
			while (gunSpreadOnCenter01Controller.GetCurrentState () != GunControler.State.none) {
				yield return new WaitForFixedUpdate ();
			}
			float _zAngle = float.Parse (gunSpreadOnCenter01Controller.transform.rotation.eulerAngles.z.ToString ()) + _degree;
			Quaternion _rot = Quaternion.Euler (float.Parse (gunSpreadOnCenter01Controller.transform.rotation.eulerAngles.x.ToString ()), float.Parse (gunSpreadOnCenter01Controller.transform.rotation.eulerAngles.y.ToString ()), _zAngle);
			gunSpreadOnCenter01Controller.transform.rotation = _rot;
			yield return new WaitForSeconds (0.5f);
			_countShot++;
			// Ends inside the loop after the second volley and its 0.5 s pause.
			if (_countShot >= _numShot) {
				ResetState ();
				attackControler.SetFinishAction ();
				yield break;
			}
		}
	}

	public void SetUpDisappear () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.disappear) {
			state = State.disappear;
			StartCoroutine (DoActionDisappear ());
		}
	}

	/// <summary>
	/// After the Disappear animation, the bar is hidden and there is a 2 s pause. Then the shadow
	/// is removed, sleeping pets are woken, and the leader disables enemies and calls DrawWave.
	/// Expects hpBar to exist.
	/// </summary>
	public IEnumerator DoActionDisappear () {
		animator.SetTrigger ("Disappear");
		yield return StartCoroutine (animator.WaitForFinish ("Disappear"));
		hpBar.SetActive (false);
		yield return new WaitForSeconds (2f);
		if (shadowController != null) {
			Destroy (shadowController.gameObject);
		}
		for (int i = 0; i < PcPlayerManager.GetInstance().GetPets().Length; i++) { 
			if(PcPlayerManager.GetInstance().GetControlerOfPet(i) != null && PcPlayerManager.GetInstance().GetControlerOfPet(i).IsSleepping) {
				PcPlayerManager.GetInstance().GetControlerOfPet(i).SetUpWakeUp();
			}
		}
		BossLeaderController _bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
		if (_bossLeaderController != null) {
			animator.Play ("Idle");
			animator.Update (0.1f);
			_bossLeaderController.DissableAllEnemies();
			_bossLeaderController.DrawWave();
		}
	}

	public void SetUpDeviatePlayer () {
		if (!isInstalled) {
			return;
		}
		if (state == State.die) {
			return;
		}
		if (state != State.deviatePlayer) {
			state = State.deviatePlayer;
			animator.SetTrigger ("DeviatePlayer");
		}
	}

	public IEnumerator DoActionDeviatePlayer () {
		if (PcPlayerManager.GetInstance () == null || PcPlayerManager.GetInstance ().GetPlayer () == null || PcPlayerManager.GetInstance ().GetControlerOfPlayer () == null) {
			ResetState ();
			attackControler.SetFinishAction ();
			yield break;
		}
		// Passes 4 plus 0.1 per level above 1: level 1 gives 4 and level 21 gives 6.
		PcPlayerManager.GetInstance().GetControlerOfPlayer().SetUpDeviate (4f + (level-1)*0.1f);
		ResetState ();
		attackControler.SetFinishAction ();
		yield return 0;
	}

	void OnSpawned () {
	}

	/// <summary>
	/// The pool's despawn hook resets everything so the next spawn starts uninstalled.
	/// </summary>
	void OnDespawned () {
		Reset ();
	}
}
