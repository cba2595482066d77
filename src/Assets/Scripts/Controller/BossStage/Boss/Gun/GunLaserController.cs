/*
 * Fires laser bullets at a target on a timed loop while the gun is in the shot state. SetUpShot
 * reaches SetUpShotAction, which starts the Shot coroutine. Each pass finds a target, spawns a
 * bullet from the "Bullets" pool, and passes it to its LaserBulletController to fire at the
 * target. The wait between passes comes from the level's speedOfLazerStrike, not from
 * timeDelayToShot.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GunLaserController : GunControler {

	void Awake(){
		this.styleShot = StyleShot.laser;
		base.Awake ();
	}

	public void SetUpShotAction(){
		if (!this.isInstalled) {
			return;
		}

		shotAction = Shot ();
		StartCoroutine (shotAction);
	}

	IEnumerator Shot(){
		while (this.state == State.shot) {
			if (this.canShot) {
				// This check runs before firing so that a limit of 0 stops the gun at once.
				if (numShotLoop >= 0 && countTimeShot >= numShotLoop) {
					SetUpStopShot ();
					break;
				}

				//find locked target
				if (this.findTargetController != null) {
					if (this.findTargetController.HasLockedTarget) {
						this.targetLocked = this.findTargetController.TargetLocked;
					} else {
						this.targetLocked = findTargetController.FindTarget ();
					}
				}

				// With no active target the loop waits one fixed update and tries again, without
				// counting a shot.
				if (this.targetLocked == null || !this.targetLocked.activeSelf) {
					yield return new WaitForFixedUpdate ();
					continue;
				}

				//shot effect
				if(this.effShot != null){
					if(GamePlayManager.GetInstance() != null){
						AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.gunLaserShot, 1f);
					}
					if (EffectManager.GetInstance () != null && GamePlayManager.GetInstance() != null) {
						EffectManager.GetInstance ().CreateEffect (effShot, transform.position, this.gameObject, 0,  new Vector2(transform.position.x,GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
					}
				}


				Transform _tmpObj = PoolManager.Pools ["Bullets"].Spawn (this.bulletPrefab.transform, transform.position, Quaternion.identity);
				if (this.parentOfBullet != null) {
					_tmpObj.SetParent (this.parentOfBullet);
				}
				// Speed is scaled by the bonus: speed 5 with additionalSpeed 0.2 gives 6.
				_tmpObj.GetComponent<BulletControler> ().Install (this.elementOfBullet, speedOfBullet * (1 + additionalSpeed), currentDamageBasicOfBullet, currentArmorPierceDamage, currentCriticalChance, slowRatio, canPenetrated, new Vector2 (0, 0),0);
				_tmpObj.GetComponent<LaserBulletController> ().SetUpFire (transform.position, targetLocked,0.3f);

				if (numShotLoop >= 0) {
					countTimeShot++;
					if (countTimeShot >= numShotLoop) {
						SetUpStopShot ();
						break;
					}
				}
			}
			// This wait also runs while paused, so canShot is checked again once per interval.
			yield return new WaitForSeconds (this.bulletType [levelOfBullet - 1].speedOfLazerStrike);
		}
	}
}
