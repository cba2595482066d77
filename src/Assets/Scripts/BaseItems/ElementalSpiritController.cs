/*
 * Runs a spirit through a fixed cycle. Install must come first, once: it stores the start position
 * and gives each gun its bullet damage. SetUpIntro claims a slot in the shared pattern list and
 * tweens to the destination in 0.5 seconds. It then chains into SetUpFire, which starts the guns
 * and, after timeShot seconds, calls SetUpDisappear. That stops the guns, frees the slot, spawns
 * the disappear effect and snaps the spirit back to its start, with state none so the cycle can
 * repeat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ElementalSpiritController : MonoBehaviour
{
		public enum State
		{
				none,
				intro,
				fire,
				disappear
		}

		private State state;
		public GameObject effDissappear;
		private bool isInstalled;
		/// <summary>
		/// The caller's list of slot flags: this spirit sets its own slot false while active and
		/// true again on disappear.
		/// </summary>
		private List<bool> parternCanPut;
		public List<GunControler> guncontroler;
		private int currentIndexPartern;
		private float timeShot;
		private float damageOfBullet;
		private Vector2 posStart;
		private List<Vector2> destination;

		public State CurrentState {
				get {
						return state;
				}
		}

		void Awake ()
		{
				Reset ();
		}

		private void Reset ()
		{
				isInstalled = false;
				state = State.none;
		}

		public void Install (Vector2 _posStart, float _damageOfBullet, float _timeShot)
		{
				// Only Awake clears isInstalled, so later Install calls on the same object are
				// ignored.
				if (isInstalled == false) {
						isInstalled = true;
						posStart = _posStart;
						damageOfBullet = _damageOfBullet;

						timeShot = _timeShot;

						for (int i = 0; i < guncontroler.Count; i++) {
								guncontroler [i].Install (1);
								guncontroler [i].SetAgainDamageBasicOfBullet (damageOfBullet);
						}
				}
		}

		public void SetUpIntro (List<bool> _parternCanPut, int _index, Vector2 _destination)
		{
				if (isInstalled == false) {
						return;
				}
				// Calling intro again while already in intro is ignored, so the running move isn't
				// restarted.
				if (state != State.intro) {
						state = State.intro;
						parternCanPut = _parternCanPut;
						currentIndexPartern = _index;
						if (parternCanPut != null) {
								// _index must be a valid position in the list or this throws.
								parternCanPut [currentIndexPartern] = false;
						}
						//stop action
						if (LeanTween.isTweening (gameObject)) {
								LeanTween.cancel (gameObject);
						}
						// Firing begins only when this move completes.
						LeanTween.move (gameObject, _destination, 0.5f).setOnComplete (() => {
								SetUpFire ();
						});
				}
		}

		public void SetUpFire ()
		{
				if (isInstalled == false) {
						return;
				}
				if (state != State.fire) {
						state = State.fire;
						//stop action
						if (LeanTween.isTweening (gameObject)) {
								LeanTween.cancel (gameObject);
						}
						for (int i = 0; i < guncontroler.Count; i++) {
								guncontroler [i].SetUpShot (LeanTweenType.notUsed);
						}
						// Firing lasts timeShot seconds before DoActionFire calls SetUpDisappear.
						StartCoroutine (DoActionFire (timeShot));
				}
		}

		IEnumerator DoActionFire (float _timeShot)
		{
				if (gameObject.activeSelf == false || gameObject == null) {
						yield return 0;
				}
				if (isInstalled == false) {
						yield return 0;
				}
				yield return new WaitForSeconds (_timeShot);
				//thi triển tên hồn thoát
				SetUpDisappear ();
		}

		public void SetUpDisappear ()
		{
				if (isInstalled == false) {
						return;
				}
				if (state != State.disappear) {
						state = State.disappear;
				
				
						if (parternCanPut != null) {
								parternCanPut [currentIndexPartern] = true;
						}
						// Stops a pending DoActionFire. Otherwise, once state is back to none, its
						// delayed SetUpDisappear call would run the whole disappear sequence a
						// second time.
						StopAllCoroutines ();
						//stop action
						if (LeanTween.isTweening (gameObject)) {
								LeanTween.cancel (gameObject);
						}

						for (int i = 0; i < guncontroler.Count; i++) {
								guncontroler [i].SetUpStopShot ();
						}
						StartCoroutine (DoActionDisappear ());
				}
		}

		IEnumerator DoActionDisappear ()
		{
				if (gameObject == null || gameObject.activeSelf == false) {
						yield return 0;
				}
				if (isInstalled == false) {
						yield return 0;
				}
				// Speed 0 means EffectControler starts no tween, so the effect stays where the
				// spirit vanished.
				if (effDissappear != null && EffectManager.GetInstance () != null) {
						//create
						EffectManager.GetInstance ().CreateEffect (effDissappear, transform.position, null, 0, new Vector2 (transform.position.x, GamePlayManager.GetInstance ().waveManagerInfo.posYEndOfWave));
				}
				// Returns to the Install position, keeping the current z, and drops the slot list
				// so the next intro needs a fresh one.
				transform.position = new Vector3 (posStart.x, posStart.y, transform.position.z);//z giữ nguyên
				parternCanPut = null;
				state = State.none;
				yield return 0;
		}
}
