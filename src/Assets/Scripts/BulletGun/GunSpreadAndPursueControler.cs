/*
 * Fires one bullet per anchor point; each bullet is first sent out to a point around the gun and
 * then sent on toward a target. AnchorPointToStartPursue gives each anchor as a distance and an
 * angle from the gun. SetUpShotAction starts the Shot coroutine. Per volley, the coroutine runs
 * the power-shot counters, plays the sound and effect and refreshes the locked target once. It
 * then spawns bullets anchor by anchor with dTime between them, passing each one its anchor point,
 * timeDelayToPursue, orientate and the target. Volleys repeat every timeDelayToShot until
 * numShotLoop is reached or state leaves shot.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The polar position of one anchor relative to the gun; Serializable lets Unity store the list in
/// the inspector.
/// </summary>
[System.Serializable]
public class AnchorPointToStartPursue {
    public float r;
    /// <summary>
    /// The angle in degrees measured from +x, so 90 points straight up from the gun.
    /// </summary>
    public float angleZ;
}

public class GunSpreadAndPursueControler : GunControler
{
    /// <summary>
    /// One bullet is fired per entry, in list order. An empty list fires nothing and also skips the
    /// sound and effect.
    /// </summary>
    public List<AnchorPointToStartPursue> anchorPoints;
    public bool orientate;
    public float timeDelayToPursue;
    /// <summary>
    /// Seconds between bullets of one volley. The wait also follows the last bullet, so 4 anchors
    /// with dTime 0.1 take 0.4 seconds before the timeDelayToShot wait.
    /// </summary>
    public float dTime;

    private void Awake()
    {
        styleShot = GunSpreadAndPursueControler.StyleShot.spreadAndPursue;
        base.Awake();
    }


    public void SetUpShotAction(LeanTweenType _leanTweenTypeOfBullet = LeanTweenType.notUsed) {
        if (!isInstalled) {
            return;
        }
        shotAction = Shot(_leanTweenTypeOfBullet);
        base.StartCoroutine(shotAction);
    }

    private System.Collections.IEnumerator Shot(LeanTweenType _leanTweenTypeOfBullet)
    {
        // Counters for the automatic power shot, local to this run, follow the same turn and rate
        // scheme as the other guns.
        int _tmpTurnShot = 0;
        int _tmpNumAutoUsePowerShotLoop = 0;
        bool autoChangeSuperBullet = false;
        while (this.state == GunControler.State.shot)
        {
            if (this.canShot)
            {
                // The limit is checked before firing too, so a numShotLoop of 0 ends the run
                // without a volley.
                if (this.numShotLoop >= 0 && this.countTimeShot >= this.numShotLoop)
                {
                    this.SetUpStopShot();
                    break;
                }
                
                if (autoUsePowerShotControl.autoUsePowerShot && !autoUsePowerShotControl.StopAutoUsePowerShot)
                {
                    if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.turn)
                    {
                        if (!autoChangeSuperBullet)
                        {
                            _tmpTurnShot++;
                            if (_tmpTurnShot > autoUsePowerShotControl.turnDelayToAutoUsePowerShot)
                            {
                                _tmpTurnShot = 0;
                                SetUpPowerShot();
                                autoChangeSuperBullet = true;
                                _tmpNumAutoUsePowerShotLoop++;
                            }
                        } else
                        {
                            _tmpNumAutoUsePowerShotLoop++;
                            if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop)
                            {
                                float _tmpTimeDelayToShot = timeDelayToShot;
                                StopPowerShot();
                                autoChangeSuperBullet = false;
                                _tmpNumAutoUsePowerShotLoop = 0;
                                // Starting at 1 counts this volley as a normal turn, so the gap
                                // before the next power shot matches the first one.
                                _tmpTurnShot = 1;
                                // The wait equals the change StopPowerShot made to
                                // timeDelayToShot, or zero seconds if it made none.
                                yield return new WaitForSeconds(Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
                            }
                        }
                    }
                    else if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.rate)
                    {
                        if (!autoChangeSuperBullet)
                        {
                            // The value runs from 0 to 99, so rateUse is the percent chance per
                            // volley.
                            if (UnityEngine.Random.Range(0, 100) < autoUsePowerShotControl.rateUse)
                            {
                                SetUpPowerShot();
                                autoChangeSuperBullet = true;
                                _tmpNumAutoUsePowerShotLoop++;
                            }
                        }
                        else
                        {
                            _tmpNumAutoUsePowerShotLoop++;
                            if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop)
                            {
                                float _tmpTimeDelayToShot = timeDelayToShot;
                                StopPowerShot();
                                autoChangeSuperBullet = false;
                                _tmpNumAutoUsePowerShotLoop = 0;
                                yield return new WaitForSeconds(Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
                            }
                        }
                    }
                }
                else
                {
                    // Disabling the automatic power shot clears every counter.
                    _tmpTurnShot = 0;
                    _tmpNumAutoUsePowerShotLoop = 0;
                    autoChangeSuperBullet = false;
                }

                if (this.anchorPoints.Count > 0)
                {
                    if (this.hasSfxShot && this.sfxShot != null)
                    {
                        AudioManager.PlaySound(this.sfxShot, 1f);
                    }
                    if (this.effShot != null && EffectManager.GetInstance() != null && GamePlayManager.GetInstance() != null)
                    {
                        EffectManager.GetInstance().CreateEffect(this.effShot, base.transform.position, base.gameObject, 0f, new Vector2(base.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
                    }
                }
                // The target is looked up once, before the loop, so every bullet of the volley
                // gets the same target, possibly null.
                if (this.findTargetController != null)
                {
                    if (this.findTargetController.HasLockedTarget)
                    {
                        this.targetLocked = this.findTargetController.TargetLocked;
                    }
                    else
                    {
                        this.targetLocked = this.findTargetController.FindTarget();
                    }
                }
                for (int i = 0; i < this.anchorPoints.Count; i++)
                {
                    Transform _tmpObj = PathologicalGames.PoolManager.Pools["Bullets"].Spawn(this.bulletPrefab.transform);
                    if (this.parentOfBullet != null)
                    {
                        _tmpObj.SetParent(this.parentOfBullet);
                    }
                    Vector3 _pos = base.transform.position;
                    // Subtracting 90 turns the bullet's local up toward angleZ: angleZ 90 gives a
                    // rotation of 0, and angleZ 0 gives -90, which points to +x.
                    Quaternion _rot = Quaternion.Euler(0f, 0f, this.anchorPoints[i].angleZ - 90f);
                    _tmpObj.position = _pos;
                    _tmpObj.transform.rotation = _rot;
                    Vector3 _firstPoint = _pos;
                    Vector3 _velocity = new Vector3(0f, this.anchorPoints[i].r, 0f);
                    // The first point is the gun position plus r along that direction, so r 2 at
                    // angle 0 lands 2 units to the right of the gun.
                    _firstPoint += _rot * _velocity;

                    _velocity = new Vector3(0f, this.rangeShot, 0f);
                    Vector3 _desDefault = _firstPoint;
                    Quaternion _rotDefault = Quaternion.Euler(0f, 0f, 180f);
                    // The fallback destination is rangeShot straight down from the first point,
                    // whatever the gun's rotation.
                    _desDefault += _rotDefault * _velocity;
                    BulletControler _tmpBulletController = _tmpObj.GetComponent<BulletControler>();
                    _tmpBulletController.Install(elementOfBullet, speedOfBullet * (1f + additionalSpeed), this.currentDamageBasicOfBullet, this.currentArmorPierceDamage, this.currentCriticalChance, slowRatio, canPenetrated, new Vector2(_desDefault.x, _desDefault.y), this.currentSizeOfBulletIncrease);
                    // The move to the first point uses easeOutCirc, and the caller's tween type is
                    // passed as the last argument.
                    _tmpBulletController.SetUpMoveToFirstPointAndShot(_firstPoint, this.timeDelayToPursue, this.rangeShot, this.orientate, this.targetLocked, LeanTweenType.easeOutCirc, _leanTweenTypeOfBullet);
                    
                    yield return new WaitForSeconds(this.dTime);
                }
                if (this.numShotLoop >= 0)
                {
                    this.countTimeShot++;
                    // Counting after the volley lets the break skip the trailing timeDelayToShot
                    // wait.
                    if (this.countTimeShot >= this.numShotLoop)
                    {
                        this.SetUpStopShot();
                        break;
                    }
                }
            }
            // This also runs while canShot is false, so a blocked gun rechecks once per interval.
            yield return new WaitForSeconds(this.timeDelayToShot);
              
        }
        yield break;
    }
}
