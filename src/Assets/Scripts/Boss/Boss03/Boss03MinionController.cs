/*
 * A pooled minion that follows a placeholder, fires an aimed gun on an animation event, takes
 * damage and drops items when it dies. Install must come before SetUpFollow, SetUpHit and
 * SetUpDie, which return early otherwise. Boss03minionAttackController drives its attacks:
 * SetUpAttackActionMore enables damage and requests the current action, a shot action sets the
 * Shot trigger, the animation event calls Shot, and Shot fires the gun and marks the action
 * finished so the next one is scheduled. Reset, run when the pool despawns the minion, clears the
 * flags and restores the saved drop rates.
 */
using UnityEngine;
using System.Collections;

public class Boss03MinionController : EnemyControler
{
    // -- Enums ---
    // State.
    public enum State
    {
        none = 0,
        shot = 1,
        die = 2
    }

    // -- Fields --
    private State state;

    public GunControler gunOrientateController;
    public Boss03MinionAnimationController animationController;
    public Boss03minionAttackController attackController;
    /// <summary>
    /// The object whose position DoActionFollow copies each frame.
    /// </summary>
    private GameObject objFollow;

    private bool isInstalled = false;
    /// <summary>
    /// Stays false until SetUpAttackActionMore, so earlier hits still show effects and remove
    /// bullets but cost no hp.
    /// </summary>
    private bool canBeDamaged = false;
    /// <summary>
    /// Holds the running follow coroutine; while it is non-null, SetUpFollow won't start another.
    /// </summary>
    private IEnumerator actionFollow = null;

    // -- Methods --
    void Awake()
    {
        info = GetComponent<MyCharacterInfo>();

        // animationController must be assigned; its getter fetches the Animator even if its own
        // Awake hasn't run yet.
        animator = animationController.currentAnimator;

        // Item Type (SAVE ITEM TYPES IN CASE RESET).
        if (itemTypeDrop != null)
        {
            // Copies are made so that Install's in-place rate changes can be undone by Reset.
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

    public void Reset()
    {
        // State.
        state = State.none;
        // Flags.
        isInstalled = false;
        canBeDamaged = false;
        // action follow.
        actionFollow = null;
        // Body.
        if (body != null)
        {
            body.SetActive(false);
            body.SetActive(true);

            body.transform.rotation = Quaternion.identity;
        }
        // Gun Orientate Controller.
        if (gunOrientateController != null)
        {
            // Resets the gun and the attack sequence so that no earlier targets or pending actions
            // carry over.
            gunOrientateController.Reset();
        }
        // Attack Controller.
        if (attackController)
        {
            attackController.Reset();
        }
        // Item Type (RESET ITEM TYPES).
        if (itemTypeDrop != null)
        {
            for (int i = 0; i < itemTypeDrop.Length; i++)
            {
                itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop[i].tyLeXuatHien;
            }
        }
    }

    // Install all necessary datas for boss.
    public void Install(int _lv, MyCharacterInfo.Element _element, float additionalSpeed)
    {
        if (!isInstalled)
        {
            // The level used for speed is capped by the constant; e.g. additionalSpeed 0.5 at
            // level 3, below the cap, adds 0.5 × 2 = 1.0, and level 1 adds nothing.
            int speedUpLevel = Mathf.Min(_lv, Constant.MAX_BOSS_SPEED_UP_LEVEL);

            // -- SET UP GUN ORIENTATE CONTROLLER ---
            gunOrientateController.Install(1);
            gunOrientateController.additionalSpeed = additionalSpeed * (speedUpLevel - 1);
            // Bullets are parented to the minion's parent, not to the minion itself.
            gunOrientateController.SetParentOfBullet(transform.parent);
            if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null)
            {
                // The target is set only if a player exists at install time.
                gunOrientateController.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
            }

            // ------------------------------------
            gunOrientateController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

            // --- COIN ---
            // Up rate jewel drop.
            if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null)
            {
                // Same gold-rate adjustment as the boss: add the bonus, then double it while the
                // consumable is held.
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0.0f || (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0))
                {
                    if (itemTypeDrop != null)
                    {
                        for (int i = 0; i < itemTypeDrop.Length; i++)
                        {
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

            // ---- TAG ----
            isInstalled = true;
        }
    }

    // Set up follow.
    public void SetUpFollow(GameObject _obj)
    {
        // Needs Install, and ignores repeated calls while a follow coroutine is held.
        if (!isInstalled)
        {
            return;
        }

        if (actionFollow == null)
        {
            objFollow = _obj;
            if (objFollow != null)
            {
                actionFollow = DoActionFollow();
                StartCoroutine(actionFollow);
            }
        }
    }
    // Do action follow.
    IEnumerator DoActionFollow()
    {
        // Snaps to the followed object every frame until death or until that object is destroyed;
        // yield return 0 waits one frame.
        while (state != State.die && objFollow != null)
        {
            transform.position = objFollow.transform.position;
            yield return 0;
        }
    }

    // Boss set up shot.
    public void SetUpShot()
    {
        // Animation.
        animator.SetTrigger("Shot");
    }

    // Shot
    public void Shot()
    {
        // Animation.
        {
            // Fires the gun, then reports the current action finished so the attack controller
            // schedules the next one after its delay.
            gunOrientateController.SetUpShot(LeanTweenType.notUsed);
            attackController.SetFinishAction();
        }
    }

    // Set up attack action more.
    public void SetUpAttackActionMore()
    {
        // Flags.
        canBeDamaged = true;

        // Called by the boss when its dive starts; after this, hits from the minion's collider can
        // reduce hp.
        attackController.SetUpAction();
    }

    // Boss set up hit.
    public void SetUpHit(Collider2D _bodyOfBullet)
    {
        // Mirrors the boss's hit handling without the flash effect.
        if (!isInstalled)
        {
            return;
        }

        // If instate is die.
        if (state == State.die)
        {
            return;
        }

        // Effect hit.
        GameObject bulletObject = _bodyOfBullet.transform.parent.gameObject;
        BulletInfo bulletInfo = bulletObject.GetComponent<BulletInfo>();
        if (bulletInfo != null)
        {
            // Effect hit.
            if (bulletInfo.effectHit != null)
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

                if (bulletInfo.effectHit != null)
                {
                    if (GamePlayManager.GetInstance() != null)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit);
                    }
                    if (EffectManager.GetInstance() != null)
                    {
                        // Uses the minion's inherited speed, which nothing in this class sets.
                        EffectManager.GetInstance().CreateEffect(bulletInfo.effectHit, posOfEffectHitBoss, gameObject, speed * 3.0f / 4.0f, new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
                    }
                }
            }

            // Explosion.
            if (bulletInfo.style == BulletInfo.BulletStyle.canExplode)
            {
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
                // Damage needs both the bullet's boss-damage flag and canBeDamaged; armour
                // switches to armour-pierce damage.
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
                        _bodyOfBullet.gameObject.SetActive(false);

                        // Check is die ?
                        if (info.hp <= 0)
                        {
                            SetUpDie();
                        }

                        // Lasers return here and are never destroyed as bullets.
                        return;
                    }
                }
            }

            // Destroy bullet.
            if (bulletInfo.canPenetrated == false)
            {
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
            // The final death check also covers hits from exploding bullets and bullets without
            // BulletInfo.
            SetUpDie();
        }
    }

    // Boss set up die.
    public void SetUpDie()
    {
        // Minion death drops items and despawns, and does not report to any boss leader.
        if (!isInstalled)
        {
            return;
        }

        if (PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            return;
        }

        // Condition.
        if (state != State.die)
        {
            // State.
            state = State.die;

            // Animation.
            animator.Play("Idle");
            animator.Update(0.1f);

            // Item.
            if (ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
            {
                // The +1 makes the maximum reachable, since the integer Random.Range excludes it;
                // a roll of 0 drops nothing.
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

            // Despawn.
            DestroyEnemy();
        }
    }

    // Destroy enemy.
    public void DestroyEnemy()
    {
        // Returns early when already inactive, so the minion isn't despawned twice; despawning
        // runs OnDespawned and therefore Reset.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        // 	Respawn to pool.
        // (gameObject.SetActive(false);) REF_DESPAWN
        PathologicalGames.PoolManager.Pools["Bosses"].Despawn(gameObject.transform);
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
