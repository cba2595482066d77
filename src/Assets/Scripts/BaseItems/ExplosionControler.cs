using UnityEngine;
using System.Collections;
using PathologicalGames;

//Đây là code để quản lý vụ nổ
public class ExplosionControler : MonoBehaviour
{
		public enum State
		{
				none,
				explode,
		}

		private State state;
		//tốc độ vụ nổ
		private float speed;
		//giá trị thay đổi theo sự thay đổi của tốc độ wave
		//nếu wave đổi tốc độ->vụ nổ đổi tốc độ theo wave
		private float deltaSpeed;
		//tọa độ vụ nổ cần di chuyển đến
		private float destination;
		//thời gian di chuyển
		private float timeToMove;
		//id của hoạt động di chuyển để dừng
		//nếu wave thay đổi tốc độ di chuyển
		private int idMove;
		//âm thanh phát lên khi vụ nổ bắt đầu di chuyển
		private AudioClip soundSfx;
		private bool isInstalled;

		private void Reset ()
		{
				state = State.none;
				isInstalled = false;
				soundSfx = null;
				//stop action
				if (LeanTween.isTweening (gameObject)) {
						LeanTween.cancel (gameObject);
				}
				StopAllCoroutines ();
		}

		//cài đặt vụ nổ
		public void Install (float _sp, AudioClip _soundSfx = null)
		{
				if (isInstalled == false) {
						isInstalled = true;
						if (_soundSfx == null) {
								soundSfx = DataAudioList.Instance.listAudioInGamePlay.explosion;
						} else {
								soundSfx = _soundSfx;
						}
						speed = _sp;
						deltaSpeed = GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - speed;
						destination = GamePlayManager.GetInstance ().waveManagerInfo.posYEndOfWave;
				}
		}

		//bắt đầu di chuyển bằng cách gọi hàm này
		public void SetUpMove ()
		{
				//phải gọi hàm Install(...) trước khi gọi hàm này
				if (isInstalled == false) {
						// Without Install, the explosion goes straight back to the pool instead of
						// moving.
						SelfDestruction ();
						return;
				}
				
				if (state != State.explode) {
						state = State.explode;
						//stop action
						if (LeanTween.isTweening (idMove)) {
								LeanTween.cancel (gameObject, idMove);
						}
						//play sound
						if (soundSfx != null) {
								AudioManager.PlaySound (soundSfx, 1);
						}
						destination = GamePlayManager.GetInstance ().waveManagerInfo.posYEndOfWave;
						// Time is distance over speed. Example: y 12, end 2, speed 5 gives 2
						// seconds.
						timeToMove = Mathf.Abs (transform.position.y - destination) / speed;
						//di chuyển đến đích
						idMove = LeanTween.moveY (gameObject, destination, timeToMove).setOnComplete (SelfDestruction).id; ;
						//track bullet action activate
						StartCoroutine (DoActionExplode ());
				}
		
		}

		IEnumerator DoActionExplode ()
		{
				// Runs every fixed step while exploding. It ends when Reset sets the state back to
				// none.
				while (state == State.explode) {
						yield return new WaitForFixedUpdate ();
						//nếu tốc độ viên đạn đc thay đổi so với tốc độ cũ->cập nhật lại hàm
						if (GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - deltaSpeed != speed) {
								//stop action
								if (LeanTween.isTweening (idMove)) {
										LeanTween.cancel (gameObject, idMove);
								}
						
								speed = GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - deltaSpeed;
								
								timeToMove = Mathf.Abs (transform.position.y - destination) / speed;
								//di chuyển đến đích
								idMove = LeanTween.moveY (gameObject, destination, timeToMove).setOnComplete (SelfDestruction).id; ;
						}
				}
		}

		public void SelfDestruction ()
		{
				PoolManager.Pools ["Explosions"].Despawn (gameObject.transform);
		}

		private void OnSpawned ()
		{
		}

		private void OnDespawned ()
		{
				// Returning to the pool clears the install, so a reused explosion must call
				// Install again.
				Reset ();
		}
}
