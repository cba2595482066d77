/*
 * Drives one pooled boss enemy through a small state machine: an intro tween down to y 11, a slow
 * descent to the wave's end line, or a rush that hops up and then plunges to that line, with hits,
 * damage and death handled along the way. Install or InstallClone must run first, because every
 * SetUp method returns early until isInstalled is set. Boss04AttackController sequences the moves
 * and is told when the intro ends. BossLeaderController04 on the parent is told when the boss
 * reaches the end line or dies. Reset, run on despawn, restores the scale, health bar, attack
 * sequence and the drop rates that Install raises.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss04Controller : BossControler
{
	//+ Enumeration

	public enum State
	{
		none,
		intro,
		move,
		rushForward,
		die
	}

	public enum SubState
	{
		none,
		hit
	}

	//+ Private Variables

	private State state;
	/// <summary>
	/// Set to hit while the white flash runs, so overlapping hits do not start a second flash
	/// coroutine.
	/// </summary>
	private SubState subState;
	/// <summary>
	/// Effect spawned at the death position; SetUpDie skips it when null.
	/// </summary>
	public GameObject effClone;

	public Vector2 viTriNo;
	public Vector2 phamViNo;

	private Boss04AttackController attackControler;
	/// <summary>
	/// SetUpDie compares this with 4: below 4 the leader summons a clone, at 4 or more it does not.
	/// Reset puts it back to 0, and the Version property lets other code set it.
	/// </summary>
	private int version;
	/// <summary>
	/// Scale captured in Awake and put back by Reset, so scale changes made during one spawn do not
	/// carry into the next.
	/// </summary>
	private Vector3 saveLocalScale;

	//+ Private Methods

	void Awake ()
	{
		info = GetComponent<MyCharacterInfo> ();
		attackControler = GetComponent<Boss04AttackController>();
		animator = body.GetComponent<Animator> ();

		saveLocalScale = transform.localScale;

		if (hpBarPrefab != null)
		{
			hpBar = Instantiate (hpBarPrefab);
			hpBar.transform.SetParent (transform);
			// Centres the bar on the placeholder by shifting it left by half its width; for
			// example, a bar 2 units wide starts 1 unit left of the placeholder.
			hpBar.transform.position = new Vector3 (hpBarPlaceHolder.transform.position.x - hpBar.GetComponent<HealthBarController> ().GetSize ().x / 2, 
				hpBarPlaceHolder.transform.position.y, 0);
			for (int i = 0; i < hpBar.transform.childCount; i++)
			{
				SpriteRenderer childSpriteRenderer = hpBar.transform.GetChild (i).GetComponent<SpriteRenderer> ();
				// Each child renderer of the bar is put on the Enemy sorting layer at order 100.
				childSpriteRenderer.sortingLayerName = "Enemy";
				childSpriteRenderer.sortingOrder = 100;
			}
			healthBarController = hpBar.GetComponent<HealthBarController> ();
			hpBar.SetActive (false);
		}

		if (itemTypeDrop != null)
		{
			// Keeps a separate copy of each drop entry's base rate. Install adds bonuses to
			// itemTypeDrop in place, and Reset copies these base rates back so bonuses do not
			// stack across pooled reuse.
			save_itemTypeDrop = new ItemTypeDrop [itemTypeDrop.Length];
			for (int i = 0; i < itemTypeDrop.Length; i++)
			{
				ItemTypeDrop itd = new ItemTypeDrop ();
				itd.item = itemTypeDrop [i].item;
				itd.tyLeXuatHien = itemTypeDrop [i].tyLeXuatHien;

				save_itemTypeDrop [i] = itd;
			}
		}
	}

	void Reset ()
	{
		state = State.none;
		subState = SubState.none;

		isInstalled = false;
		canBeDamaged = false;
		version = 0;
		transform.localScale = saveLocalScale;
		// Stops any running movement tween so a despawned boss does not keep moving after it is
		// respawned.
		if (LeanTween.isTweening (gameObject))
		{
			LeanTween.cancel (gameObject);
		}
		if (LeanTween.isTweening (body.gameObject))
		{
			LeanTween.cancel (body.gameObject);
		}
		if (body != null)
		{
			body.transform.rotation = Quaternion.identity;
			body.SetActive (false);
			body.SetActive (true);
		}
		if (hpBar != null)
		{
			healthBarController.Reset ();
			hpBar.SetActive (false);
		}
		if (attackControler)
		{
			attackControler.Reset ();
		}
		if (itemTypeDrop != null)
		{
			for (int i = 0; i < itemTypeDrop.Length; i++)
			{
				// Restores each base rate from the copy taken in Awake, undoing the bonus Install
				// added.
				itemTypeDrop [i].tyLeXuatHien = save_itemTypeDrop [i].tyLeXuatHien;
			}
		}
	}

	public int Version
	{
		get{ return version; }
		set{ version = value; } 
	}

	public Vector3 SaveLocalScale
	{
		get{ return saveLocalScale; }
	}

	//+ Public Methods

	public void Install (int _lv, MyCharacterInfo.Element _element)
	{
		// This guard makes Install take effect once per spawn; Reset clears isInstalled again.
		if (!isInstalled)
		{
			isInstalled = true;
			level = _lv;
			// Worked example: level 100 gives 100 / 20 - 2 = 3, so hp = 125 + 3 * 500 = 1625;
			// level 40 or below clamps to 0 and gives hp 125. Above 130 the second formula
			// applies: level 140 gives 5, so hp = (5 - 1) * 1000 = 4000.
			hpMultiplier = level / 20 - 2;
			if (hpMultiplier < 0)
			{
				hpMultiplier = 0;
			}
			if (level <= 130)
			{
				info.hp = 125f + hpMultiplier * 500f;
			} else
			{
				info.hp = (hpMultiplier - 1) * 1000f;
			}
			// SaveHp keeps the starting hp alongside the hp value that hits reduce.
			info.SaveHp = info.hp;
			canBeDamaged = true;

			if (healthBarController != null)
			{
				healthBarController.Install (info.hp);
			}

			info.element = _element;

			if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null &&
			    PcPlayerManager.GetInstance ().GetControlerOfPlayer () != null) {
				// Gold drop rates are raised only when the player has a jewel bonus or holds at
				// least one x2 coin item. Example: a base rate of 10 with a bonus of 5 becomes 15,
				// then 30 if the x2 item is held; with no bonus and the x2 item held, it becomes
				// 20.
				if (PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus > 0 ||
				    (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null &&
				    ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)) {
					if (itemTypeDrop != null) {
						for (int i = 0; i < itemTypeDrop.Length; i++) {
							ItemControler itemControler = itemTypeDrop [i].item.GetComponent<ItemControler> ();
							if (itemControler.id == ItemControler.ItemID.gold01 ||
							    itemControler.id == ItemControler.ItemID.gold02 ||
							    itemControler.id == ItemControler.ItemID.gold03) {
								itemTypeDrop [i].tyLeXuatHien +=
									PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus;
								if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null &&
								    ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
									itemTypeDrop [i].tyLeXuatHien *= 2;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clone variant: hp comes from the caller instead of the level formula, and the bar's Health
	/// is set straight after its Install; the drop bonus works as in Install.
	/// </summary>
	public void InstallClone (int _lv, float _hp, MyCharacterInfo.Element _element)
	{
		if (!isInstalled)
		{
			isInstalled = true;
			level = _lv;
			info.hp = _hp;
			info.SaveHp = info.hp;
			canBeDamaged = true;

			if (healthBarController != null)
			{
				healthBarController.Install (info.hp);
				healthBarController.Health = info.hp;
			}

			info.element = _element;

			if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null &&
			    PcPlayerManager.GetInstance ().GetControlerOfPlayer () != null) {
				if (PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus > 0 ||
				    (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null &&
				    ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)) {
					if (itemTypeDrop != null) {
						for (int i = 0; i < itemTypeDrop.Length; i++) {
							ItemControler itemControler = itemTypeDrop [i].item.GetComponent<ItemControler> ();
							if (itemControler.id == ItemControler.ItemID.gold01 ||
							    itemControler.id == ItemControler.ItemID.gold02 ||
							    itemControler.id == ItemControler.ItemID.gold03) {
								itemTypeDrop [i].tyLeXuatHien +=
									PcPlayerManager.GetInstance ().GetControlerOfPlayer ().jewelDropRateBonus;
								if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null &&
								    ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
									itemTypeDrop [i].tyLeXuatHien *= 2;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Asks the attack controller to start or continue its action sequence; ignored before install.
	/// </summary>
	public void SetUpAttackActionMore ()
	{
		if (!isInstalled)
		{
			return;
		}
		if (attackControler != null)
		{
			attackControler.SetUpAction ();
		}
	}

	/// <summary>
	/// Clears the state without stopping tweens, so the next SetUp call of any kind passes its
	/// state check.
	/// </summary>
	public void ResetState ()
	{
		state = State.none;
	}

	public void SetUpIntro ()
	{
		if (!isInstalled)
		{
			return;
		}
		if (state == State.die)
		{
			return;
		}
		// Repeated calls while already in intro do nothing, so the tween is not restarted.
		if (state != State.intro)
		{
			state = State.intro;
			float targetYPos = 11;
			// When the half-second drop to y 11 ends, the state is cleared, the attack sequence is
			// told its intro step finished, and the parent leader starts its timer.
			LeanTween.moveY (gameObject, targetYPos, 0.5f).setOnComplete (() => {
				if (LeanTween.isTweening (gameObject))
				{
					LeanTween.cancel (gameObject);
				}
				ResetState ();
				attackControler.SetFinishAction ();

				BossLeaderController bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController> ();
				if (bossLeaderController != null)
				{
					bossLeaderController.StartTiming ();
				}
			});
		}
	}

	public void SetUpMove ()
	{
		if (!isInstalled)
		{
			return;
		}
		if (state == State.die)
		{
			return;
		}
		if (state != State.move)
		{
			state = State.move;
			// Worked example: with speed 1, a boss at y 11 and an end line at y -5 takes 16
			// seconds to descend, so speed here is in units per second.
			float posYOfEnd = GamePlayManager.GetInstance ().waveManagerInfo.posYEndOfWave;
			speed = 1f;
			float timeDuration = Mathf.Abs (posYOfEnd - transform.position.y) / speed;
			// Reaching the end line counts the boss as having got through: the leader records it,
			// drops it from its list and checks whether the wave is over.
			LeanTween.moveY (gameObject, posYOfEnd, timeDuration).setOnComplete (() => {
				if (LeanTween.isTweening (gameObject))
				{
					LeanTween.cancel (gameObject);
				}

				BossLeaderController04 bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController04> ();
				if (bossLeaderController != null)
				{
					bossLeaderController.AddBossOver ();
					bossLeaderController.RemoveBoss (gameObject);
					bossLeaderController.CheckEndGameMore ();
				}
			});
		}
	}

	public void SetUpRushFoward ()
	{
		if (!isInstalled)
		{
			return;
		}
		if (state == State.die)
		{
			return;
		}
		if (state != State.rushForward)
		{
			// Any running tween is cancelled before the coroutine starts its own sequence.
			state = State.rushForward;
			if (LeanTween.isTweening (gameObject))
			{
				LeanTween.cancel (gameObject);
			}
			StartCoroutine(DoActionRushFoward ());
		}
	}

	IEnumerator DoActionRushFoward ()
	{
		// SetUpMove starts the slow descent and sets state to move; one second later that tween is
		// cancelled and replaced by the rush.
		SetUpMove ();

		yield return new WaitForSeconds (1);

		if (LeanTween.isTweening (gameObject))
		{
			LeanTween.cancel (gameObject);
		}
		// Hops up 0.5 units in half a second with an ease-out, then plunges to the end line at
		// speedToLeft with an ease-in; for example, a distance of 8 units at speed 4 lasts 2
		// seconds.
		LeanTween.moveY (gameObject, transform.position.y + 0.5f, 0.5f).setEase (LeanTweenType.easeOutCirc).setOnComplete (() => {
			float speedTemp = speedToLeft;
			float distance = Vector2.Distance (new Vector2 (transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave), 
				new Vector2 (transform.position.x, transform.position.y));
			float timeDurationTemp = distance / speedTemp;
			LeanTween.moveY (gameObject, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave, timeDurationTemp).setEase (LeanTweenType.easeInCirc).setOnComplete (() => {
				// The end of the plunge is handled like the end of a normal descent: the leader
				// records the boss, removes it and checks the wave.
				BossLeaderController04 bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController04> ();
				if (bossLeaderController != null)
				{
					bossLeaderController.AddBossOver ();
					bossLeaderController.RemoveBoss (gameObject);
					bossLeaderController.CheckEndGameMore ();
				}
			});

		});

	}

	public void SetUpHit (Collider2D _bodyOfBullet)
	{
		if (!isInstalled)
		{
			return;
		}

		if (state == State.die)
		{
			return;
		}

		if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo> ().canDamageToBoss)
		{
			// Only one flash runs at a time: subState stays hit until DoActionHit clears it 0.05
			// seconds later.
			if (subState != SubState.hit)
			{
				subState = SubState.hit;
				// The list of sprites to flash is built once, from body and its direct children
				// that carry a SpriteRenderer, and is reused on later hits.
				if (piecesOfBody == null)
				{
					piecesOfBody = new List<GameObject> ();
					if (body != null && body.GetComponent<SpriteRenderer> () != null)
					{
						piecesOfBody.Add (body);
					}
					for (int i = 0; i < body.transform.childCount; i++)
					{
						SpriteRenderer temp = body.transform.GetChild (i).GetComponent<SpriteRenderer> ();
						if (temp != null)
						{
							piecesOfBody.Add (body.transform.GetChild (i).gameObject);
						}
					}
				}

				for (int i = 0; i < piecesOfBody.Count; i++)
				{
					// Raises the _FlashAmount material property to 0.2 on every piece; DoActionHit
					// sets it back to 0.
					piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0.2f);
				}
				StartCoroutine (DoActionHit (0.05f));
			}
		}

		GameObject bulletOfPlayer = _bodyOfBullet.transform.parent.gameObject;
		BulletInfo bulletInfo = bulletOfPlayer.GetComponent<BulletInfo> ();
		if (bulletInfo != null)
		{
			if (bulletInfo.effectHit != null)
			{
				// The effect position is the bullet's PosOfEffectHit child if it has one,
				// otherwise the boss's own position, jittered by up to 0.1 units on each axis.
				Transform posOfEffectHitTransform = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
				GameObject posOfEffectHit = posOfEffectHitTransform != null ? posOfEffectHitTransform.gameObject : null;
				Vector3 posOfEffectHitPos = transform.position;
				if (posOfEffectHit == null)
				{
					posOfEffectHitPos = transform.position;
					posOfEffectHitPos.y += Random.Range (-0.1f, 0.1f);
					posOfEffectHitPos.x += Random.Range (-0.1f, 0.1f);
				} else
				{
					posOfEffectHitPos = posOfEffectHit.transform.position;
					posOfEffectHitPos.y += Random.Range (-0.1f, 0.1f);
					posOfEffectHitPos.x += Random.Range (-0.1f, 0.1f);
				}

				if (bulletInfo.effectHit != null)
				{
					if (GamePlayManager.GetInstance () != null)
					{
						AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.hit, 1.0f);
					}

					if (EffectManager.GetInstance () != null)
					{
						// The effect is given the boss, three quarters of its speed, and the point
						// on the end line directly below it.
						EffectManager.GetInstance ().CreateEffect (bulletInfo.effectHit, posOfEffectHitPos, gameObject, speed * 3 / 4, 
						                                           new Vector2 (transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}
				}
			}
			// Exploding bullets deal no direct damage here; they only spawn their bonus explosion
			// at a jittered hit point.
			if (bulletInfo.style == BulletInfo.BulletStyle.canExplode)
			{
				if (ExplosionManager.GetInstance () != null && bulletInfo.explosionBonus != null)
				{
					Transform posOfEffectHitTransform = _bodyOfBullet.transform.FindChild ("PosOfEffectHit");
					GameObject posOfEffectHit = posOfEffectHitTransform != null ? posOfEffectHitTransform.gameObject : null;
					Vector3 posOfEffectHitPos = transform.position;
					if (posOfEffectHit == null)
					{
						posOfEffectHitPos = transform.position;
						posOfEffectHitPos.y += Random.Range (-0.1f, 0.1f);
						posOfEffectHitPos.x += Random.Range (-0.1f, 0.1f);
					} else
					{
						posOfEffectHitPos = posOfEffectHit.transform.position;
						posOfEffectHitPos.y += Random.Range (-0.1f, 0.1f);
						posOfEffectHitPos.x += Random.Range (-0.1f, 0.1f);
					}

					ExplosionManager.GetInstance ().CreateExplosion (bulletInfo.explosionBonus, posOfEffectHitPos, 0, bulletInfo, bulletInfo.soundExplode);
				}
			} else
			{
				if (bulletOfPlayer.GetComponent<BulletInfo> ().canDamageToBoss && canBeDamaged)
				{
					// Armored bosses take only the bullet's armor-pierce damage; otherwise the
					// damage is computed against the boss's element.
					if (info.hasArmor)
					{
						info.hp -= bulletOfPlayer.GetComponent<BulletInfo> ().GetArmorPierceDamage ();
					} else
					{
						info.hp -= bulletOfPlayer.GetComponent<BulletInfo> ().GetTotalDamage (info.element);
					}

					if (hpBar != null)
					{
						// The health bar stays hidden until the first damaging hit.
						if (!hpBar.activeSelf)
						{
							hpBar.SetActive (true);
						}
						if (healthBarController != null)
						{
							healthBarController.Health = info.hp;
						}
					}

					// A laser collider is switched off after each damaging hit, and the method
					// returns here, so the destroy step below is skipped.
					if (bulletInfo.style == BulletInfo.BulletStyle.laser)
					{
                        _bodyOfBullet.gameObject.SetActive(false);

						if (info.hp <= 0)
						{
							SetUpDie ();
						}

						return;
					}
				}
			}
			// Non-penetrating bullets are removed: missiles through MissileControler, other
			// bullets through BulletControler; colliders tagged Explosion are left alone.
			if (!bulletInfo.canPenetrated)
			{
				if (_bodyOfBullet.CompareTag ("Missile"))
				{
					bulletOfPlayer.gameObject.GetComponent<MissileControler> ().DestroyMissile ();
				} else if (!_bodyOfBullet.CompareTag ("Explosion"))
				{
					bulletOfPlayer.gameObject.GetComponent<BulletControler> ().DestroyBullet ();
				}
			}
		}
		// Final death check once damage has been applied, covering hits that leave hp at 0 or
		// below.
		if (canBeDamaged)
		{
			if (info.hp <= 0)
			{
				SetUpDie ();
			}
		}
	}

	/// <summary>
	/// Ends the hit flash after _time seconds and lets the next hit flash again.
	/// </summary>
	IEnumerator DoActionHit (float _time)
	{
		yield return new WaitForSeconds (_time);

		if (piecesOfBody != null)
		{
			for (int i = 0; i < piecesOfBody.Count; i++)
			{
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
			}
		}

		subState = SubState.none;
	}

	public void SetUpDie ()
	{
		if (!isInstalled)
		{
			return;
		}
		// Death is not processed while the player is absent.
		if (PcPlayerManager.GetInstance ().GetPlayer () == null)
		{
			return;
		}
		if (state == State.die)
		{
			return;
		}
		// Marking die first makes later hits, moves and repeated death calls return early.
		state = State.die;
		if (piecesOfBody != null)
		{
			for (int i = 0; i < piecesOfBody.Count; i++)
			{
				piecesOfBody [i].GetComponent<SpriteRenderer> ().material.SetFloat ("_FlashAmount", 0f);
			}
		}

		if (LeanTween.isTweening (gameObject))
		{
			LeanTween.cancel (gameObject);
		}

		// Play followed by Update(0.1f) applies the Idle pose at once instead of waiting for the
		// next frame.
		animator.Play ("Idle");
		animator.Update (0.1f);

		if (ItemManager.GetInstance () != null && itemTypeDrop != null &&
			itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
		{
			// Random.Range with int arguments excludes the upper bound, hence the + 1. For
			// example, min 1 and max 3 drop 1, 2 or 3 items, while a result of 0 drops nothing.
			int numItemDrop = Random.Range (minItemDrop, maxItemDrop + 1);
			if (numItemDrop == 1)
			{
				ItemManager.GetInstance ().CreateItem (itemTypeDrop, transform.position, false);
			} else if (numItemDrop > 1)
			{
				ItemManager.GetInstance ().CreateItems (itemTypeDrop, numItemDrop, transform.position, false);
			}
		}

		if (effClone != null && EffectManager.GetInstance () != null)
		{
			EffectManager.GetInstance ().CreateEffect (effClone, transform.position, gameObject, speed * 3 / 4, 
				new Vector2 (transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
		}

		BossLeaderController04 bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController04> ();
		// At version 4 or above, the leader only removes the boss; at lower versions, it first
		// summons a clone from this boss.
		if (version >= 4)
		{
			if (bossLeaderController != null)
			{
				bossLeaderController.RemoveBoss (gameObject);
				bossLeaderController.CheckEndGameMore ();
			}
		} else
		{
			if (bossLeaderController != null)
			{
				bossLeaderController.SummonBossClone (gameObject);
				bossLeaderController.RemoveBoss (gameObject);
				bossLeaderController.CheckEndGameMore ();
			}
		}

	}

	void OnSpawned ()
	{
	}

	/// <summary>
	/// A despawn from the pool resets the boss so it can be installed again.
	/// </summary>
	void OnDespawned ()
	{
		Reset ();
	}
}
