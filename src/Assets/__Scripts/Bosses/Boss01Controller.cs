/*
 * A boss enemy that is installed with a level, an element and a list of mini meteors, then driven
 * through a one-at-a-time state machine of intro, attack patterns, energy charge, leave and death.
 * Install derives hit points from the level, sets up four guns and raises drop rates in place.
 * Each SetUp method switches state and either fires an animator trigger or starts a coroutine; the
 * attack coroutines end by returning state to none and calling attackController.SetFinishAction.
 * SetUpHit applies bullet damage and calls SetUpDie at zero hit points. Awake snapshots drop
 * rates, and Reset (run from OnDespawned) restores them so Install's bonuses do not stack on
 * reuse.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Boss01Controller : BossControler {
	public void Install(int _lv, MyCharacterInfo.Element _element, List<GameObject> _miniMeteors){
		// isInstalled makes repeat calls no-ops until Reset clears it; canBeDamaged stays false
		// until the intro tween completes.
		if (isInstalled)
			return;
		isInstalled = true;
		canBeDamaged = false;

		level = _lv;
		// Two hit point curves: level 60 gives (3 - 1) * 1500 = 3000, level 130 gives (6.5 - 1) *
		// 1500 = 8250, and level 131 switches to 131 * 125 = 16375.
		if (level <= 130) {
			info.hp = ((float)level / 20f - 1) * 1500;
		} else {
			info.hp = level * 125;
		}
		if (healthBarController != null) {
			healthBarController.Install (info.hp);
		}
		if (healthBarController != null) {
			healthBarController.Install (info.hp);
		}
		info.element = _element;

		// Each meteor is installed at the boss level with normal element, shown at 1.5x scale, and
		// set to orbit this boss with the third argument stepping by 120 per index (90, 210, 330
		// for three meteors).
		miniMeteors = _miniMeteors;
		if (miniMeteors != null) {
			for (int i = 0; i < miniMeteors.Count; ++i) {
				var _tmpMeteorController = miniMeteors [i].GetComponent<MiniMeteorController> ();
				if (_tmpMeteorController != null) {
					_tmpMeteorController.Install (level, 40, 5000, MyCharacterInfo.Element.normal);
					if (_tmpMeteorController.body != null)
						_tmpMeteorController.body.transform.localScale = new Vector3 (1.5f, 1.5f, 1);
				}

				var _tmpMoveAroundController = miniMeteors [i].GetComponent<MoveAroundController> ();
				if (_tmpMoveAroundController != null) {
					_tmpMoveAroundController.SetUpMoveAround (4f, 4f, (90 + i * 120), -60, Constant.LOOP_FOREVER, gameObject);
				}
			}
		}

		// Gun speed scales with level but is capped: additionalSpeed * (capped level - 1), so
		// level 1 adds nothing; with additionalSpeed 0.01 and level 11 under the cap, each gun
		// gets 0.1.
		int _tmpLv = Mathf.Min (level, Constant.MAX_BOSS_SPEED_UP_LEVEL);
		gunSpreadOnLeftControler.Install (1);
		gunSpreadOnLeftControler.additionalSpeed = additionalSpeed * (_tmpLv - 1);
		// Bullets go under the boss's parent rather than the boss, so they are not children of the
		// boss and do not follow its tweens.
		gunSpreadOnLeftControler.SetParentOfBullet (transform.parent);
		gunSpreadOnLeftControler.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

		gunSpreadOnRightControler.Install (1);
		gunSpreadOnRightControler.additionalSpeed = additionalSpeed * (_tmpLv - 1);
		gunSpreadOnRightControler.SetParentOfBullet (transform.parent);
		gunSpreadOnRightControler.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

		gunNormalOnLeftController.Install (1);
		gunNormalOnLeftController.additionalSpeed = additionalSpeed * (_tmpLv - 1);
		gunNormalOnLeftController.SetParentOfBullet (transform.parent);
		gunNormalOnLeftController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

		gunNormalOnRightController.Install (1);
		gunNormalOnRightController.additionalSpeed = additionalSpeed * (_tmpLv - 1);
		gunNormalOnRightController.SetParentOfBullet (transform.parent);
		gunNormalOnRightController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);
		// Bonuses apply only when the player and its controller exist; since && binds tighter than
		// ||, the third clause is the null check plus quantity check of the double-coin item
		// together.
		if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null && PcPlayerManager.GetInstance ().GetControlerOfPlayer () != null) {
			if (PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus > 0 || PcPlayerManager.GetInstance ().GetControlerOfPlayer ().powerUpDropRateBonus > 0 || ConsumableItemManager.Instance.X2HighCoinsDropRateItem !=null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
				if (itemTypeDrop != null) {
					for (int i = 0; i < itemTypeDrop.Length; ++i) {
						ItemControler _tmpItemControler = itemTypeDrop [i].item.GetComponent<ItemControler> ();
						// Gold items get the jewel bonus and are then doubled if the double-coin
						// item is held: rate 10 with bonus 5 becomes 15, then 30. Power-up items
						// get the power-up bonus only. These writes change itemTypeDrop itself,
						// which Reset later restores from save_itemTypeDrop.
						if (_tmpItemControler.id == ItemControler.ItemID.gold01 || _tmpItemControler.id == ItemControler.ItemID.gold02 || _tmpItemControler.id == ItemControler.ItemID.gold03) {
							itemTypeDrop [i].tyLeXuatHien += PcPlayerManager.GetInstance () .GetControlerOfPlayer ().jewelDropRateBonus;
							if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem !=null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
								itemTypeDrop [i].tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien * 2;
							}
						}else if (_tmpItemControler.id == ItemControler.ItemID.itemDoubleBullet || _tmpItemControler.id == ItemControler.ItemID.itemDoubleScore || _tmpItemControler.id == ItemControler.ItemID.itemMagnet || _tmpItemControler.id == ItemControler.ItemID.itemSpeedUp) {
							itemTypeDrop [i].tyLeXuatHien += PcPlayerManager.GetInstance ().GetControlerOfPlayer ().powerUpDropRateBonus;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Asks the attack controller to pick its next action; ignored before Install.
	/// </summary>
	public void SetUpAttackActionMore () {
		if (!isInstalled)
			return;
		if (attackController != null) {
			attackController.SetUpAction ();
		}
	}

	/// <summary>
	/// Returning to none lets any SetUp method be entered again, since each one ignores a request
	/// for the state already current.
	/// </summary>
	public void ResetState(){
		state = State.none;
	}

	/// <summary>
	/// Slides the boss to half of SizeOfCamera().y above the camera centre minus 2.5; with the
	/// camera at y 0 and a size y of 10 that is 2.5, reached over one second. Ignored if dead or
	/// already in intro.
	/// </summary>
	public void SetUpIntro(){
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.intro) {
			state = State.intro;
			float _dstY = Camera.main.transform.position.y + StaticObj.SizeOfCamera ().y / 2 - 2.5f;
			// Only here does the boss become damageable; the attack controller is told the intro
			// action is finished and the parent BossLeaderController, if any, starts its timing.
			LeanTween.moveY (gameObject, _dstY, 1).setOnComplete (() => {
				ResetState();
				if (LeanTween.isTweening (gameObject)) {
					LeanTween.cancel(gameObject);
				}

				canBeDamaged = true;
				attackController.SetFinishAction ();

				BossLeaderController _tmpBossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController> ();
				if (_tmpBossLeaderController != null) {
					_tmpBossLeaderController.StartTiming ();
				}
			});
		}
	}

	/// <summary>
	/// The collider's parent must carry the BulletInfo. The flash is gated by subState, so
	/// overlapping hits do not restart it until DoActionHit clears it after 0.05 seconds.
	/// </summary>
	public void SetUpHit(Collider2D _bodyOfBullet){
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo> ().canDamageToBoss && subState != SubState.hit) {
			subState = SubState.hit;

			// The flashing pieces are gathered once on the first hit: the body if it has a
			// SpriteRenderer, plus each direct child that has one. Later hits reuse this cached
			// list.
			if (piecesOfBody == null) {
				piecesOfBody = new List<GameObject> ();
				if (body != null && body.GetComponent<SpriteRenderer> () != null)
					piecesOfBody.Add (body);

				for (int i = 0; i < body.transform.childCount; ++i) {
					SpriteRenderer _tmpSpriteRenderer = body.transform.GetChild (i).GetComponent<SpriteRenderer> ();
					if (_tmpSpriteRenderer != null) {
						piecesOfBody.Add (body.transform.GetChild (i).gameObject);
					}
				}
			}

			for (int i = 0; i < piecesOfBody.Count; ++i) {
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0.2f);
			}
			StartCoroutine (DoActionHit (0.05f));
		}

		// Hit effects spawn at the bullet's PosOfEffectHit child if it has one, otherwise at the
		// boss position, jittered by up to 0.1 on x and y.
		GameObject _bulletObj = _bodyOfBullet.transform.parent.gameObject;
		BulletInfo _bulletInfo = _bulletObj.GetComponent<BulletInfo> ();
		if (_bulletInfo != null) {
			if (_bulletInfo.effectHit != null) {
				Transform _posOfEffectHitTransform = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
				GameObject _posOfEffectHit = _posOfEffectHitTransform != null ? _posOfEffectHitTransform.gameObject : null;
				Vector3 _effectHitPos = transform.position;
				if (_posOfEffectHit == null) {
					_effectHitPos = transform.position;
					_effectHitPos.y += UnityEngine.Random.Range (-0.1f, 0.1f);
					_effectHitPos.x += UnityEngine.Random.Range (-0.1f, 0.1f);
				} else {
					_effectHitPos = _posOfEffectHit.transform.position;
					_effectHitPos.y += UnityEngine.Random.Range (-0.1f, 0.1f);
					_effectHitPos.x += UnityEngine.Random.Range (-0.1f, 0.1f);
				}
				if (_bulletInfo.effectHit != null) {
					if (GamePlayManager.GetInstance () != null)
						AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hit, 1);
					if (EffectManager.GetInstance () != null)
						EffectManager.GetInstance().CreateEffect(_bulletInfo.effectHit, _effectHitPos, this.gameObject, speed * 3 / 4, new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
				}
			}

			// Explode-style bullets only spawn an explosion at a similarly jittered point; this
			// branch skips the hit point subtraction below.
			if (_bulletInfo.style == BulletInfo.BulletStyle.canExplode) {
				if (ExplosionManager.GetInstance () != null && _bulletInfo.explosionBonus != null) {
					Transform _posOfEffectHitTransform = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
					GameObject _posOfEffectHit = _posOfEffectHitTransform != null ? _posOfEffectHitTransform.gameObject : null;
					Vector3 _posOfExplosion = transform.position;
					if (_posOfEffectHit == null) {
						_posOfExplosion = transform.position;
						_posOfExplosion.y += UnityEngine.Random.Range (-0.1f, 0.1f);
						_posOfExplosion.x += UnityEngine.Random.Range (-0.1f, 0.1f);
					} else {
						_posOfExplosion = _posOfEffectHit.transform.position;
						_posOfExplosion.y += UnityEngine.Random.Range (-0.1f, 0.1f);
						_posOfExplosion.x += UnityEngine.Random.Range (-0.1f, 0.1f);
					}
					ExplosionManager.GetInstance ().CreateExplosion (_bulletInfo.explosionBonus, _posOfExplosion, 0, _bulletInfo, _bulletInfo.soundExplode);
				}
			} else if (_bulletObj.GetComponent<BulletInfo> ().canDamageToBoss && canBeDamaged) {
				if (info.hasArmor) {
					info.hp -= _bulletObj.GetComponent<BulletInfo> ().GetArmorPierceDamage();
				} else {
					info.hp -= _bulletObj.GetComponent<BulletInfo> ().GetTotalDamage (info.element);
				}

				// The bar created hidden in Awake is shown on the first damaging hit and then
				// tracks current hit points.
				if (hpBar != null) {
					if (!hpBar.activeSelf) {
						hpBar.SetActive (true);
					}
					if (healthBarController != null) {
						healthBarController.Health = info.hp;
					}
				}

				// A laser's collider is switched off and the method returns right after its own
				// death check, skipping the destroy step below.
				if (_bulletInfo.style == BulletInfo.BulletStyle.laser) {
					_bodyOfBullet.gameObject.SetActive (false);
					if (info.hp <= 0) {
						SetUpDie ();
					}
					return;
				}
			}

			// Non-penetrating bullets are removed: missiles through MissileControler, explosions
			// left alone, anything else through BulletControler.
			if (!_bulletInfo.canPenetrated) {
				if (_bodyOfBullet.CompareTag ("Missile")) {
					_bulletObj.gameObject.GetComponent<MissileControler> ().DestroyMissile ();
				} else if (!_bodyOfBullet.CompareTag ("Explosion")) {
					_bulletObj.gameObject.GetComponent<BulletControler> ().DestroyBullet ();
				}
			}
		}

		// Death is only checked once damage is enabled, so a boss still in its intro cannot die
		// here.
		if (canBeDamaged && info.hp <= 0) {
			SetUpDie ();
		}
	}

	/// <summary>
	/// Clears the flash after the delay and resets subState so the next hit can flash again.
	/// </summary>
	IEnumerator DoActionHit (float _time) {
		yield return new WaitForSeconds (_time);
		if (piecesOfBody != null) {
			for (int i = 0; i < piecesOfBody.Count; ++i) {
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0);
			}
		}
		subState = SubState.none;
	}

	/// <summary>
	/// Nothing happens when there is no player. Die is terminal: every other SetUp method returns
	/// on it until Reset sets state back to none.
	/// </summary>
	public void SetUpDie(){
		if (!isInstalled)
			return;
		if (PcPlayerManager.GetInstance ().GetPlayer () == null)
			return;
		
		if (state != State.die) {
			state = State.die;
			if (piecesOfBody != null) {
				for (int i = 0; i < piecesOfBody.Count; ++i) {
					piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0);
				}
			}
			if (LeanTween.isTweening (gameObject)) {
				LeanTween.cancel (gameObject);
			}

			// Forces the animator onto Idle and advances it 0.1 seconds so the pose changes at
			// once.
			animator.Play("Idle");
			animator.Update(0.1f);
			// Item count is drawn from minItemDrop to maxItemDrop inclusive, because the integer
			// Random.Range excludes its upper bound: min 1 and max 3 gives 1, 2 or 3. Zero drops
			// nothing, one uses CreateItem, more uses CreateItems.
			if (ItemManager.GetInstance () != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop) {
				int _num = UnityEngine.Random.Range (minItemDrop, maxItemDrop + 1);
				if (_num == 1) {
					ItemManager.GetInstance ().CreateItem (itemTypeDrop, this.transform.position , false);
				} else if (_num > 1) {
					ItemManager.GetInstance ().CreateItems(itemTypeDrop, _num, this.transform.position, false);
				}
			}
			if (BossManagerControler.GetInstance () != null) {
				// viTriNo and phamViNo are passed through with effDie and the boss position.
				BossManagerControler.GetInstance ().SetShowEffectDie (effDie, transform.position, viTriNo, phamViNo);
			}

			// The parent leader clears remaining enemies and ends the wave.
			BossLeaderController _tmpController = transform.parent.gameObject.GetComponent<BossLeaderController> ();
			if (_tmpController != null) {
				_tmpController.DestroyAllEnemies ();
				_tmpController.EndWave ();
			}
		}
	}

	/// <summary>
	/// With an animator only the AtkLeft trigger is set and the coroutine is not started here;
	/// without one the coroutine runs directly.
	/// </summary>
	public void SetUpShotSpreadOnLeft() {
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.shotSpreadOnLeft) {
			state = State.shotSpreadOnLeft;
			if (animator != null) {
				animator.SetTrigger ("AtkLeft");
			} else {
				StartCoroutine (DoActionShotSpreadOnLeft ());
			}
		}
	}

	/// <summary>
	/// Fires two volleys, first of 3 bullets then of 2, as _numBullet drops after each shot.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnLeft() {
		int _timeShot = 2;
		int _countTimeShot = 0;
		int _numBullet = 3;
		if (gunSpreadOnLeftControler != null) {
			if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance().GetPlayer() != null) {
				Vector3 _dir = PcPlayerManager.GetInstance ().GetPlayer ().transform.position - gunSpreadOnLeftControler.transform.position;
				_dir.Normalize ();
				// Atan2 measures from +x, and subtracting 90 turns the gun's local up toward the
				// player: a player straight below gives direction (0, -1), angle -90, rotation
				// -180.
				float _zAngle = Mathf.Atan2 (_dir.y, _dir.x) * Mathf.Rad2Deg - 90;
				gunSpreadOnLeftControler.transform.rotation = Quaternion.Euler (0, 0, _zAngle);
			} else {
				gunSpreadOnLeftControler.transform.rotation = Quaternion.Euler (0, 0, 0);
			}
			gunSpreadOnLeftControler.numBulletPerShot = _numBullet;
		}
		// If state changes mid-volley (death, leave), the loop exits without calling
		// SetFinishAction.
		while (state == State.shotSpreadOnLeft && _countTimeShot < _timeShot) {
			if (gunSpreadOnLeftControler != null) {
				gunSpreadOnLeftControler.SetUpShot (LeanTweenType.notUsed);
			}
			_numBullet--;
			if (_numBullet < 0)
				_numBullet = 0;
			if (gunSpreadOnLeftControler != null) {
				gunSpreadOnLeftControler.numBulletPerShot = _numBullet;
			}
			_countTimeShot++;
			if (_countTimeShot >= _timeShot) {
				ResetState ();
				attackController.SetFinishAction ();
				yield break;
			}

			// The pause uses the boss's own additionalSpeed, not the gun's level-scaled one:
			// additionalSpeed 0.5 gives 0.3 / 1.5 = 0.2 seconds.
			yield return new WaitForSeconds (0.3f/ (1f + additionalSpeed));
		}
	}

	/// <summary>
	/// Mirror of the left spread, using the AtkRight trigger.
	/// </summary>
	public void SetUpShotSpreadOnRight() {
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.shotSpreadOnRight) {
			state = State.shotSpreadOnRight;
			if (animator != null) {
				animator.SetTrigger ("AtkRight");
			} else {
				StartCoroutine (DoActionShotSpreadOnRight ());
			}
		}
	}

	/// <summary>
	/// Same two volleys of 3 then 2 bullets from the right gun, aimed and paced the same way.
	/// </summary>
	public IEnumerator DoActionShotSpreadOnRight(){
		int _timeShot = 2;
		int _countTimeShot = 0;
		int _numBullet = 3;
		if (gunSpreadOnRightControler != null) {
			if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance().GetPlayer() != null) {
				Vector3 _dir = PcPlayerManager.GetInstance ().GetPlayer ().transform.position - gunSpreadOnRightControler.transform.position;
				_dir.Normalize ();
				float _zAngle = Mathf.Atan2 (_dir.y, _dir.x) * Mathf.Rad2Deg - 90;
				gunSpreadOnRightControler.transform.rotation = Quaternion.Euler (0, 0, _zAngle);
			} else {
				gunSpreadOnRightControler.transform.rotation = Quaternion.Euler (0, 0, 0);
			}
			gunSpreadOnRightControler.numBulletPerShot = _numBullet;
		}
		while (state == State.shotSpreadOnRight && _countTimeShot < _timeShot) {
			if (gunSpreadOnRightControler != null) {
				gunSpreadOnRightControler.SetUpShot (LeanTweenType.notUsed);
			}
			_numBullet--;
			if (_numBullet < 0)
				_numBullet = 0;
			if (gunSpreadOnRightControler != null) {
				gunSpreadOnRightControler.numBulletPerShot = _numBullet;
			}
			_countTimeShot++;
			if (_countTimeShot >= _timeShot) {
				ResetState ();
				attackController.SetFinishAction ();
				yield break;
			}

			yield return new WaitForSeconds (0.3f / (1f + additionalSpeed));
		}
	}

	/// <summary>
	/// With an animator only the Atk2Arm trigger is set; otherwise the coroutine runs directly.
	/// </summary>
	public void SetUpShotBothSides () {
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.shotBothSides) {
			state = State.shotBothSides;
			if (animator != null) {
				animator.SetTrigger ("Atk2Arm");
			} else {
				StartCoroutine (DoActionShotBothSides ());
			}
		}
	}

	/// <summary>
	/// Both normal guns fire once, then completion is polled every physics step.
	/// </summary>
	public IEnumerator DoActionShotBothSides () {
		if (gunNormalOnLeftController != null) {
			gunNormalOnLeftController.SetUpShot (LeanTweenType.notUsed);
		}
		if (gunNormalOnRightController != null) {
			gunNormalOnRightController.SetUpShot (LeanTweenType.notUsed);
		}
		// The left gun decides when the action ends; the right gun is polled only when the left is
		// missing. With neither, the loop runs until state is changed elsewhere.
		while (state == State.shotBothSides ) {
			yield return new WaitForFixedUpdate ();
			if (gunNormalOnLeftController != null) {
				if (gunNormalOnLeftController.GetCurrentState () == GunMachineController.State.none) {
					ResetState ();
					attackController.SetFinishAction ();
					yield break;
				}
			} else if (gunNormalOnRightController != null) {
				if (gunNormalOnRightController.GetCurrentState () == GunMachineController.State.none) {
					ResetState ();
					attackController.SetFinishAction ();
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// With an animator only the ChargeAndFire trigger is set; otherwise the coroutine runs
	/// directly.
	/// </summary>
	public void SetUpGetEnergy() {
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.getEnergy) {
			state = State.getEnergy;
			if (animator != null) {
				animator.SetTrigger ("ChargeAndFire");
			} else {
				StartCoroutine (DoActionGetEnergy ());
			}
		}
	}

	/// <summary>
	/// Each active meteor stops orbiting and starts charging. With an animator the coroutine ends
	/// after one frame; without one it waits 2 seconds and moves on to SetUpShotSpreadAll.
	/// </summary>
	public IEnumerator DoActionGetEnergy() {
		if (animator != null) {
			if (miniMeteors != null) {
				for (int i = 0; i < miniMeteors.Count; ++i) {
					if (miniMeteors [i] != null && miniMeteors [i].activeSelf) {
						MoveAroundController _tmpMoveController = miniMeteors [i].GetComponent<MoveAroundController> ();
						if (_tmpMoveController != null)
							_tmpMoveController.StopMove ();

						MiniMeteorController _tmpMiniMeteorController = miniMeteors [i].GetComponent<MiniMeteorController> ();
						if (_tmpMiniMeteorController != null)
							_tmpMiniMeteorController.SetUpGetEnergy();
					}
				}
			}
			yield return null;
		} else {
			if (miniMeteors != null) {
				for (int i = 0; i < miniMeteors.Count; ++i) {
					if (miniMeteors [i] != null && miniMeteors [i].activeSelf) {
						MoveAroundController _tmpMoveController = miniMeteors [i].GetComponent<MoveAroundController> ();
						if (_tmpMoveController != null)
							_tmpMoveController.StopMove ();

						MiniMeteorController _tmpMiniMeteorController = miniMeteors [i].GetComponent<MiniMeteorController> ();
						if (_tmpMiniMeteorController != null)
							_tmpMiniMeteorController.SetUpGetEnergy();
					}
				}
			}
			yield return new WaitForSeconds (2f);
			SetUpShotSpreadAll ();
		}
	}

	/// <summary>
	/// Unlike the other attacks this starts its coroutine directly, with no animator trigger.
	/// </summary>
	public void SetUpShotSpreadAll() {
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.shotSpreadAll) {
			state = State.shotSpreadAll;
			StartCoroutine (DoActionShotSpreadAll());
		}
	}

	/// <summary>
	/// Spawns the aura at the boss, makes each active meteor explode, then finishes the action at
	/// once without waiting.
	/// </summary>
	IEnumerator DoActionShotSpreadAll () {
		if (energyAura != null && EffectManager.GetInstance () != null) {
			EffectManager.GetInstance().CreateEffect(energyAura, transform.position, this.gameObject, 0, new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
		}
		if (miniMeteors != null) {
			for (int i = 0; i < miniMeteors.Count; ++i) {
				if (miniMeteors [i] != null && miniMeteors [i].activeSelf) {
					MiniMeteorController _tmpMiniMeteorController = miniMeteors [i].GetComponent<MiniMeteorController> ();
					if (_tmpMiniMeteorController != null)
						_tmpMiniMeteorController.SetUpExplode();
				}
			}
		}
		ResetState ();
		attackController.SetFinishAction ();
		yield break;
	}

	/// <summary>
	/// Cancels running tweens, rises 1 unit over a second, then moves to posYEndOfWave.
	/// </summary>
	public void SetUpLeave () {
		if (!isInstalled)
			return;
		if (state == State.die)
			return;
		if (state != State.leave) {
			state = State.leave;
			if (LeanTween.isTweening (gameObject)) {
				LeanTween.cancel (gameObject);
			}
			if (animator != null) {
				animator.SetTrigger ("Leave");
			}
			LeanTween.moveY (gameObject, transform.position.y + 1, 1).setEase (LeanTweenType.easeOutCirc).setOnComplete (() => {
				float _speed = speedToLeft;
				// Travel time is distance over speedToLeft, so a 12 unit gap at speed 4 takes 3
				// seconds.
				float _dst =Vector2.Distance(new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave), new Vector2(transform.position.x, transform.position.y));
				float _dstTime = _dst / _speed;
				LeanTween.moveY (gameObject, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave, _dstTime).setEase (LeanTweenType.easeInSine).setOnComplete (() => {
					// After reaching the end position the leader disables its enemies and calls
					// DrawWave, instead of the EndWave path used on death.
					BossLeaderController _tmpController = transform.parent.gameObject.GetComponent<BossLeaderController> ();
					if (_tmpController != null) {
						_tmpController.DissableAllEnemies ();
						_tmpController.DrawWave ();
					}
				});
			});
		}
	}

	void OnSpawned() {
	}

	/// <summary>
	/// Despawning clears all per-use state so the object can be installed again.
	/// </summary>
	void OnDespawned() {
		Reset ();
	}

	#region Member
	/// <summary>
	/// Only one state holds at a time; die blocks every SetUp method until Reset.
	/// </summary>
	public enum State {
		none,
		intro,
		shotSpreadOnLeft,
		shotSpreadOnRight,
		shotBothSides,
		getEnergy,
		leave,
		die,
		shotSpreadAll
	}
	/// <summary>
	/// hit is held only while the damage flash shows.
	/// </summary>
	public enum SubState {
		hit,
		none
	}

	private State state = State.none;
	private SubState subState = SubState.none;

	/// <summary>
	/// Set by Install and cleared by Reset.
	/// </summary>
	private List<GameObject> miniMeteors;
	public GameObject energyAura;

	public GunControler gunSpreadOnLeftControler;
	public GunControler gunSpreadOnRightControler;
	public GunControler gunNormalOnLeftController;
	public GunControler gunNormalOnRightController;

	public Vector2 viTriNo;
	public Vector2 phamViNo;

	/// <summary>
	/// Told through SetFinishAction whenever the intro or an attack completes.
	/// </summary>
	public Boss01AttackController attackController;
	public Boss01AnimationController animController;
	#endregion

	/// <summary>
	/// animator is read once from animController.currentAnimator here, so a later change there is
	/// not picked up.
	/// </summary>
	void Awake () {
		
		info = GetComponent<MyCharacterInfo>();

		animator = animController.currentAnimator;

		if (hpBarPrefab != null) {
			hpBar = Instantiate (hpBarPrefab) as GameObject;
			hpBar.transform.SetParent (transform);
			// The bar's x is shifted left by half its width so it is centred on the placeholder:
			// placeholder x 0 and width 2 give x -1.
			hpBar.transform.position = new Vector3 (hpBarPlaceHolder.transform.position.x - hpBar.GetComponent<HealthBarController>().GetSize().x / 2, hpBarPlaceHolder.transform.position.y, 0);

			for (int i = 0; i < hpBar.transform.childCount; ++i) {
				SpriteRenderer _currentSprite = hpBar.transform.GetChild (i).GetComponent<SpriteRenderer> ();
				_currentSprite.sortingLayerName = "Enemy";
				_currentSprite.sortingOrder = 100;
			}
			healthBarController = hpBar.GetComponent<HealthBarController> ();
			hpBar.SetActive (false);
		}

		// Copies each entry into a new ItemTypeDrop so Install's in-place rate changes leave this
		// snapshot untouched.
		if (itemTypeDrop != null) {
			save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
			for (int i = 0; i < itemTypeDrop.Length; ++i) {
				ItemTypeDrop _tmpItemTypeDrop = new ItemTypeDrop ();
				_tmpItemTypeDrop.item = itemTypeDrop [i].item;
				_tmpItemTypeDrop.tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien;
				save_itemTypeDrop [i] = _tmpItemTypeDrop;
			}
		}
	}

	/// <summary>
	/// Returns the boss to its pre-Install state: states none, damage off, tweens cancelled, flash
	/// cleared, bar and guns reset.
	/// </summary>
	void Reset () {
		state = State.none;
		subState = SubState.none;
		isInstalled = false;
		canBeDamaged = false;

		if (LeanTween.isTweening (gameObject)) {
			LeanTween.cancel (gameObject);
		}

		if (piecesOfBody != null) {
			for (int i = 0; i < piecesOfBody.Count; ++i) {
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0);
			}
		}

		if (body != null) {
			// Turning the body off and on runs OnDisable and OnEnable on its components, and the
			// rotation is zeroed.
			body.SetActive (false);
			body.SetActive (true);
			body.transform.rotation = Quaternion.identity;
		}

		if (hpBar != null) {
			healthBarController.Reset ();
			hpBar.SetActive (false);
		}

		miniMeteors = null;
		if (gunSpreadOnLeftControler != null) {
			gunSpreadOnLeftControler.Reset ();
		}
		if (gunSpreadOnRightControler != null) {
			gunSpreadOnRightControler.Reset ();
		}
		if (gunNormalOnLeftController != null) {
			gunNormalOnLeftController.Reset ();
		}
		if (gunNormalOnRightController != null) {
			gunNormalOnRightController.Reset ();
		}
		if (attackController) {
			attackController.Reset ();
		}
		// Rates are restored by index, which relies on itemTypeDrop keeping the length it had in
		// Awake.
		if (itemTypeDrop != null) {
			for (int i = 0; i < itemTypeDrop.Length; ++i) {
				itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop [i].tyLeXuatHien;
			}
		}
	}
}
