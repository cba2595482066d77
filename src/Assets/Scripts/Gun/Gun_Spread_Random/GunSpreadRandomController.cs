using UnityEngine;
using System.Collections;

/// <summary>
/// Gun that fires a random number of bullets per volley, each with its own random speed and angle
/// from the RandomValue ranges.
/// </summary>
public class GunSpreadRandomController : GunControler
{	
	//Mọi Thứ Liên Quan Đến Shoot Spread Random
	public RandomValue randomSpeed;
	public RandomValue randomDegree;
	public RandomValue randomBullet;
	//===================================================================

	void Awake ()
	{
		// Assigned before base.Awake, so the style is already set when the base setup runs.
		styleShot = GunControler.StyleShot.spreadRandom;

		base.Awake ();
	}

	//----------------------------------------------------------------------------------------------------------
	//Gán Shot
	public void SetUpShotAction (LeanTweenType _leanTweenType = LeanTweenType.linear)
	{
		// Does nothing until the gun has been installed.
		if (!isInstalled) {
			return;
		}
		//----------------
		//Run Coroutine
		shotAction = Shot (_leanTweenType);
		StartCoroutine (shotAction);
		//----------------
	}
	//----------------------------------------------------------------------------------------------------------
	IEnumerator Shot (LeanTweenType _leanTweenType)
	{
		// _tmpTurnShot counts normal volleys before a power-shot switch, and
		// _tmpNumAutoUsePowerShotLoop counts volleys spent in power mode.
		int _tmpTurnShot = 0;
		int _tmpNumAutoUsePowerShotLoop = 0;
		bool autoChangeSuperBullet = false; //Có chuyển sang Super Bullet Chưa

		while (state == GunControler.State.shot) {
			if (canShot) {
				//kiem tra xem da ban he so so luong hay chua
				if (numShotLoop >= 0 && countTimeShot >= numShotLoop) {
					SetUpStopShot ();
					break;
				}

				//------------------------------------------------------
				//Kiểm Tra Xem Có Chuyển Qua Sử dụng Super Bullet Không?
				if (autoUsePowerShotControl.autoUsePowerShot && !autoUsePowerShotControl.StopAutoUsePowerShot) {
					if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.turn) {
						if (!autoChangeSuperBullet) {
							_tmpTurnShot++;
							// Example: with turnDelayToAutoUsePowerShot 3, power shot starts on
							// the fourth volley.
							if (_tmpTurnShot > autoUsePowerShotControl.turnDelayToAutoUsePowerShot) {
								_tmpTurnShot = 0;

								SetUpPowerShot ();

								autoChangeSuperBullet = true;//Có chuyển sang Super Bullet					
								_tmpNumAutoUsePowerShotLoop++;
							}
						} else {
							_tmpNumAutoUsePowerShotLoop++;
							// The switching volley counts as the first, so power mode lasts
							// numAutoUsePowerShotLoop + 1 volleys.
							if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop) {
								// The delay is read before and after StopPowerShot. The extra wait
								// below is the size of that change, added to the normal wait at
								// the loop end.
								float _tmpTimeDelayToShot = timeDelayToShot;

								StopPowerShot();

								autoChangeSuperBullet = false;			
								_tmpNumAutoUsePowerShotLoop = 0;									
								// Restarting at 1 instead of 0 makes the next switch one volley
								// sooner. With delay 3, the first switch comes on volley 4 and
								// later ones on volley 3.
								_tmpTurnShot = 1;	//--> Trừ bao nhiêu cũng dc, chỉ cần điền vào 1 số nào đó                //bảo sau khi restore vẫn chưa chuyển ngay

								yield return new WaitForSeconds (Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
							}
						}
					} else if (autoUsePowerShotControl.style == AutoUsePowerShotInfo.StyleAutoUsePowerShot.rate) {
						if (!autoChangeSuperBullet) {
							// rateUse is a percent. The int draw is 0..99, so rateUse 25 switches
							// on about a quarter of volleys.
							if (Random.Range (0, 100) < autoUsePowerShotControl.rateUse) {
								SetUpPowerShot ();			

								autoChangeSuperBullet = true;//Có chuyển sang Super Bullet					
								_tmpNumAutoUsePowerShotLoop++;
							}
						} else {
							_tmpNumAutoUsePowerShotLoop++;
							if (_tmpNumAutoUsePowerShotLoop > autoUsePowerShotControl.numAutoUsePowerShotLoop) {
								float _tmpTimeDelayToShot = timeDelayToShot;

								StopPowerShot();

								autoChangeSuperBullet = false;																	
								_tmpNumAutoUsePowerShotLoop = 0;

								yield return new WaitForSeconds (Mathf.Abs(timeDelayToShot - _tmpTimeDelayToShot));
							}
						}
					}
				} else {
					// Turning auto power shot off resets all counters, so it starts from scratch
					// when turned back on.
					_tmpTurnShot = 0;
					_tmpNumAutoUsePowerShotLoop = 0;
					autoChangeSuperBullet = false;
				}
				//===========================================================================
				numBulletPerShot = (int)Random.Range (randomBullet.min, randomBullet.max + 1);
				// Sound and muzzle effect play once per volley, and only when at least one bullet
				// is fired.
				if (numBulletPerShot > 0) {
					//-------------------------------
					//Âm Thanh
					if (hasSfxShot) {
						if (sfxShot != null) {
							AudioManager.PlaySound (sfxShot, 1f);
						}
					}
					//Hiệu Ứng Bắn Đạn
					if (effShot != null) {
						if (EffectManager.GetInstance () != null && GamePlayManager.GetInstance () != null) {
							EffectManager.GetInstance ().CreateEffect (
								effShot,
								transform.position,
								gameObject,
								0f,
								new Vector2 (transform.position.x, GamePlayManager.GetInstance ().waveManagerInfo.posYEndOfWave));
						}
					}
					//---------------------------------
				}
				//===================================================================
				for (int i = 0; i < numBulletPerShot; i++) {
					//-------------------
					speedOfBullet = Random.Range (randomSpeed.min * (1 + additionalSpeed), randomSpeed.max * (1 + additionalSpeed));
					
					//===================================
					//Tạo Đạn
					Transform _tmpObj = PathologicalGames.PoolManager.Pools ["Bullets"].Spawn (bulletPrefab.transform);
					if (parentOfBullet != null) {
						_tmpObj.SetParent (parentOfBullet);
					}
					//Đặt Đạn
					Vector3 _pos = transform.position;
					_tmpObj.position = _pos;
					//Xoay Đạn
					float _angleZ = Random.Range (randomDegree.min, randomDegree.max); 
					Quaternion rot = Quaternion.Euler (0, 0, _angleZ);
					//----------------------------------------------------------------
					Vector3 _des = _pos;
					Vector3 velocity = new Vector3 (0, rangeShot, 0);
					_des += rot * velocity;
					//===========================================================================
					//Khởi Tạo Cho Đạn
					BulletControler _tmpBulletController = _tmpObj.GetComponent <BulletControler> ();
					_tmpBulletController.Install (
						elementOfBullet,
						speedOfBullet,
						currentDamageBasicOfBullet,
						currentArmorPierceDamage,
						currentCriticalChance,
						slowRatio,
						canPenetrated,
						new Vector2 (_des.x, _des.y),
						currentSizeOfBulletIncrease
					);
					//Cho Đạn Bay Đi
					_tmpBulletController.SetUpMove (_leanTweenType);
				}
				//===================================================================
				//------------------
				//Kiểm tra xem đã bắn hết số lượng yêu cầu hay chưa, nếu bắn hết thì dừng lại và thoát khỏi coroutine
				if (numShotLoop >= 0) {
					countTimeShot ++;
					if (countTimeShot >= numShotLoop) {
						SetUpStopShot ();
						break;
					}
				}
			}

			// Also reached while canShot is false, so the loop keeps polling at the shot rate
			// until shooting is allowed or state leaves shot.
			yield return new WaitForSeconds (timeDelayToShot);
		}	
	}
}
