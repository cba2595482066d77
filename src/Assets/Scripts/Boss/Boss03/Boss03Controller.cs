/*
 * Drives a pooled boss through installation, a tweened entry, a dive toward the player's height, a
 * tweened exit, hit handling and death. An external attack controller sequences it: SetUpIntro and
 * SetUpMoveAndShot each tween the boss vertically and, on completion, return state to none and
 * call attackControler.SetFinishAction so the next scripted action can start. Install must run
 * first, because every public action returns early until isInstalled is set. Reset, run from
 * OnDespawned, clears the flags and restores the drop rates saved in Awake. The boss also installs
 * a minion, pins it to minionPlaceHolder, and starts its attacks when the dive begins.
 */
using UnityEngine;
using System.Collections;

public class Boss03Controller : BossControler
{
    // -- Enums ---
    // State.
    public enum State
    {
        /// <summary>
        /// none is the idle value that ResetState restores after each tween; die is the only value
        /// that blocks later SetUp calls.
        /// </summary>
        none = 0,
        intro = 1,
        move = 2,
        leave = 3,
        die = 4
    }

    // Sub state.
    public enum SubState
    {
        /// <summary>
        /// hit marks a running hit flash so that further hits don't restart it until DoActionHit
        /// sets none again.
        /// </summary>
        hit = 0,
        none = 1
    }

    // -- Fields ---
    private State state;
    private SubState subState;
    /// <summary>
    /// Passed unchanged, together with phamViNo, to BossManagerControler.SetShowEffectDie when the
    /// boss dies.
    /// </summary>
    public Vector2 viTriNo;
    public Vector2 phamViNo;

    /// <summary>
    /// Its SetFinishAction is called when the intro and dive tweens complete, and Reset cascades
    /// into its Reset.
    /// </summary>
    public Boss03AttackController attackControler;
    /// <summary>
    /// Assigned by Install rather than in the inspector, so SetUpMoveAndShot needs Install to have
    /// run; the isInstalled guard ensures this.
    /// </summary>
    private Boss03MinionController minionController;

    /// <summary>
    /// Install moves this object to the requested minion position, and the minion then copies this
    /// object's position every frame.
    /// </summary>
    public GameObject minionPlaceHolder;

    // -- Methods --
    void Awake()
    {
        // Runs once per pooled instance, so the hp bar and the saved drop rates built here survive
        // despawn; Reset only hides and refills the bar.
        info = GetComponent<MyCharacterInfo>();
        // body must be assigned in the inspector, because the Animator is taken from it rather
        // than from this object.
        animator = body.GetComponent<Animator>();

        // Hp Bar.
        if (hpBarPrefab != null)
        {
            // The bar is made a child so it moves with the boss, then shifted left by half its
            // width; e.g. placeholder x 2.0 and bar width 1.0 give x 1.5.
            hpBar = Instantiate(hpBarPrefab);
            hpBar.transform.SetParent(transform);
            // hpBar Position.
            hpBar.transform.position = new Vector3((hpBarPlaceHolder.transform.position.x - (hpBar.GetComponent<HealthBarController>().GetSize().x / 2.0f)), hpBarPlaceHolder.transform.position.y, 0);
            // Sorting Layer for HP bar.
            for (int i = 0; i < hpBar.transform.childCount; i++)
            {
                // GetComponent is used without a check, so every direct child of the bar needs a
                // SpriteRenderer.
                SpriteRenderer sprRenderer = hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
                // The Enemy layer with order 100 draws the bar above lower-ordered sprites in that
                // layer.
                sprRenderer.sortingLayerName = "Enemy";
                sprRenderer.sortingOrder = 100;
            }
            // Hp bar info.
            healthBarController = hpBar.GetComponent<HealthBarController>();
            // Set not active for HpBar.
            hpBar.SetActive(false);
        }

        // Item Type (SAVE ITEM TYPES IN CASE RESET).
        if (itemTypeDrop != null)
        {
            // Fresh ItemTypeDrop objects are created so that Install's in-place rate edits on
            // itemTypeDrop don't also change these saved copies.
            save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
            for (int i = 0; i < itemTypeDrop.Length; i++)
            {
                ItemTypeDrop data = new ItemTypeDrop();
                data.item = itemTypeDrop[i].item;
                data.tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien;
                save_itemTypeDrop[i] = data;
            }
        }
    }

    // Reset all to original.
    // (This method is auto called by Pool Manager when despawning.) REF_DESPAWN
    void Reset()
    {
        // State.
        state = State.none;
        // Called from OnDespawned so that a reused instance starts from scratch.
        subState = SubState.none;
        // Flags.
        isInstalled = false;
        // Keeps the boss immune until SetUpIntro enables damage.
        canBeDamaged = false;
        // LeanTween Cancel.
        if (LeanTween.isTweening(gameObject))
        {
            // Cancels any tween still running so that its onComplete can't fire on the recycled
            // object.
            LeanTween.cancel(gameObject);
        }
        // Sprite's Material.
        if (piecesOfBody != null)
        {
            for (int i = 0; i < piecesOfBody.Count; i++)
            {
                // Clears the flash, because a despawn mid-flash stops the DoActionHit coroutine
                // before it can reset the material.
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.0f);
            }
        }
        // Body.
        if (body != null)
        {
            // Toggling body off and on puts its components through disable and enable again before
            // the next use.
            body.SetActive(false);
            body.SetActive(true);

            body.transform.rotation = Quaternion.identity;
        }
        // Hp Bar.
        if (hpBar != null)
        {
            healthBarController.Reset();

            hpBar.SetActive(false);
        }
        // Attack Controller.
        if (attackControler)
        {
            attackControler.Reset();
        }
        // Item Type (RESET ITEM TYPES).
        if (itemTypeDrop != null)
        {
            for (int i = 0; i < itemTypeDrop.Length; i++)
            {
                // Restores each rate from the copy made in Awake; itemTypeDrop must keep the
                // length it had then.
                itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop[i].tyLeXuatHien;
            }
        }
    }

    // Install all necessary datas for boss.
    public void Install(int _lv, MyCharacterInfo.Element _element, Boss03MinionController _minionController, Vector3 _posMinion)
    {
        // A second Install before Reset does nothing, so the drop-rate bonus below is applied once
        // per pooled life.
        if (!isInstalled)
        {
            isInstalled = true;
            // Damage stays off through installation and is only enabled when the intro starts.
            canBeDamaged = false;

            // Level.
            level = _lv;
            // Hp.
            info.hp = 400.0f;
            // Hp Bar.
            if (healthBarController != null)
            {
                // The bar is sized from the fixed starting hp of 400.
                healthBarController.Install(info.hp);
            }
            // Minion.
            minionPlaceHolder.transform.position = _posMinion;
            // The minion receives the same level and element as the boss, plus the inherited
            // additionalSpeed.
            info.element = _element;
            minionController = _minionController;
            minionController.Install(_lv, _element, additionalSpeed);
            // Starts the minion's follow coroutine toward the placeholder that was just
            // positioned.
            minionController.SetUpFollow(minionPlaceHolder);

            // --- COIN ---
            // Up rate jewel drop.
            if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null)
            {
                // Gold items get the player's bonus added, then doubled while the consumable is
                // held; e.g. rate 10 with bonus 5 and the item gives (10 + 5) × 2 = 30.
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0.0f || (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0))
                {
                    if (itemTypeDrop != null)
                    {
                        for (int i = 0; i < itemTypeDrop.Length; i++)
                        {
                            // Every drop entry's item must carry an ItemControler, because its id
                            // is read without a check.
                            ItemControler itemController = itemTypeDrop[i].item.GetComponent<ItemControler>();
                            if (itemController.id == ItemControler.ItemID.gold01 || itemController.id == ItemControler.ItemID.gold02 || itemController.id == ItemControler.ItemID.gold03)
                            {
                                itemTypeDrop[i].tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien + PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;
                                // Item jewel bonus.
                                if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)
                                {
                                    itemTypeDrop[i].tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien * 2.0f;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    // Set up attack action more.
    public void SetUpAttackActionMore()
    {
        // Only delegates to the attack controller's SetUpAction once the boss is installed.
        if (!isInstalled)
        {
            return;
        }

        if (attackControler != null)
        {
            attackControler.SetUpAction();
        }
    }

    // Reset state.
    public void ResetState()
    {
        // Returning to none lets the next SetUpIntro, SetUpMoveAndShot or SetUpLeave call pass its
        // state check.
        state = Boss03Controller.State.none;
    }

    // Boss set up intro.
    public void SetUpIntro()
    {
        // The intro enables damage, starts the leader's timer and tweens the boss to the top edge
        // of the camera view.
        if (!isInstalled)
        {
            return;
        }

        // If instate is die.
        if (state == State.die)
        {
            return;
        }

        // Condition.
        if (state != State.intro)
        {
            // State.
            state = State.intro;
            // Hp.
            canBeDamaged = true;

            # region CHECK SHOW SLIDER BOSS.
            // The boss must have a parent; the leader component on that parent is optional.
            BossLeaderController bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
            if (bossLeaderController != null)
            {
                bossLeaderController.StartTiming();
            }
            # endregion

            // MoveY.
            float _desY = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2.0f;
            // With speed 1 the duration equals the distance; e.g. from y 10 to a target of 6 the
            // tween takes 4 seconds.
            speed = 1.0f;
            float time = Mathf.Abs(_desY - transform.position.y) / (speed);

            // On completion the tween is cancelled, state returns to none and the attack
            // controller is told the intro action finished.
            LeanTween.moveY(gameObject, _desY, time).setOnComplete(() =>
            {
                // Cancel LeanTween action.
                if (LeanTween.isTweening(gameObject))
                {
                    LeanTween.cancel(gameObject);
                }

                // Reset state.
                ResetState();

                // Boss attack action.
                attackControler.SetFinishAction();
            });
        }
    }

    // Boss set up move and shot.
    public void SetUpMoveAndShot()
    {
        // Dives to the y of the PcPlayerManager object and makes the minion start attacking and
        // become damageable.
        if (!isInstalled)
        {
            return;
        }

        // If instate is die.
        if (state == State.die)
        {
            return;
        }

        // Condition.
        if (state != State.move)
        {
            // State.
            state = State.move;

            // MoveY.
            float _desY = PcPlayerManager.GetInstance().gameObject.transform.position.y;
            // At 1.25 units per second a 5-unit dive takes 4 seconds.
            speed = 1.25f;
            float time = Mathf.Abs(_desY - transform.position.y) / (speed);

            // Update minion.
            minionController.SetUpAttackActionMore();

            // --- LEAN TWEEN ---
            LeanTween.moveY(gameObject, _desY, time).setOnComplete(() =>
            {
                // Cancel LeanTween action.
                if (LeanTween.isTweening(gameObject))
                {
                    LeanTween.cancel(gameObject);
                }

                // Reset state.
                ResetState();

                // Boss attack action.
                attackControler.SetFinishAction();
            });
        }
    }

    // Boss set up leave.
    public void SetUpLeave()
    {
        // Tweens the boss to the wave's end height and then despawns it; the boss is reported as
        // over rather than killed.
        if (!isInstalled)
        {
            return;
        }

        // If instate is die.
        if (state == State.die)
        {
            return;
        }

        // Condition.
        if (state != State.leave)
        {
            // State.
            state = State.leave;

            // MoveY.
            float _desY = GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave;
            // speedToLeft is inherited, and the tween time is the distance divided by it.
            speed = speedToLeft;
            float time = Mathf.Abs(_desY - transform.position.y) / (speed);

            // --- LEAN TWEEN ---
            LeanTween.moveY(gameObject, _desY, time).setOnComplete(() =>
            {
                // Despawn.
                BossLeaderController bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
                // The leader is read from the parent before DestroyEnemy runs, then told the boss
                // is over and asked to check for the end of the game.
                DestroyEnemy();
                if (bossLeaderController != null)
                {
                    bossLeaderController.AddBossOver();
                    bossLeaderController.CheckEndGame();
                }
            });
        }
    }

    // Boss set up hit.
    public void SetUpHit(Collider2D _bodyOfBullet)
    {
        // Shows the hit effect, applies damage, disposes of the bullet and checks for death, in
        // that order.
        if (!isInstalled)
        {
            return;
        }

        // If instate is die.
        if (state == State.die)
        {
            return;
        }

        // The parent of the hit collider must carry BulletInfo here, because this line reads it
        // without a check.
        if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss == true)
        {
            // Skips the flash while one is already showing.
            if (subState != SubState.hit)
            {
                // State.
                subState = SubState.hit;

                // --- FLICK EFFECT ---
                if (piecesOfBody == null)
                {
                    // Built lazily on the first hit and kept across pooled lives; it holds body
                    // and its direct children that have a SpriteRenderer, but not deeper
                    // descendants.
                    piecesOfBody = new System.Collections.Generic.List<GameObject>();
                    if (body != null && body.GetComponent<SpriteRenderer>() != null)
                    {
                        piecesOfBody.Add(body);
                    }

                    // Body.
                    for (int i = 0; i < body.transform.childCount; i++)
                    {
                        SpriteRenderer sprRenderer = body.transform.GetChild(i).GetComponent<SpriteRenderer>();
                        if (sprRenderer != null)
                        {
                            piecesOfBody.Add(body.transform.GetChild(i).gameObject);
                        }
                    }
                }


                for (int i = 0; i < piecesOfBody.Count; i++)
                {
                    // Flash strength 0.2, cleared 0.05 seconds later by DoActionHit.
                    piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.2f);
                }

                StartCoroutine(DoActionHit(0.05f));
            }
        }

        // Effect hit.
        GameObject bulletObject = _bodyOfBullet.transform.parent.gameObject;
        BulletInfo bulletInfo = bulletObject.GetComponent<BulletInfo>();
        if (bulletInfo != null)
        {
            // Effect hit.
            if (bulletInfo.effectHit != null)
            {
                // The effect goes at the bullet's PosOfEffectHit child if it has one, otherwise at
                // the boss, jittered by up to 0.1 on each axis.
                Transform posOfEffectHit = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                Vector3 posOfEffectHitBoss = transform.position;
                if (posOfEffectHit == null)
                {
                    posOfEffectHitBoss = transform.position;
                    posOfEffectHitBoss.y = posOfEffectHitBoss.y + Random.Range(-0.1f, 0.1f);
                    posOfEffectHitBoss.x = posOfEffectHitBoss.x + Random.Range(-0.1f, 0.1f);
                }
                else
                {
                    posOfEffectHitBoss = posOfEffectHit.transform.position;
                    posOfEffectHitBoss.y = posOfEffectHitBoss.y + Random.Range(-0.1f, 0.1f);
                    posOfEffectHitBoss.x = posOfEffectHitBoss.x + Random.Range(-0.1f, 0.1f);
                }

                if (bulletInfo.effectHit != null)
                {
                    if (GamePlayManager.GetInstance() != null)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit);
                    }
                    if (EffectManager.GetInstance() != null)
                    {
                        // Passes three quarters of the current speed, e.g. 0.9375 during the 1.25
                        // dive, and a point at the boss's x and the wave-end y.
                        EffectManager.GetInstance().CreateEffect(bulletInfo.effectHit, posOfEffectHitBoss, gameObject, speed * 3.0f / 4.0f, new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
                    }
                }
            }

            // Explosion.
            if (bulletInfo.style == BulletInfo.BulletStyle.canExplode)
            {
                // Exploding bullets spawn an explosion at the jittered hit point and deal no
                // direct damage in this method.
                if (ExplosionManager.GetInstance() != null && bulletInfo.explosionBonus != null)
                {
                    Transform posOfEffectHit = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                    Vector3 posOfEffectHitBoss = transform.position;
                    if (posOfEffectHit == null)
                    {
                        posOfEffectHitBoss = transform.position;
                        posOfEffectHitBoss.y = posOfEffectHitBoss.y + Random.Range(-0.1f, 0.1f);
                        posOfEffectHitBoss.x = posOfEffectHitBoss.x + Random.Range(-0.1f, 0.1f);
                    }
                    else
                    {
                        posOfEffectHitBoss = posOfEffectHit.transform.position;
                        posOfEffectHitBoss.y = posOfEffectHitBoss.y + Random.Range(-0.1f, 0.1f);
                        posOfEffectHitBoss.x = posOfEffectHitBoss.x + Random.Range(-0.1f, 0.1f);
                    }

                    ExplosionManager.GetInstance().CreateExplosion(
                        bulletInfo.explosionBonus,
                        posOfEffectHitBoss,
                        0.0f,
                        bulletInfo,
                        bulletInfo.soundExplode
                    );
                }
            }
            else
            {
                // Damage applies only once SetUpIntro has enabled it; armoured targets take
                // armour-pierce damage, others take element-based damage.
                if (bulletObject.GetComponent<BulletInfo>().canDamageToBoss == true && canBeDamaged == true)
                {
                    // Damaged.
                    if (info.hasArmor)
                    {
                        info.hp -= bulletObject.GetComponent<BulletInfo>().GetArmorPierceDamage();
                    }
                    else
                    {
                        info.hp -= bulletObject.GetComponent<BulletInfo>().GetTotalDamage(info.element);
                    }
                    if (hpBar != null)
                    {
                        if (hpBar.activeSelf == false)
                        {
                            // The bar stays hidden until the first damage is applied.
                            hpBar.SetActive(true);
                        }
                        if (healthBarController != null)
                        {
                            healthBarController.Health = info.hp;
                        }
                    }

                    // For bullet is laser type.
                    if (bulletInfo.style == BulletInfo.BulletStyle.laser)
                    {
                        // A laser hit turns off the laser's collider object and returns early, so
                        // the bullet-destruction step below never runs for lasers.
                        _bodyOfBullet.gameObject.SetActive(false);

                        // Check is die ?
                        if (info.hp <= 0)
                        {
                            SetUpDie();
                        }

                        return;
                    }
                }
            }

            // Destroy bullet.
            if (bulletInfo.canPenetrated == false)
            {
                // Non-penetrating missiles and bullets are destroyed through their own
                // controllers; objects tagged Explosion are left alone.
                if (_bodyOfBullet.CompareTag("Missile"))
                {
                    // Destroy Missile.
                    bulletObject.gameObject.GetComponent<MissileControler>().DestroyMissile();
                }
                else if (_bodyOfBullet.CompareTag("Explosion"))
                {
                    // Destroy Explosion.
                }
                else
                {
                    // Destroy Bullet.
                    bulletObject.gameObject.GetComponent<BulletControler>().DestroyBullet();
                }
            }
        }

        // Check is die ?
        if (canBeDamaged == true && info.hp <= 0.0f)
        {
            // The final death check also runs when the bullet had no BulletInfo or had exploded.
            SetUpDie();
        }
    }

    // Do actuion Flich.
    IEnumerator DoActionHit(float _time)
    {
        // Waits the given time, then clears the flash and allows a new one.
        yield return new WaitForSeconds(_time);

        if (piecesOfBody != null)
        {
            for (int i = 0; i < piecesOfBody.Count; i++)
            {
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.0f);
            }
        }

        // State.
        subState = SubState.none;
    }

    // Boss set up die.
    public void SetUpDie()
    {
        // Death requires installation and a live player; a second call after state becomes die
        // does nothing.
        if (!isInstalled)
        {
            return;
        }

        // While the player object is missing, the boss cannot die even at zero hp.
        if (PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            return;
        }

        // Condition.
        if (state != State.die)
        {
            // State.
            state = State.die;

            // --- FLICK EFFECT ---
            if (piecesOfBody != null)
            {
                for (int i = 0; i < piecesOfBody.Count; i++)
                {
                    piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.0f);
                }
            }

            // LeanTween Cancel.
            if (LeanTween.isTweening(gameObject))
            {
                LeanTween.cancel(gameObject);
            }

            // Animation.
            animator.Play("Idle");
            // Advancing the animator by 0.1 seconds applies Idle at once instead of on the next
            // frame.
            animator.Update(0.1f);

            // Item.
            if (ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
            {
                // The integer Random.Range excludes its maximum, so the +1 makes the range
                // inclusive; e.g. min 0 and max 2 give 0, 1 or 2, and 0 drops nothing.
                int randomItemDrop = Random.Range(minItemDrop, maxItemDrop + 1);
                if (randomItemDrop == 1)
                {
                    ItemManager.GetInstance().CreateItem(itemTypeDrop, transform.position, false);
                }
                else if (randomItemDrop > 1)
                {
                    ItemManager.GetInstance().CreateItems(itemTypeDrop, randomItemDrop, transform.position, false);
                }
            }

            // Effect die.
            if (BossManagerControler.GetInstance() != null)
            {
                // The death effect is shown before the boss is despawned.
                BossManagerControler.GetInstance().SetShowEffectDie(effDie, transform.position, viTriNo, phamViNo);
            }

            // Check is all boss dead ?
            BossLeaderController bossLeaderController = transform.parent.gameObject.GetComponent<BossLeaderController>();
            // Despawn.
            DestroyEnemy();
            if (bossLeaderController != null)
            {
                // Killed bosses are counted separately from those that left, then the leader
                // checks whether the game has ended.
                bossLeaderController.AddBossKilled();
                bossLeaderController.CheckEndGame();
            }
        }
    }


    // -- CALL BACK FUNCTIONS FOR POOL MANAGER (START) ---
    // This function is called every time the object is removed from the pool
    void OnSpawned()
    {

    }

    // This function is called every time the object is returned to the pool
    void OnDespawned()
    {
        // Called when despawning.
        Reset();
    }
    // -- CALL BACK FUNCTIONS FOR POOL MANAGER (END) ---
}
