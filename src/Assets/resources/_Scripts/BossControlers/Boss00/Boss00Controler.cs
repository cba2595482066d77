/*
 * Drives one boss enemy through its life: Awake builds the health bar and saves a copy of the drop
 * rates, Install scales HP, gun speed and drop rates to a level, and the public SetUp methods move
 * the boss through intro, shooting, summoning, leaving and dying. A single State field gates those
 * entry points so an action can't restart while it runs, and the die state blocks the others. When
 * an action completes here, the code calls ResetState and then attackControler.SetFinishAction.
 * Bullet hits flash the body, spawn effects and lower HP once the intro has enabled damage. Reset,
 * run from the pool's OnDespawned, undoes this so the same object can be installed again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss00Controler : BossControler
{
    /// <summary>
    /// Current action. Every SetUp entry point compares against it so an action isn't started
    /// twice; die is terminal until Reset.
    /// </summary>
    private Boss00Controler.State state;
    /// <summary>
    /// Set to hit while the damage flash is showing, so further bullets in that window don't
    /// restart the flash coroutine.
    /// </summary>
    private Boss00Controler.SubState subState;

    /// <summary>
    /// Left and right guns are aimed at the player in Install; the middle gun gets no target there.
    /// </summary>
    public GunControler gunOnLeftControler;
    public GunControler gunOnRightControler;
    public GunControler gunOnMiddleControler;

    /// <summary>
    /// viTriNo and phamViNo are only passed on to the boss manager's death effect in SetUpDie.
    /// </summary>
    public Vector2 viTriNo;
    public Vector2 phamViNo;

    /// <summary>
    /// Its children are MonsterPlaceHolder objects; each child's prefab and position decide one
    /// spawned minion and where it first flies to.
    /// </summary>
    public GameObject miniMonsterPattern;
    public float speedOfMiniMonster;

    public Boss00AttackControler attackControler;
    public Boss00AnimationController animController;

    /// <summary>
    /// Counts shots fired during the four-shot attack; SetUpShotOnLeft/Right increment it and
    /// Shot4TimesAction stops at 4.
    /// </summary>
    private int _tmpCountShot = 0;

    /// <summary>
    /// Handshake flag: Shot4TimesAction clears it after firing a trigger and waits until
    /// SetUpShotOnLeft/Right set it again.
    /// </summary>
    private bool changeNextShot = false;

    private void Awake()
    {
        this.info = base.GetComponent<MyCharacterInfo>();
        // The animator comes from the animation controller, not from this object; a null animator
        // switches the attack coroutines to their gun-only paths.
        this.animator = this.animController.currentAnimator;
        
        if (this.hpBarPrefab != null)
        {
            this.hpBar = (GameObject)UnityEngine.Object.Instantiate(this.hpBarPrefab);
            this.hpBar.transform.SetParent(base.transform);
            // Places the bar so its centre sits on the placeholder's x: the left edge is moved
            // half the bar width to the left.
            this.hpBar.transform.position = new Vector3(this.hpBarPlaceHolder.transform.position.x - this.hpBar.GetComponent<HealthBarController>().GetSize().x / 2f, this.hpBarPlaceHolder.transform.position.y, 0f);
            for (int i = 0; i < this.hpBar.transform.childCount; i++)
            {
                SpriteRenderer component = this.hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
                // Every direct child of the bar is drawn on the Enemy layer at order 100 so it
                // renders above the boss sprites.
                component.sortingLayerName = "Enemy";
                component.sortingOrder = 100;
            }
            this.healthBarController = this.hpBar.GetComponent<HealthBarController>();
            // Hidden until the first damaging hit in SetUpHit shows it.
            this.hpBar.SetActive(false);
        }
        if (this.itemTypeDrop != null)
        {
            // Install raises tyLeXuatHien on the live array in place, so these fresh copies keep
            // the base rates for Reset to restore.
            save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
            for (int i = 0; i < itemTypeDrop.Length; ++i)
            {
                ItemTypeDrop copy = new ItemTypeDrop();
                copy.item = this.itemTypeDrop[i].item;
                copy.tyLeXuatHien = this.itemTypeDrop[i].tyLeXuatHien;

                save_itemTypeDrop[i] = copy;
            }
        }
    }

    /// <summary>
    /// Returns the pooled boss to its pre-Install condition; OnDespawned calls it.
    /// </summary>
    private void Reset()
    {
        this.state = Boss00Controler.State.none;
        this.subState = Boss00Controler.SubState.none;

        this.isInstalled = false;
        // Clearing isInstalled lets the next Install run, and canBeDamaged stays off until the
        // next intro completes.
        this.canBeDamaged = false;

        // Stops any running intro or leave tween so its completion callback can't fire on the
        // recycled object.
        if (LeanTween.isTweening(base.gameObject))
        {
            LeanTween.cancel(base.gameObject);
        }

        if (this.piecesOfBody != null)
        {
            for (int i = 0; i < this.piecesOfBody.Count; i++)
            {
                this.piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
            }
        }

        if (this.body != null)
        {
            // Toggling the body off and on makes its components receive OnDisable and OnEnable
            // before the rotation is restored.
            this.body.SetActive(false);
            this.body.SetActive(true);
            this.body.transform.rotation = Quaternion.identity;
        }
        if (this.hpBar != null)
        {
            this.healthBarController.Reset();
            this.hpBar.SetActive(false);
        }
        if (this.gunOnLeftControler != null)
        {
            this.gunOnLeftControler.Reset();
        }
        if (this.gunOnRightControler != null)
        {
            this.gunOnRightControler.Reset();
        }
        if (this.gunOnMiddleControler != null)
        {
            this.gunOnMiddleControler.Reset();
        }
        if (this.attackControler)
        {
            this.attackControler.Reset();
        }
        
        if (this.itemTypeDrop != null)
        {
            for (int i = 0; i < itemTypeDrop.Length; ++i)
            {
                // Puts back the base drop rates saved in Awake, undoing the bonuses Install added.
                this.itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop[i].tyLeXuatHien;
            }
        }
    }

    /// <summary>
    /// Runs once per spawn; the isInstalled guard makes repeat calls no-ops until Reset clears it.
    /// Damage stays off here and is switched on at the end of the intro.
    /// </summary>
    public void Install(int _lv, MyCharacterInfo.Element _element)
    {
        if (this.isInstalled)
        {
            return;
        }
        this.isInstalled = true;
        this.canBeDamaged = false;

        this.level = _lv;

        // The multiplier grows by 1 per 20 levels beyond level 20 and is clamped at 0. Level 60
        // gives 60/20 - 1 = 2, so HP = 600 + 2 * 1250 = 3100; level 10 gives -0.5, clamped to 0,
        // so HP = 100.
        this.hpMultiplier = (float)this.level / 20f - 1f;
        if (this.hpMultiplier < 0f)
        {
            this.hpMultiplier = 0f;
        }
        if (this.level <= 130)
        {
            this.info.hp = (float)(this.level * 10) + this.hpMultiplier * 1250f;
        }
        else
        {
            this.info.hp = this.level * 125;
        }
        if (this.healthBarController != null)
        {
            this.healthBarController.Install(this.info.hp);
        }
        this.info.element = _element;

        // Caps the level used for gun speed, so each gun's extra speed is additionalSpeed *
        // (capped level - 1); at level 1 it adds nothing.
        int _tmpLv = Mathf.Min(level, Constant.MAX_BOSS_SPEED_UP_LEVEL);

        this.gunOnLeftControler.Install(1);
        this.gunOnLeftControler.additionalSpeed = this.additionalSpeed * (_tmpLv - 1);
        this.gunOnLeftControler.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
        this.gunOnLeftControler.SetParentOfBullet(base.transform.parent);
        this.gunOnLeftControler.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

        this.gunOnRightControler.Install(1);
        this.gunOnRightControler.additionalSpeed = this.additionalSpeed * (_tmpLv - 1);
        this.gunOnRightControler.SetTarget(PcPlayerManager.GetInstance().GetPlayer());
        this.gunOnRightControler.SetParentOfBullet(base.transform.parent);
        this.gunOnRightControler.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

        this.gunOnMiddleControler.Install(1);
        this.gunOnMiddleControler.additionalSpeed = this.additionalSpeed * (_tmpLv - 1);
        this.gunOnMiddleControler.SetParentOfBullet(base.transform.parent);
        this.gunOnMiddleControler.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

        // Drop-rate bonuses apply only when a player and its controller exist and at least one
        // bonus source is active.
        if (PcPlayerManager.GetInstance() != null
            && PcPlayerManager.GetInstance().GetPlayer() != null
            && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null)
            {
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0
                    || PcPlayerManager.GetInstance().GetControlerOfPlayer().powerUpDropRateBonus > 0
                    || ((ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null) && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0))
                {
                    if (this.itemTypeDrop != null)
                    {
                        for (int i = 0; i < this.itemTypeDrop.Length; ++i)
                        {
                            ItemControler item = this.itemTypeDrop[i].item.GetComponent<ItemControler>();
                            // Gold drops add the jewel bonus first and are then doubled while the
                            // x2 item is held: a rate of 10 with bonus 5 becomes 15, then 30.
                            if (item.id == ItemControler.ItemID.gold01
                                || item.id == ItemControler.ItemID.gold02
                                || item.id == ItemControler.ItemID.gold03)
                            {
                                this.itemTypeDrop[i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;

                                if ((ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null) && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)
                                {
                                    this.itemTypeDrop[i].tyLeXuatHien = this.itemTypeDrop[i].tyLeXuatHien * 2f;
                                }
                            }
                            else if (item.id == ItemControler.ItemID.itemDoubleBullet
                                || item.id == ItemControler.ItemID.itemDoubleScore
                                || item.id == ItemControler.ItemID.itemMagnet
                                || item.id == ItemControler.ItemID.itemSpeedUp)
                            {
                                // Only these four power-up items receive the power-up bonus; other
                                // item ids keep their rates.
                                this.itemTypeDrop[i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().powerUpDropRateBonus;
                            }
                        }
                    }
                }
            }
        
    }

    /// <summary>
    /// Forwards to the attack controller only after Install has run.
    /// </summary>
    public void SetUpAttackActionMore()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.attackControler != null)
        {
            this.attackControler.SetUpAction();
        }
    }

    /// <summary>
    /// Only clears the main state; subState is managed by the hit flash.
    /// </summary>
    public void ResetState()
    {
        this.state = Boss00Controler.State.none;
    }

    public void SetUpIntro()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.state != Boss00Controler.State.intro)
        {
            this.state = Boss00Controler.State.intro;

            // Target y is the camera's top edge minus 2.1 units: a camera at y 0 with height 10
            // gives 5 - 2.1 = 2.9.
            float _des = UnityEngine.Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2f - 2.1f;
            LeanTween.moveY(base.gameObject, _des, 1f).setOnComplete(delegate ()
            {
                // The completion callback ends the intro: state goes back to none, damage is
                // enabled, the attack controller is told the action finished, and the parent
                // leader's timing starts.
                this.ResetState();
                
                if (LeanTween.isTweening(base.gameObject))
                {
                    LeanTween.cancel(base.gameObject);
                }
                this.canBeDamaged = true;
                this.attackControler.SetFinishAction();

                BossLeaderController _parrent = base.transform.parent.gameObject.GetComponent<BossLeaderController>();
                if (_parrent != null)
                {
                    _parrent.StartTiming();
                }
            });
        }
    }

    /// <summary>
    /// Handles one bullet collider touching the boss. The collider's parent holds BulletInfo. The
    /// flash, the effects and the destroying of the bullet run even before damage is enabled; HP
    /// only drops once canBeDamaged is true.
    /// </summary>
    public void SetUpHit(Collider2D _bodyOfBullet)
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.state == Boss00Controler.State.die)
        {
            return;
        }
        if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss && this.subState != Boss00Controler.SubState.hit)
        {
            this.subState = Boss00Controler.SubState.hit;
            // Builds the flash list once: the body itself if it has a SpriteRenderer, plus only
            // its direct children that have one.
            if (this.piecesOfBody == null)
            {
                this.piecesOfBody = new List<GameObject>();
                if (this.body != null && this.body.GetComponent<SpriteRenderer>() != null)
                {
                    piecesOfBody.Add(this.body);
                }
                for (int i = 0; i < this.body.transform.childCount; i++)
                {
                    SpriteRenderer s = this.body.transform.GetChild(i).GetComponent<SpriteRenderer>();
                    if (s != null)
                    {
                        piecesOfBody.Add(this.body.transform.GetChild(i).gameObject);
                    }
                }
            }
            for (int i = 0; i < this.piecesOfBody.Count; i++)
            {
                // Flashes every piece, and DoActionHit clears it 0.05 seconds later.
                this.piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.2f);
            }
            base.StartCoroutine(DoActionHit(0.05f));
        }
        GameObject _objBullet = _bodyOfBullet.transform.parent.gameObject;
        BulletInfo _tmpInfo = _objBullet.GetComponent<BulletInfo>();
        if (_tmpInfo != null)
        {
            if (_tmpInfo.effectHit != null)
            {
                // The effect goes on the bullet's PosOfEffectHit child if present, otherwise on
                // the boss centre, jittered by up to 0.1 units on each axis.
                Transform _posOfEffectHit = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                Vector3 _pos = base.transform.position;
                if (_posOfEffectHit == null)
                {
                    _pos = base.transform.position;
                    _pos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                    _pos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                }
                else
                {
                    _pos = _posOfEffectHit.transform.position;
                    _pos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                    _pos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                }
                if (_tmpInfo.effectHit != null)
                {
                    if (GamePlayManager.GetInstance() != null)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit, 1.0f);
                    }
                    if (EffectManager.GetInstance() != null)
                    {
                        // The effect moves with the boss at three quarters of its speed toward the
                        // wave's end y at the boss's current x.
                        EffectManager.GetInstance().CreateEffect (_tmpInfo.effectHit, _pos, base.gameObject, this.speed * 3f / 4f , new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
                    }
                    
                }
            }
            // Exploding bullets only spawn their bonus explosion here; this branch doesn't
            // subtract HP.
            if (_tmpInfo.style == BulletInfo.BulletStyle.canExplode)
            {
                if (ExplosionManager.GetInstance() != null
                    && _tmpInfo.explosionBonus != null)
                {
                    Transform _posOfEffectHit = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                    Vector3 _pos = base.transform.position;
                    if (_posOfEffectHit == null)
                    {
                        _pos = base.transform.position;
                        _pos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                        _pos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                    }
                    else
                    {
                        _pos = _posOfEffectHit.transform.position;
                        _pos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                        _pos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                    }
                    ExplosionManager.GetInstance().CreateExplosion(_tmpInfo.explosionBonus, _pos, 0f, _tmpInfo, _tmpInfo.soundExplode);
                }
            }
            else if (_objBullet.GetComponent<BulletInfo>().canDamageToBoss && canBeDamaged)
            {
                // Armored bosses take the bullet's armor-pierce damage; otherwise damage is
                // computed against the boss's element set in Install.
                if (this.info.hasArmor)
                {
                    this.info.hp -= _objBullet.GetComponent<BulletInfo>().GetArmorPierceDamage();
                }
                else
                {
                    this.info.hp -= _objBullet.GetComponent<BulletInfo>().GetTotalDamage(this.info.element);
                }
                if (this.hpBar != null)
                {
                    if (!this.hpBar.activeSelf)
                    {
                        this.hpBar.SetActive(true);
                    }
                    if (this.healthBarController != null)
                    {
                        this.healthBarController.Health = this.info.hp;
                    }
                }

                // Laser hits turn off the beam's collider object and return early, so they do
                // their own death check and skip the bullet-destroy step below.
                if (_tmpInfo.style == BulletInfo.BulletStyle.laser)
                {
                    _bodyOfBullet.gameObject.SetActive(false);
                    if (this.info.hp <= 0f)
                    {
                        this.SetUpDie();
                    }
                    return;
                }
            }
            // Non-penetrating projectiles are removed: missiles through MissileControler, ordinary
            // bullets through BulletControler, and colliders tagged Explosion are left alone.
            if (!_tmpInfo.canPenetrated)
            {
                if (_bodyOfBullet.CompareTag("Missile"))
                {
                    _objBullet.gameObject.GetComponent<MissileControler>().DestroyMissile();
                }
                else if (!_bodyOfBullet.CompareTag("Explosion"))
                {
                    _objBullet.gameObject.GetComponent<BulletControler>().DestroyBullet();
                }
            }
        }
        // Runs after every non-laser hit, so death triggers as soon as HP reaches 0 while damage
        // is enabled.
        if (canBeDamaged && this.info.hp <= 0f)
        {
            this.SetUpDie();
        }
    }

    /// <summary>
    /// Ends the hit flash after the given delay and reopens the hit window for the next bullet.
    /// </summary>
    private IEnumerator DoActionHit(float _time)
    {
        yield return new WaitForSeconds(_time);
        if (this.piecesOfBody != null)
        {
            for (int i = 0; i < this.piecesOfBody.Count; i++)
            {
                this.piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
            }
        }
        this.subState = Boss00Controler.SubState.none;
        yield break;
    }

    /// <summary>
    /// Runs once: the die state blocks re-entry here and in every other action. It does nothing if
    /// the boss isn't installed or the player is gone.
    /// </summary>
    public void SetUpDie()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (PcPlayerManager.GetInstance().GetPlayer() == null)
        {
            return;
        }
        if (this.state != Boss00Controler.State.die)
        {
            this.state = Boss00Controler.State.die;

            if (this.piecesOfBody != null)
            {
                for (int i = 0; i < this.piecesOfBody.Count; i++)
                {
                    this.piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
                }
            }
            if (LeanTween.isTweening(base.gameObject))
            {
                LeanTween.cancel(base.gameObject);
            }
            // Forcing the idle clip and stepping the animator by 0.1 seconds applies the pose
            // right away instead of on the next frame.
            this.animator.Play("Boss00_Idle");
            this.animator.Update(0.1f);
            if (ItemManager.GetInstance() != null
                && this.itemTypeDrop != null
                && this.itemTypeDrop.Length > 0
                && this.maxItemDrop >= this.minItemDrop)
            {
                // The integer Random.Range excludes its upper bound, hence the + 1: with min 1 and
                // max 3 the result is 1, 2 or 3. A result of 0 drops nothing.
                int _quantily = UnityEngine.Random.Range(this.minItemDrop, this.maxItemDrop + 1);
                if (_quantily == 1)
                {
                    ItemManager.GetInstance().CreateItem(this.itemTypeDrop, base.transform.position, false);
                }
                else if (_quantily > 1)
                {
                    ItemManager.GetInstance().CreateItems(this.itemTypeDrop, _quantily, base.transform.position, false);
                }
            }
            
            if (BossManagerControler.GetInstance() != null)
            {
                BossManagerControler.GetInstance().SetShowEffectDie(this.effDie, base.transform.position, this.viTriNo, this.phamViNo);
            }
            // After the death effect, the parent leader clears the remaining enemies and ends the
            // wave.
            BossLeaderController _parrent = base.transform.parent.gameObject.GetComponent<BossLeaderController>();
            if (_parrent != null)
            {
                _parrent.DestroyAllEnemies();
                _parrent.EndWave();
            }
        }
    }

    /// <summary>
    /// Starts the alternating four-shot attack unless a shot is already running or the boss is
    /// dead.
    /// </summary>
    public void SetUpShot4Times()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.state == Boss00Controler.State.die)
        {
            return;
        }
        if (this.state != Boss00Controler.State.shoot)
        {
            this.state = Boss00Controler.State.shoot;

            _tmpCountShot = 0;
            // Set to true so the coroutine's first pass fires a trigger immediately.
            changeNextShot = true;
            base.StartCoroutine(Shot4TimesAction());
        }
    }

    /// <summary>
    /// With an animator it alternates triggers and waits for each shot signal; without one it fires
    /// the two guns directly and polls until both are idle. The loop also exits if state leaves
    /// shoot.
    /// </summary>
    private IEnumerator Shot4TimesAction()
    {
        bool _setUpShotFinish = false;
        while (state == Boss00Controler.State.shoot)
        {
            if (animator != null)
            {
                if (changeNextShot)
                {
                    // Even counts fire AttackLeft and odd counts AttackRight: counts 0 and 2 go
                    // left, 1 and 3 go right, and the fourth signalled shot brings the count to 4
                    // and ends the attack.
                    if (_tmpCountShot % 2 == 0)
                    {
                        animator.SetTrigger("AttackLeft");
                    }
                    else
                    {
                        animator.SetTrigger("AttackRight");
                    }

                    changeNextShot = false;
                    // Polls once per physics step until SetUpShotOnLeft or SetUpShotOnRight
                    // reports the shot.
                    while (!changeNextShot)
                    {
                        yield return new WaitForFixedUpdate();
                    }
                    
                    if (_tmpCountShot >= 4)
                    {
                        ResetState();
                        attackControler.SetFinishAction();
                        break;
                    }
                }
            }
            else
            {
                if (!_setUpShotFinish)
                {
                    this.gunOnLeftControler.SetUpShot(LeanTweenType.notUsed);
                    // The right gun fires half the left gun's shot delay after the left one.
                    yield return new WaitForSeconds(gunOnLeftControler.timeDelayToShot / 2f);
                    this.gunOnRightControler.SetUpShot(LeanTweenType.notUsed);
                    _setUpShotFinish = true;
                }
                yield return new WaitForFixedUpdate();
                // The attack finishes only once both guns are back in their none state.
                if (gunOnLeftControler.GetCurrentState() == GunControler.State.none &&
                    gunOnRightControler.GetCurrentState() == GunControler.State.none)
                {
                    ResetState();
                    attackControler.SetFinishAction();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fires the left gun and signals Shot4TimesAction to go on to the next trigger.
    /// </summary>
    public void SetUpShotOnLeft()
    {
        if (this.gunOnLeftControler == null)
        {
            return;
        }
        this.gunOnLeftControler.SetUpShot(LeanTweenType.notUsed);
        _tmpCountShot++;
        changeNextShot = true;
    }

    /// <summary>
    /// Same as SetUpShotOnLeft for the right gun; both share the counter, so the sides must
    /// alternate for the count to match the triggers.
    /// </summary>
    public void SetUpShotOnRight()
    {
        if (this.gunOnRightControler == null)
        {
            return;
        }
        this.gunOnRightControler.SetUpShot(LeanTweenType.notUsed);
        _tmpCountShot++;
        changeNextShot = true;
    }

    public void SetUpTripleShot()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.state == Boss00Controler.State.die)
        {
            return;
        }
        if (this.state != Boss00Controler.State.shoot)
        {
            this.state = Boss00Controler.State.shoot;
            base.StartCoroutine(TripleShotAction());
        }
    }

    /// <summary>
    /// With an animator it only sets the Attack2Hand trigger and ends, without resetting state or
    /// calling SetFinishAction itself. Without one it fires the middle gun once and polls until
    /// that gun is idle.
    /// </summary>
    private IEnumerator TripleShotAction()
    {
        bool _setUpShotFinish = false;
        while (true)
        {
            if (this.animator != null)
            {
                this.animator.SetTrigger("Attack2Hand");
                break;
            }
            if (!_setUpShotFinish)
            {
                this.gunOnMiddleControler.SetUpShot(LeanTweenType.notUsed);
                _setUpShotFinish = true;
            }
            yield return new WaitForFixedUpdate();
            if (this.gunOnMiddleControler.GetCurrentState() == GunControler.State.none)
            {
                ResetState();
                attackControler.SetFinishAction();
                break;
            }
        }
    }

    /// <summary>
    /// With an animator only the SpawnMinion trigger is set, and the spawning coroutine isn't
    /// started here; without one the coroutine starts at once.
    /// </summary>
    public void SetUpSummonMiniMonster()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.state == Boss00Controler.State.die)
        {
            return;
        }
        if (this.state != Boss00Controler.State.summonMonster)
        {
            this.state = Boss00Controler.State.summonMonster;
            
            if (this.animator != null)
            {
                this.animator.SetTrigger("SpawnMinion");
            }
            else
            {
                base.StartCoroutine(SummonMiniMonsterAction());
            }
        }
    }

    /// <summary>
    /// Does nothing unless the state is summonMonster, so it only runs after
    /// SetUpSummonMiniMonster. Each pattern child yields one pooled monster that flies to its
    /// placeholder and then starts moving.
    /// </summary>
    public IEnumerator SummonMiniMonsterAction()
    {
        if (this.state == Boss00Controler.State.summonMonster)
        {
            if (this.miniMonsterPattern != null)
            {
                if (GamePlayManager.GetInstance() != null)
                {
                    AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.summonMiniMonster, 1.0f);
                }

                List<GameObject> _listMiniMonster = new List<GameObject>();
                Vector3 _tmpPos = base.transform.position;
                _tmpPos.y -= 2f;
                // Moving the pattern 2 units below the boss moves all its placeholders, so their
                // world positions become the minions' first targets.
                miniMonsterPattern.transform.position = _tmpPos;
                for (int i = 0; i < this.miniMonsterPattern.transform.childCount; i++)
                {
                    GameObject _pattern = this.miniMonsterPattern.transform.GetChild(i).gameObject;
                    GameObject monsterPrefab = _pattern.GetComponent<MonsterPlaceHolder>().monsterPrefab;
                    GameObject _tmpObj = PathologicalGames.PoolManager.Pools["Monsters"].Spawn(monsterPrefab.transform, this.transform.position, this.transform.rotation, this.transform.parent).gameObject;
                    Vector2 _des = new Vector2(_pattern.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave);
                    float _tmpHp = 8;
                    int _tmpBonusScore = 10;
                    // Up to level 70, minion HP is 8 + hpMultiplier * 12 and the bonus uses
                    // integer division: level 50 gives hpMultiplier 1.5, so HP 26, and 50/20 = 2,
                    // so bonus 5. Above 70, HP is level * 0.125 (level 80 gives 10) and the bonus
                    // is 7.
                    if (this.level <= 70)
                    {
                        _tmpHp = 8f + this.hpMultiplier * 12f;
                        _tmpBonusScore = (int)(this.level / 20 * 2.5f);
                    }
                    else
                    {
                        _tmpHp = (float)(this.level * 0.125);
                        _tmpBonusScore = 7;
                    }

                    _tmpObj.GetComponent<MonsterControler>().Install (_tmpHp, 
                                                                      _tmpBonusScore, 
                                                                      this.speedOfMiniMonster, 
                                                                      _des);
                    Vector2 _posToGoFirst = new Vector2(_pattern.transform.position.x, _pattern.transform.position.y);
                    // Each minion flies from the boss to its placeholder over 1 second.
                    LeanTween.move(_tmpObj, _posToGoFirst, 1f);
                    _listMiniMonster.Add(_tmpObj);
                }
                // Waits a bit longer than the 1-second fly-in so every minion has arrived before
                // it starts moving.
                yield return new WaitForSeconds(1.2f);
                if (_listMiniMonster.Count > 0)
                {
                    for (int i = 0; i < _listMiniMonster.Count; i++)
                    {
                        // Pooled minions may already be gone, so null entries are skipped.
                        if (_listMiniMonster[i] != null)
                        {
                            _listMiniMonster[i].GetComponent<MonsterControler>().SetUpMove();
                        }
                    }
                }
            }
            // Reached even when no pattern is set, so the attack controller is always told the
            // summon ended.
            ResetState();
            attackControler.SetFinishAction();
        }
        yield return false;
    }

    /// <summary>
    /// Leaves in two legs at the boss's current x: first to the player manager's y at speedToLeft,
    /// then to the wave's end y at speedToLeft + 2. Each leg's duration is its distance divided by
    /// its speed, e.g. 6 units at speed 3 takes 2 seconds.
    /// </summary>
    public void SetUpLeave()
    {
        if (!this.isInstalled)
        {
            return;
        }
        if (this.state == Boss00Controler.State.die)
        {
            return;
        }
        if (this.state != Boss00Controler.State.leave)
        {
            this.state = Boss00Controler.State.leave;
            float _sp = speedToLeft;
            float _tmpT = Vector2.Distance(new Vector2(base.transform.position.x, base.transform.position.y), new Vector2(base.transform.position.x, PcPlayerManager.GetInstance().gameObject.transform.position.y)) / _sp;
            LeanTween.move(base.gameObject, new Vector2(base.transform.position.x, PcPlayerManager.GetInstance().gameObject.transform.position.y), _tmpT).setOnComplete(delegate ()
            {
                _sp = speedToLeft + 2f;
                _tmpT = Vector2.Distance(new Vector2(base.transform.position.x, base.transform.position.y), new Vector2(base.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave)) / _sp;
                LeanTween.move(base.gameObject, new Vector2(base.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave), _tmpT).setEase(LeanTweenType.linear).setOnComplete(delegate ()
                {
                    // After the exit, the parent leader disables the remaining enemies and calls
                    // DrawWave.
                    BossLeaderController _parrent = base.transform.parent.gameObject.GetComponent<BossLeaderController>();
                    if (_parrent != null)
                    {
                        _parrent.DissableAllEnemies();
                        _parrent.DrawWave();
                    }
                });
            });
        }
    }

    private void OnSpawned()
    {
    }

    /// <summary>
    /// The pool calls this when the boss is returned, so Reset clears the install flag and restored
    /// values before the next spawn.
    /// </summary>
    private void OnDespawned()
    {
        this.Reset();
    }

    /// <summary>
    /// Any state other than none blocks starting that same action again. Die is the only state the
    /// other entry points refuse outright, and only Reset clears it.
    /// </summary>
    public enum State
    {
        none,
        intro,
        shoot,
        summonMonster,
        leave,
        die
    }

    /// <summary>
    /// Hit lasts only for the length of the DoActionHit flash.
    /// </summary>
    public enum SubState
    {
        none,
        hit
    }
}
