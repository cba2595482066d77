/*
 * Runs one pooled boss enemy: Install configures health, element, gun and item drops after
 * spawning, then SetUpIntro and SetUpMoveHorizontal tween it, using the State field as a busy flag
 * that callers can poll. SetUpHit takes bullet contacts, flashes the body, spawns effects or
 * explosions and subtracts health. Damage only applies once the intro tween has finished and set
 * canBeDamaged. At zero health SetUpDie drops items, optionally fires a last spread shot, scores
 * and despawns to the "Bosses" pool. On despawn, Reset clears all per-spawn state so the next
 * Install starts from the Awake snapshot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BombController : EnemyControler {

    /// <summary>
    /// Movement phase; it returns to none when a tween completes, which is what
    /// DoActionCheckIntroFinish waits for. Once die is set, SetUpHit and SetUpDie ignore further
    /// calls.
    /// </summary>
    private BombController.State state;

    /// <summary>
    /// Set to hit while a flash is showing, so overlapping hits do not start extra flash
    /// coroutines.
    /// </summary>
    private BombController.SubState subState;

    /// <summary>
    /// Spread gun configured in Install; it also fires the optional final shot in SetUpDie.
    /// </summary>
    public GunControler gunSpreadController;

    private int level; // cấp độ của boss

    /// <summary>
    /// Guards every public action so nothing runs between despawn and the next Install; Reset
    /// clears it.
    /// </summary>
    private bool isInstalled; // đã được cài đặt

    /// <summary>
    /// Stays false until the intro tween completes, so bullets hitting during the entrance deal no
    /// damage.
    /// </summary>
    private bool canBeDamaged;	// có thể bị sát thương

    /// <summary>
    /// One-time setup per pooled instance, since Reset runs on each despawn rather than Awake.
    /// </summary>
    private void Awake() {
        info = this.GetComponent<MyCharacterInfo>();
        if (hpBarPrefab != null) {
            hpBar = Instantiate(hpBarPrefab) as GameObject;
            hpBar.transform.SetParent(this.transform);
            // Shifts the bar left by half its width so it is centred on the placeholder's x rather
            // than starting there.
            hpBar.transform.position = new Vector3(hpBarPlaceHolder.transform.position.x - hpBar.GetComponent<HealthBarController>().GetSize().x / 2f, hpBarPlaceHolder.transform.position.y, 0f);
            for (int i = 0; i < hpBar.transform.childCount; i++) {
                SpriteRenderer spr = hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
                // Puts every bar sprite on the Enemy layer at a high order so it draws over the
                // boss body.
                spr.sortingLayerName = "Enemy";
                spr.sortingOrder = 100;
            }

            healthBarController = hpBar.GetComponent<HealthBarController>();
            hpBar.SetActive(false);
        }
        if (itemTypeDrop != null) {
            // Keeps an untouched copy of each tyLeXuatHien value because Install raises the live
            // ones; Reset copies them back so bonuses do not stack across spawns.
            save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
            for (int i = 0; i < itemTypeDrop.Length; i++) {
                ItemTypeDrop _temp = new ItemTypeDrop();
                _temp.item = itemTypeDrop[i].item;
                _temp.tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien;
                save_itemTypeDrop[i] = _temp;
            }
        }
    }

    /// <summary>
    /// Called from OnDespawned to return the instance to its pre-Install condition for pool reuse.
    /// </summary>
    private void Reset() {
        state = State.none;
        subState = SubState.none;
        isInstalled = false;
        canBeDamaged = false;
        // Stops any running intro or horizontal tween so its completion callback cannot fire on a
        // recycled object.
        if (LeanTween.isTweening(this.gameObject)) {
            LeanTween.cancel(this.gameObject);
        }
        if (piecesOfBody != null) {
            for (int i = 0; i < piecesOfBody.Count; i++) {
                // Clears a flash that may have been left on if the object was despawned before
                // DoActionHit finished.
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
            }
        }
        if (gunSpreadController != null) {
            gunSpreadController.Reset();
        }
        if (hpBar != null) {
            healthBarController.Reset();
            hpBar.SetActive(false);
        }
        if (itemTypeDrop != null) {
            for (int i = 0; i < itemTypeDrop.Length; i++) {
                itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop[i].tyLeXuatHien;
            }
        }
    }

    public void Install(int _lv, float _hp, MyCharacterInfo.Element _element, Transform _parentOfBullet = null) {
        // Repeat calls before a despawn are ignored, so level, hp and drop bonuses are applied
        // once per spawn.
        if (isInstalled == false) {
            isInstalled = true;
            isInstalled = true;
            canBeDamaged = false;
            level = _lv;
            info.hp = _hp;
            info.element = _element;

            // cài đặt thanh máu
            if (healthBarController != null) {
                healthBarController.Install(info.hp);
                healthBarController.Health = info.hp;
            }

            // cài đặt súng
            gunSpreadController.Install(1);
            // Bullet speed bonus grows with level up to the cap, e.g. level 5 below the cap gives
            // 0.01 × 4 = 0.04, while level 1 gives 0.
            int _level = Mathf.Min(level, Constant.MAX_BOSS_SPEED_UP_LEVEL);
            gunSpreadController.additionalSpeed = 0.01f * (_level - 1);// tăng tốc độ đạn lên 
            // Bullets default to the boss's own parent so they are not carried along by the boss's
            // movement.
            if (_parentOfBullet == null) {
                gunSpreadController.SetParentOfBullet(this.transform.parent);
            } else {
                gunSpreadController.SetParentOfBullet(_parentOfBullet);
            }
            gunSpreadController.SetSfxShot(DataAudioList.Instance.listAudioInGamePlay.bossAttack);

            if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null) {
                // The condition reads as bonus > 0 OR (item present AND quantity > 0), so either
                // boost alone is enough to enter.
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0 || ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
                    if (itemTypeDrop != null) {
                        for (int i = 0; i < itemTypeDrop.Length; i++) {
                            ItemControler _itemControler = itemTypeDrop[i].item.GetComponent<ItemControler>();
                            // Only gold01–gold03 entries are boosted; other items keep their
                            // values.
                            if (_itemControler.id == ItemControler.ItemID.gold01 || _itemControler.id == ItemControler.ItemID.gold02 || _itemControler.id == ItemControler.ItemID.gold03) {
                                // Bonus is added first and doubling applies to the sum, e.g. 10
                                // with bonus 5 and the item gives (10 + 5) × 2 = 30.
                                itemTypeDrop[i].tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien + PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;
                                if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0) {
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
    /// Used by tween callbacks to mark the current movement finished.
    /// </summary>
    public void ResetState() {
        state = BombController.State.none;
    }

    #region MOVE TO PLACE
    /// <summary>
    /// dung boss di chuyen tu vi tri dau den vi tri dich
    /// </summary>
    public void SetUpIntro() {
        // Works only after Install, and a second call while the intro is running does not restart
        // the tween.
        if (!isInstalled) {
            return;
        }
        if (state != State.intro) {
            state = BombController.State.intro;
            // Target height is two units above the camera centre, reached in one second.
            float _y = Camera.main.transform.position.y + 2f;
            LeanTween.moveY(this.gameObject, _y, 1f).setOnComplete(() => {
                this.ResetState();
                if (LeanTween.isTweening(this.gameObject)) {
                    LeanTween.cancel(this.gameObject);
                }
                // The boss takes damage only from this point on.
                this.canBeDamaged = true;
            });
        }
    }

    /// <summary>
    /// Returns the started coroutine so a caller can yield on it and continue once the intro tween
    /// completes.
    /// </summary>
    public Coroutine CheckIntroFinish() {
        return StartCoroutine(DoActionCheckIntroFinish());
    }

    public IEnumerator DoActionCheckIntroFinish() {
        // Checked once per physics step; if the intro was never started the state is not intro and
        // the loop ends immediately.
        while (this.state == State.intro) {
            yield return new WaitForFixedUpdate();
        }
    }
    #endregion

    #region MOVE HORIZONTAL
    /// <summary>
    /// dung boss di chuyen tu vi tri dau den vi tri dich
    /// </summary>
    public void SetUpMoveHorizontal(float _x) {
        // Moves only along x over one second and, unlike the intro, leaves canBeDamaged as it is.
        if (!isInstalled) {
            return;
        }
        if (state != State.moveHorizontal) {
            state = BombController.State.moveHorizontal;
            LeanTween.moveX(this.gameObject, _x, 1f).setOnComplete(() => {
                this.ResetState();
                if (LeanTween.isTweening(this.gameObject)) {
                    LeanTween.cancel(this.gameObject);
                }
            });
        }
    }
    #endregion





    /// <summary>
    /// Called with a bullet's collider, whose parent object carries BulletInfo and the bullet
    /// controller.
    /// </summary>
    public void SetUpHit(Collider2D _bodyOfBullet) {
        if (!isInstalled) {
            return;
        }
        // A dying boss ignores hits, so bullets are not consumed and no effects spawn after death.
        if (state == State.die) {
            return;
        }

        // hit
        if (_bodyOfBullet.transform.parent.GetComponent<BulletInfo>().canDamageToBoss) {
            // While a flash is active, another hit skips the flash but still runs the effect and
            // damage steps below.
            if (subState != SubState.hit) {
                subState = SubState.hit;
                // The list of flashable sprites is built on the first hit and reused: the body if
                // it has a SpriteRenderer, plus each direct child that has one.
                if (piecesOfBody == null) {
                    piecesOfBody = new List<GameObject>();
                    if (body != null && body.GetComponent<SpriteRenderer>() != null) {
                        piecesOfBody.Add(body);
                    }
                    for (int i = 0; i < body.transform.childCount; i++) {
                        SpriteRenderer _spr = body.transform.GetChild(i).GetComponent<SpriteRenderer>();
                        if (_spr != null) {
                            piecesOfBody.Add(body.transform.GetChild(i).gameObject);
                        }
                    }
                }
                for (int i = 0; i < piecesOfBody.Count; i++) {
                    piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.2f);
                }
                // Clears the flash after 0.05 seconds and releases the hit subState.
                StartCoroutine(DoActionHit(0.05f));
            }
        }

        // nổ, effect, sát thương
        GameObject _bulletObj = _bodyOfBullet.transform.parent.gameObject;
        BulletInfo _bulletInfo = _bulletObj.GetComponent<BulletInfo>();
        if (_bulletInfo != null) {
            if (_bulletInfo.effectHit != null) {
                Transform _posOfEffectHitTransform = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                GameObject _posOfEffectHit = _posOfEffectHitTransform != null ? _posOfEffectHitTransform.gameObject : null;
                // The hit effect appears at the bullet's PosOfEffectHit child if present, else at
                // the boss, jittered by up to 0.1 units on each axis.
                Vector3 _effectPos = base.transform.position;
                if (_posOfEffectHit == null) {
                    _effectPos = base.transform.position;
                    _effectPos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                    _effectPos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                } else {

                    _effectPos = _posOfEffectHit.transform.position;
                    _effectPos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                    _effectPos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                }

                if (_bulletInfo.effectHit != null) {
                    if (GamePlayManager.GetInstance() != null) {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit);
                    }

                    if (EffectManager.GetInstance() != null) {
                        // The effect is given the boss as a reference, three quarters of the boss
                        // speed and a target at the wave's end height below the boss.
                        EffectManager.GetInstance().CreateEffect(_bulletInfo.effectHit, _effectPos, this.gameObject, speed * 3f / 4f, new Vector2(this.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
                    }
                }
            }

            // Exploding bullets only spawn their explosion here; this branch subtracts no health.
            if (_bulletInfo.style == BulletInfo.BulletStyle.canExplode) {
                if (ExplosionManager.GetInstance() != null) {
                    if (_bulletInfo.explosionBonus != null) {
                        Transform _posOfEffectHitTransform = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                        GameObject _posOfEffectHit = _posOfEffectHitTransform != null ? _posOfEffectHitTransform.gameObject : null;
                        Vector3 _effectPos = base.transform.position;
                        if (_posOfEffectHit == null) {
                            _effectPos = base.transform.position;
                            _effectPos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                            _effectPos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                        } else {
                            _effectPos = _posOfEffectHit.transform.position;
                            _effectPos.y += UnityEngine.Random.Range(-0.1f, 0.1f);
                            _effectPos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
                        }

                        ExplosionManager.GetInstance().CreateExplosion(_bulletInfo.explosionBonus, _effectPos, 0f, _bulletInfo, _bulletInfo.soundExplode);
                    }
                }
            } else if (_bulletObj.GetComponent<BulletInfo>().canDamageToBoss && canBeDamaged) {
                // Armoured bosses take only the bullet's armour-pierce damage; otherwise damage
                // depends on the boss's element.
                if (info.hasArmor) {
                    info.hp -= _bulletObj.GetComponent<BulletInfo>().GetArmorPierceDamage();
                } else {
                    info.hp -= _bulletObj.GetComponent<BulletInfo>().GetTotalDamage(info.element);
                }

                if (hpBar != null) {
                    // The bar stays hidden from spawn until the first damaging hit.
                    if (!hpBar.activeSelf) {
                        hpBar.SetActive(true);
                    }
                    if (healthBarController != null) {
                        healthBarController.Health = info.hp;
                    }
                }

                // nếu là tia lazer thì coi như destroy luôn
                if (_bulletInfo.style == BulletInfo.BulletStyle.laser) {
                    // Lasers are not destroyed like projectiles; their collider object is switched
                    // off and the method returns before the final health check.
                    _bodyOfBullet.gameObject.SetActive(false);
                    if (info.hp <= 0f) {
                        SetUpDie(true);
                    }
                    return;
                }
            }

            // Penetrating bullets pass through. Missiles and ordinary bullets are destroyed
            // through their own controllers, while Explosion-tagged colliders are left alone.
            if (!_bulletInfo.canPenetrated) {
                if (_bodyOfBullet.CompareTag("Missile")) {
                    _bulletObj.gameObject.GetComponent<MissileControler>().DestroyMissile();
                } else if (!_bodyOfBullet.CompareTag("Explosion")) {
                    _bulletObj.gameObject.GetComponent<BulletControler>().DestroyBullet();
                }
            }
        }

        // nếu bắn chết boss mà khi này chưa cho boss nổ nên set die lại cho boss
        if (canBeDamaged && info.hp <= 0f) {
            SetUpDie(true);
        }
    }

    /// <summary>
    /// Waits the given time, turns the flash off on all pieces and allows the next flash.
    /// </summary>
    private IEnumerator DoActionHit(float _time) {
        yield return new WaitForSeconds(_time);
        if (piecesOfBody != null) {
            for (int i = 0; i < piecesOfBody.Count; i++) {
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
            }
        }
        subState = SubState.none;
    }

    public void SetUpDie(bool _hasFinalShot) {
        if (!isInstalled) {
            return;
        }
        // The die state makes any later call a no-op, so drops, score and sound happen once per
        // spawn.
        if (state != State.die) {
            state = State.die;
            if (piecesOfBody != null) {
                for (int i = 0; i < piecesOfBody.Count; i++) {
                    piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
                }
            }
            if (LeanTween.isTweening(this.gameObject)) {
                LeanTween.cancel(this.gameObject);
            }

            if (ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop) {
                // Unity's integer Random.Range excludes its maximum, hence the + 1; e.g. min 1 and
                // max 3 yields 1, 2 or 3, and 0 yields no items.
                int _tiemSoDuocTao = UnityEngine.Random.Range(minItemDrop, maxItemDrop + 1);
                if (_tiemSoDuocTao == 1) {
                    ItemManager.GetInstance().CreateItem(itemTypeDrop, this.transform.position);
                } else if (_tiemSoDuocTao > 1) {
                    ItemManager.GetInstance().CreateItems(itemTypeDrop, _tiemSoDuocTao, this.transform.position);
                }
            }
            if (effDie != null && EffectManager.GetInstance() != null) {
                EffectManager.GetInstance().CreateEffect(effDie, this.transform.position, null, 0f, Vector2.zero);
            }


            // Fires one last spread from the gun before the boss is despawned.
            if (_hasFinalShot && gunSpreadController != null) {
                gunSpreadController.SetUpShot();
            }
            AddScoreBonus();
            AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.monsterDie);// notice: cho dùng âm thanh của quái
            DestroyEnemy();
        }
    }

    private void AddScoreBonus() {
        Int32 _scoreBonus = this.scoreBonus;
        if (_scoreBonus > 0 && PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null) {
            // Doubling affects both the added score and the popup, e.g. a bonus of 50 adds 100 and
            // shows "100".
            if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingDoubleScore) {
                GamePlayManager.GetInstance().collectionInfo.killingScore += _scoreBonus * 2;
                ScorePopupManager.CreatePopup((Vector2)transform.position, (_scoreBonus * 2).ToString());
            } else {
                GamePlayManager.GetInstance().collectionInfo.killingScore += _scoreBonus;
                ScorePopupManager.CreatePopup((Vector2)transform.position, _scoreBonus.ToString());
            }
        }
    }

    public void DestroyEnemy() {
        // An inactive object is treated as already despawned, so a second call does nothing.
        if (!this.gameObject.activeSelf) {
            return;
        }
        // Returning the object to the pool leads to OnDespawned and so to Reset.
        PathologicalGames.PoolManager.Pools["Bosses"].Despawn(this.gameObject.transform);
    }

    private void OnSpawned() {

    }

    /// <summary>
    /// Clears per-spawn state as the object goes back to the pool, ready for the next Install.
    /// </summary>
    private void OnDespawned() {
        Reset();
    }

    #region define
    /// <summary>
    /// Movement and lifecycle phases; none means idle and ready for the next move.
    /// </summary>
    public enum State {
        none,
        intro,
        moveHorizontal,
        die
    }
    /// <summary>
    /// Tracks only the short hit flash, independently of State.
    /// </summary>
    public enum SubState {
        none,
        hit
    }
    #endregion
}
