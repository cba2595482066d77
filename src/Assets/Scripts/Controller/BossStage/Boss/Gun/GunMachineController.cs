using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Fires rows of parallel bullets. Each volley is shifted sideways by dxStack and turned by
/// dDgreeStack, cycling through maxStackBullet positions.
/// </summary>
public class GunMachineController :GunControler {

	/// <summary>
	/// Set only in Awake, so the position in the cycle carries over between SetUpShot calls.
	/// </summary>
	private int indexStack;
	//gun bullet stack
	public int maxStackBullet =3;
	public float dxStack  =0.2f;
	public float dDgreeStack = 1;
	public bool orientate;//chinh huong neu bulletwave quay

	void Awake(){
		this.styleShot = StyleShot.machine;
		this.indexStack = 0;
		base.Awake ();
	}

	public void SetUpShotAction(LeanTweenType _leanTweenTypeOfBullet = LeanTweenType.notUsed){
		if (!this.isInstalled) {
			return;
		}

		shotAction = Shot (_leanTweenTypeOfBullet);
		StartCoroutine (shotAction);
	}

	IEnumerator Shot(LeanTweenType _leanTweenTypeOfBullet){
		int _tmpTurnShot = 0;
		int _tmpNumAutoUsePowerShotLoop = 0;//tinh so vong tu dong dan kich hoat
		bool autoChangeSuperBullet = false;//xac dinh co doi dang tu dong tu dong hay ko
		while (this.state == State.shot) {
			if (this.canShot) {
				//check con nua ko
				if (numShotLoop >= 0 && countTimeShot >= numShotLoop) {
					SetUpStopShot ();
					break;
				}
				//set up power shot
				if (autoUsePowerShotControl.autoUsePowerShot && !this.autoUsePowerShotControl.StopAutoUsePowerShot) {
					if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.turn) {
						//khong su dung super shot
						if (!autoChangeSuperBullet) {
							_tmpTurnShot++;
							if (_tmpTurnShot > autoUsePowerShotControl.turnDelayToAutoUsePowerShot) {
								_tmpTurnShot = 0;
								SetUpPowerShot ();
								autoChangeSuperBullet = true;
								_tmpNumAutoUsePowerShotLoop++;
							}
						}
						//đang sử dụng power shot
						else {
							_tmpNumAutoUsePowerShotLoop++;
							if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop) {
								float _tmpTimeDelayToShot = this.timeDelayToShot;
								StopPowerShot ();
								autoChangeSuperBullet = false;
								_tmpNumAutoUsePowerShotLoop = 0;
								_tmpTurnShot = 1;
								// Waits the gap between the super and restored delays on top of
								// the normal wait. Example: 0.2 s and 0.5 s give an extra 0.3 s.
								yield return new WaitForSeconds (Mathf.Abs (this.timeDelayToShot - _tmpTimeDelayToShot));
							}
						}
					} else if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.rate) {
						//khong su dung super shot
						if (!autoChangeSuperBullet) {
							// rateUse is a percent chance per volley, because the upper bound 100
							// is excluded.
							if (Random.Range (0, 100) < autoUsePowerShotControl.rateUse) {
								SetUpPowerShot ();
								autoChangeSuperBullet = true;
								_tmpNumAutoUsePowerShotLoop++;
							}
						}
						//đang sử dụng power shot
						else {
							_tmpNumAutoUsePowerShotLoop++;
							if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop) {
								float _tmpTimeDelayToShot = this.timeDelayToShot;
								StopPowerShot ();
								autoChangeSuperBullet = false;
								_tmpNumAutoUsePowerShotLoop = 0;
								yield return new WaitForSeconds (Mathf.Abs (this.timeDelayToShot - _tmpTimeDelayToShot));
							}
						}
					}
				} else {
					_tmpTurnShot = 0;
					_tmpNumAutoUsePowerShotLoop = 0;
					autoChangeSuperBullet = false;
				}
				//kiem tra su dung sfx, eff shot
				if (this.numBulletPerShot > 0) {
					//play sfx shot
					if (this.hasSfxShot && this.sfxShot != null) {
						AudioManager.PlaySound (this.sfxShot, 1f);
					}
					//play eff shot
					if (this.effShot != null && EffectManager.GetInstance() != null && GamePlayManager.GetInstance() != null) {
						EffectManager.GetInstance ().CreateEffect (effShot, transform.position, this.gameObject, 0,  new Vector2(transform.position.x,GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}
				}
				// find locked target
				if (orientate) {
					if (this.findTargetController != null) {
						if (this.findTargetController.HasLockedTarget) {
							this.targetLocked = this.findTargetController.TargetLocked;
						} else {
							this.targetLocked = findTargetController.FindTarget ();
						}
					}
					if(this.targetLocked!= null && this.targetLocked.activeSelf){
						Vector3 dir = this.targetLocked.transform.position - transform.position;
						dir.Normalize ();
						float zAngle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90;
						transform.rotation = Quaternion.Euler (0, 0, zAngle);
					}
				}

				//xac dinh vi tri trung tam
				Vector2 sizeOfBullet = this.bulletPrefabController.GetSize ();
				// Centres both the row and the stack cycle. Example: maxStackBullet 3 and dxStack
				// 0.2 give shifts of -0.2, 0 and +0.2 for indexStack 0, 1 and 2.
				float _tmpXStart =  0 - (numBulletPerShot - 1) * sizeOfBullet.x / 2 - (this.maxStackBullet -1) * this.dxStack/2;
				//cac thong so cua tank
				float _startAngle = float.Parse(transform.rotation.eulerAngles.z.ToString()) + (this.maxStackBullet-1)*this.dDgreeStack/2;
				//bat dau
				for(int i = 0; i < numBulletPerShot; i++){
					Transform _tmpObj = PoolManager.Pools ["Bullets"].Spawn (this.bulletPrefab.transform);
					if (this.parentOfBullet != null) {
						_tmpObj.SetParent (this.parentOfBullet);
					}
					Vector3 _pos = transform.position;
					Quaternion _rot = transform.rotation;
					float _angle = _startAngle - indexStack*this.dDgreeStack;
					//su dung cho vi tri cua 1 bullerin cua gun
					Vector3 _disBulletAndGun = new Vector3 (0, 0, 0);//khoang cach giua tam cua bullet va tam cua tank
					_disBulletAndGun.x = _tmpXStart + i * sizeOfBullet.x + this.indexStack*this.dxStack;
					_disBulletAndGun.y = sizeOfBullet.y/2;
					_rot = Quaternion.Euler (float.Parse(_rot.eulerAngles.x.ToString()), float.Parse(_rot.eulerAngles.y.ToString()), _angle);
					// Offsets use the gun's rotation, while the flight direction uses the stacked
					// angle _rot.
					_pos += transform.rotation * _disBulletAndGun;
					_tmpObj.position = _pos;
					_tmpObj.rotation = _rot;
					//dich den
					Vector3 _des = _pos;
					Vector3 velocity = new Vector3 (0, rangeShot, 0);
					_des += _rot * velocity;

					_tmpObj.GetComponent<BulletControler>().Install(this.elementOfBullet, speedOfBullet * (1 + additionalSpeed), currentDamageBasicOfBullet,currentArmorPierceDamage, currentCriticalChance,slowRatio,this.canPenetrated,new Vector2(_des.x,_des.y), currentSizeOfBulletIncrease);
					_tmpObj.GetComponent<BulletControler> ().SetUpMove (_leanTweenTypeOfBullet);
				}

				// Wraps to 0 after maxStackBullet volleys.
				this.indexStack++;
				if (this.indexStack >= this.maxStackBullet) {
					this.indexStack = 0;
				}

				//set up stop shot
				if (numShotLoop >= 0) {
					countTimeShot++;//xac dinh lan ban tiep theo
					if (countTimeShot >= numShotLoop) {
						SetUpStopShot ();
						break;
					}
				}
			}
			yield return new WaitForSeconds (timeDelayToShot);
		}
	}
}
