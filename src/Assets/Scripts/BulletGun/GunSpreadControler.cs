/// <summary>
/// Fires each volley as a fan of bullets spread evenly around the gun's facing, and can turn the
/// gun to face a target first. SetUpShotAction starts the Shot coroutine. Each pass runs the
/// automatic power-shot counters, plays the shot sound and effect, aims the gun if orientate is
/// set, then spawns numBulletPerShot pooled bullets from one point. Each bullet is rotated dDegree
/// from the last one and sent rangeShot along its own up direction. Volleys repeat every
/// timeDelayToShot until numShotLoop volleys have fired, unless numShotLoop is negative, or until
/// state leaves shot.
/// </summary>
public class GunSpreadControler : GunControler {
    /// <summary>
    /// When true, the gun is aimed at the target before every volley; when false, targetLocked is
    /// not refreshed by this class at all.
    /// </summary>
    public bool orientate;
    /// <summary>
    /// Degrees between neighbouring bullets in the fan.
    /// </summary>
    public float dDegree;

    private void Awake() {
        styleShot = GunControler.StyleShot.spread;
        base.Awake();
    }

    public void SetUpShotAction(LeanTweenType _leanTweenType = LeanTweenType.notUsed) {
        if (!isInstalled) {
            return;
        }
        shotAction = Shot(_leanTweenType);
        StartCoroutine(shotAction);
    }

    private System.Collections.IEnumerator Shot(LeanTweenType _leanTweenType) {
        // These counters are local to the run and restart whenever SetUpShotAction starts a new
        // coroutine.
        int _tmpTurnShot = 0;
        int _tmpNumAutoUsePowerShotLoop = 0;
        bool autoChangeSuperBullet = false;

        while (state == GunControler.State.shot) {
            if (canShot) {
                // The limit is checked before firing as well, so a limit that is already reached
                // fires nothing.
                if (numShotLoop >= 0 && countTimeShot >= numShotLoop) {
                    SetUpStopShot();
                    break;
                }

                if (autoUsePowerShotControl.autoUsePowerShot && !autoUsePowerShotControl.StopAutoUsePowerShot) {
                    if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.turn) {
                        if (!autoChangeSuperBullet) {
                            _tmpTurnShot++;
                            // With a delay of 2, volleys 1 and 2 fire normally and volley 3 starts
                            // the power shot, counting it as loop 1.
                            if (_tmpTurnShot > autoUsePowerShotControl.turnDelayToAutoUsePowerShot) {
                                _tmpTurnShot = 0;
                                SetUpPowerShot();
                                autoChangeSuperBullet = true;
                                _tmpNumAutoUsePowerShotLoop++;
                            }
                        } else {
                            _tmpNumAutoUsePowerShotLoop++;
                            if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop) {
                                float _tmpTimeDelayToShot = timeDelayToShot;
                                StopPowerShot();
                                autoChangeSuperBullet = false;
                                _tmpNumAutoUsePowerShotLoop = 0;
                                // Starting at 1 counts this volley as a normal turn, keeping the
                                // same gap as at the start.
                                _tmpTurnShot = 1;
                                // The wait is the amount by which StopPowerShot changed
                                // timeDelayToShot, zero if it did not change it.
                                yield return new UnityEngine.WaitForSeconds(UnityEngine.Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
                            }
                        }
                    } else if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.rate) {
                        if (!autoChangeSuperBullet) {
                            // The value falls in 0 to 99, so rateUse works as a percent chance per
                            // volley.
                            if (UnityEngine.Random.Range(0, 100) < autoUsePowerShotControl.rateUse) {
                                SetUpPowerShot();
                                autoChangeSuperBullet = true;
                                _tmpNumAutoUsePowerShotLoop++;
                            }
                        } else {
                            _tmpNumAutoUsePowerShotLoop++;
                            if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop) {
                                float _tmpTimeDelayToShot = timeDelayToShot;
                                StopPowerShot();
                                autoChangeSuperBullet = false;
                                _tmpNumAutoUsePowerShotLoop = 0;
                                yield return new UnityEngine.WaitForSeconds(UnityEngine.Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
                            }
                        }
                    }
                } else {
                    // Disabling the automatic power shot clears the counters so they start fresh
                    // later.
                    _tmpTurnShot = 0;
                    _tmpNumAutoUsePowerShotLoop = 0;
                    autoChangeSuperBullet = false;
                }

                if (numBulletPerShot > 0) {
                    if (hasSfxShot && sfxShot != null) {
                        AudioManager.PlaySound(sfxShot, 1);
                    }
                    if (effShot != null && EffectManager.GetInstance() != null && GamePlayManager.GetInstance() != null) {
                        EffectManager.GetInstance().CreateEffect(effShot, transform.position, gameObject, 0, new UnityEngine.Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
                    }
                }

                if (orientate) {
                    if (findTargetController != null) {
                        if (findTargetController.HasLockedTarget) {
                            targetLocked = findTargetController.TargetLocked;
                        } else {
                            targetLocked = findTargetController.FindTarget();
                        }
                    }
                    // Without an active target the gun keeps the rotation it already had.
                    if (targetLocked != null) {
                        if (targetLocked.activeSelf == true) {
                            UnityEngine.Vector3 dir = targetLocked.transform.position - transform.position;
                            dir.Normalize();
                            // Atan2 gives the angle from +x, and subtracting 90 points the gun's
                            // local up at the target, so a target straight to the right gives -90.
                            float zAngle = UnityEngine.Mathf.Atan2(dir.y, dir.x) * UnityEngine.Mathf.Rad2Deg - 90f;
                            transform.rotation = UnityEngine.Quaternion.Euler(0f, 0f, zAngle);
                        }
                    }
                }

                UnityEngine.Vector2 sizeOfBullet = bulletPrefabController.GetSize();


                // This centres the fan on the gun's facing. With facing 0, 3 bullets and dDegree
                // 15 the start is 15, which gives bullets at 15, 0 and -15.
                float _tmpDegreeStart = float.Parse(transform.rotation.eulerAngles.z.ToString()) + (numBulletPerShot - 1) * dDegree / 2;
                for (int i = 0; i < numBulletPerShot; i++) {
                    UnityEngine.Transform _tmpObj = PathologicalGames.PoolManager.Pools["Bullets"].Spawn(bulletPrefab.transform);
                    if (parentOfBullet != null) {
                        _tmpObj.SetParent(parentOfBullet);
                    }
                    UnityEngine.Vector3 _pos = transform.position;
                    UnityEngine.Vector3 _disBulletAndGun = new UnityEngine.Vector3(0f, 0f, 0f);
                    // Every bullet starts from the same point, half a bullet height ahead of the
                    // gun along its facing.
                    _disBulletAndGun.y = sizeOfBullet.y / 2;
                    _pos += transform.rotation * _disBulletAndGun;
                    _tmpObj.position = _pos;
                    // Angles step down from the start, so with a positive dDegree the fan runs
                    // from the counter-clockwise side to the clockwise side.
                    UnityEngine.Quaternion rot = UnityEngine.Quaternion.Euler(0f, 0f, _tmpDegreeStart - i * dDegree);
                    _tmpObj.transform.rotation = rot;

                    UnityEngine.Vector3 _des = _pos;
                    UnityEngine.Vector3 velocity = new UnityEngine.Vector3(0f, rangeShot, 0f);
                    // Each destination lies rangeShot along that bullet's own rotated up direction
                    // rather than the gun's.
                    _des += rot * velocity; ;

                    BulletControler _tmpBulletController = _tmpObj.GetComponent<BulletControler>();
                    _tmpBulletController.Install(elementOfBullet, speedOfBullet * (1f + additionalSpeed), currentDamageBasicOfBullet, currentArmorPierceDamage, currentCriticalChance, slowRatio, canPenetrated,
                        new UnityEngine.Vector2(_des.x, _des.y), currentSizeOfBulletIncrease);
                    _tmpBulletController.SetUpMove(_leanTweenType);
                }
                if (numShotLoop >= 0) {
                    // Counting after the volley lets the final break skip the trailing wait.
                    countTimeShot++;
                    if (countTimeShot >= numShotLoop) {
                        SetUpStopShot();
                        break;
                    }
                }
            }
            // This also runs while canShot is false, so the gun rechecks once per interval until
            // state leaves shot.
            yield return new UnityEngine.WaitForSeconds(timeDelayToShot);
        }

    }
}
