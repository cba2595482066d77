/// <summary>
/// Fires bullets one after another around a turning angle, so that successive bullets trace a
/// spiral. SetUpShotAction works out the step per bullet, which is angleZ split over
/// numBulletPerShot and made negative for clockwise, then starts the Shot coroutine. Each volley
/// turns the gun to the running angle. Then, for each bullet, it advances the angle by the step,
/// spawns a pooled bullet aimed along the gun's local x and waits dTimeRotate before the next one.
/// The running angle carries over between volleys, while the power-shot counters and the
/// numShotLoop limit behave as in the pursue gun.
/// </summary>
public class GunSpiralControler : GunControler {
    /// <summary>
    /// Sets the sign of the per-bullet step. Clockwise negates it, because a positive Z Euler angle
    /// turns counter-clockwise.
    /// </summary>
    public GunSpiralControler.StyteRotate styteRotate;
    /// <summary>
    /// The angle the first volley starts from; Shot reduces it modulo 360.
    /// </summary>
    public float degreeStart;
    /// <summary>
    /// The total number of degrees one volley sweeps, split evenly over its bullets.
    /// </summary>
    public float angleZ;
    /// <summary>
    /// Seconds between bullets within one volley.
    /// </summary>
    public float dTimeRotate;
    /// <summary>
    /// The per-bullet step, fixed at the time SetUpShotAction runs.
    /// </summary>
    private float dDegree;

    private void Awake() {
        styleShot = GunControler.StyleShot.spiral;
        base.Awake();
    }

    public void SetUpShotAction(LeanTweenType _leanTweenTypeOfBullet = LeanTweenType.notUsed) {
        if (!isInstalled) {
            return;
        }
        // With angleZ 90 and 6 bullets the step is 15 degrees, or -15 when the rotation is
        // clockwise.
        dDegree = angleZ / numBulletPerShot;
        if (styteRotate == GunSpiralControler.StyteRotate.clockwise) {
            dDegree = 0f - dDegree;
        }
        shotAction = Shot(_leanTweenTypeOfBullet);
        StartCoroutine(shotAction);
    }

    private System.Collections.IEnumerator Shot(LeanTweenType _leanTweenTypeOfBullet) {
        int _tmpTurnShot = 0;
        int _tmpNumAutoUsePowerShotLoop = 0;
        bool autoChangeSuperBullet = false;
        // C# % keeps the sign, so 400 becomes 40 and -30 stays -30. The angle is kept here rather
        // than reset per volley, so each volley picks up where the last one stopped.
        float _tmpAngle = degreeStart % 360f;

        while (state == GunControler.State.shot) {
            if (canShot) {
                if (numShotLoop >= 0 && countTimeShot >= numShotLoop) {
                    SetUpStopShot();
                    break;
                }

                if (autoUsePowerShotControl.autoUsePowerShot && !autoUsePowerShotControl.StopAutoUsePowerShot) {
                    if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.turn) {
                        if (!autoChangeSuperBullet) {
                            _tmpTurnShot++;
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
                                _tmpTurnShot = 1;
                                yield return new UnityEngine.WaitForSeconds(UnityEngine.Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
                            }
                        }
                    } else if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.rate) {
                        if (!autoChangeSuperBullet) {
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

                // The gun is set to the running angle before the bullets fire. Each bullet adds
                // the step first, so the first one leaves at degreeStart plus one step.
                transform.rotation = UnityEngine.Quaternion.Euler(0f, 0f, _tmpAngle);

                UnityEngine.Vector2 sizeOfBullet = bulletPrefabController.GetSize();

                // The first bullet fires at once. Each later one waits frame by frame until
                // dTimeRotate more seconds have passed, so 6 bullets at 0.05 spread over 0.25
                // seconds.
                float nextShotTime = UnityEngine.Time.time;
                UnityEngine.Debug.Log(UnityEngine.Time.time);
                for (int i = 0; i < numBulletPerShot; i++) {
                    while (nextShotTime > UnityEngine.Time.time) {
                        yield return null;
                    }
                    UnityEngine.Transform _tmpObj = PathologicalGames.PoolManager.Pools["Bullets"].Spawn(bulletPrefab.transform);
                    if (parentOfBullet != null) {
                        _tmpObj.SetParent(parentOfBullet);
                    }
                    _tmpAngle += dDegree;
                    // The gun turns with each bullet, so after the volley its rotation matches the
                    // last bullet's angle.
                    transform.rotation = UnityEngine.Quaternion.Euler(0f, 0f, _tmpAngle);
                    UnityEngine.Vector3 _pos = transform.position;
                    UnityEngine.Vector3 _disBulletAndGun = new UnityEngine.Vector3(0f, 0f, 0f);
                    // Unlike the spread and pursue guns, both the offset and the flight run along
                    // local x, so an angle of 0 shoots toward +x.
                    _disBulletAndGun.x = sizeOfBullet.x / 2;
                    _pos += transform.rotation * _disBulletAndGun;
                    _tmpObj.position = _pos;
                    _tmpObj.rotation = transform.rotation;

                    UnityEngine.Vector3 _des = _pos;
                    UnityEngine.Vector3 velocity = new UnityEngine.Vector3(rangeShot, 0f, 0f);
                    _des += transform.rotation * velocity;

                    BulletControler _tmpBulletController = _tmpObj.GetComponent<BulletControler>();
                    _tmpBulletController.Install(elementOfBullet, speedOfBullet * (1f + additionalSpeed), currentDamageBasicOfBullet, currentArmorPierceDamage, currentCriticalChance, slowRatio, canPenetrated,
                        new UnityEngine.Vector2(_des.x, _des.y), currentSizeOfBulletIncrease);
                    _tmpBulletController.SetUpMove(_leanTweenTypeOfBullet);
                    // Adding to the planned time rather than to the current time keeps the spacing
                    // even when a frame overshoots.
                    nextShotTime += dTimeRotate;
                }
                if (numShotLoop >= 0) {
                    countTimeShot++;
                    if (countTimeShot >= numShotLoop) {
                        SetUpStopShot();
                        break;
                    }
                }
            }
            // This wait comes on top of the spacing inside the volley.
            yield return new UnityEngine.WaitForSeconds(timeDelayToShot);
        }
    }

    public enum StyteRotate {
        clockwise,
        counter_Clockwise
    }
}
