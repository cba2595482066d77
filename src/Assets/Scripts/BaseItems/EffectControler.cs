using UnityEngine;
using System.Collections;
using PathologicalGames;

//Đây là code cho hiệu ứng
public class EffectControler : MonoBehaviour
{
		/// <summary>
		/// none is the only state from which SetUpFollowObj or SetUpMove act, so a reused effect
		/// must go through Reset (on despawn) before it can be set up again.
		/// </summary>
		public enum State
		{
				none,
				move,
				follow
		}

		private State state;
		public bool isParticleSystem;
		public bool autoDestroy;
		public float selfDestructionTime = 0.5f;
		//nơi hiệu ứng đang bám theo
		private GameObject objjectFollow;
		private float speed;
		//giá trị thay đổi theo sự thay đổi của tốc độ đạn
		private float deltaSpeed;
		//thời gian di chuyển
		private float timeToMove;
		private Vector2 destination;
		//khoảng cách giữa hiệu ứng và nơi nó bám theo
		//nếu nơi đó bị vô hiệu hóa thì nó sẽ
		// di chuyển đến điểm đích
		private Vector3 distance;
		//thuộc tính isParticleSystem giành cho hiệu ứng dạng disTorion,
		//client hiểu thị đúng đằng sau các object và hiển thị bao phủ lên toàn bộ object

		void Start ()
		{
				if (isParticleSystem) {
						GetComponent<Renderer> ().sortingLayerName = "Effect";
				}
		}

		void Awake ()
		{
				Reset ();
		}

		private void Reset ()
		{
				state = State.none;
				objjectFollow = null;
				// A pending autoDestroy timer from the previous spawn would otherwise despawn the
				// reused object early.
				CancelInvoke ("SelfDestruction");
				//stop action
				if (LeanTween.isTweening (gameObject)) {
						LeanTween.cancel (gameObject);
				}
				StopAllCoroutines ();
		}

		public void SetUpFollowObj (GameObject _objFollow, float _sp, Vector2 _des)
		{
				if (state == State.none) {
						state = State.follow;
						objjectFollow = _objFollow;
						speed = _sp;
						// When speed is 0 or less, state still leaves none but nothing moves, and
						// further set-up calls are ignored until Reset.
						if (speed > 0) {
								// This keeps a fixed offset from the wave speed, e.g. wave 3, _sp
								// 2.25 gives 0.75; if the wave speeds up to 4, speed becomes 3.25.
								deltaSpeed = GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - speed;
								destination = _des;
								// Offset from the effect to the target; the loop places the effect
								// at target minus this offset.
								distance = new Vector3 (objjectFollow.transform.position.x - transform.position.x, objjectFollow.transform.position.y - transform.position.y, objjectFollow.transform.position.z - transform.position.z);
								StartCoroutine (DoActionFollowObj ());
						}
				}
		}

		IEnumerator DoActionFollowObj ()
		{
				while (state == State.follow) {
						yield return new WaitForFixedUpdate ();
						//hàm bám theo player phải liên tục theo sát
						if (objjectFollow != null && objjectFollow.activeSelf == true) {
								Vector3 pos = transform.position;
								pos.x = objjectFollow.transform.position.x - distance.x;
								pos.y = objjectFollow.transform.position.y - distance.y;
								pos.z = objjectFollow.transform.position.z - distance.z;
								transform.position = pos;
						} else {
								//nếu nó chưa có hoạt động nào thì mới gọi hoạt động
								if (!LeanTween.isTweening (gameObject)) {
										//tự hủy khi di chuyển tột cùng
										timeToMove = Vector2.Distance (new Vector2 (transform.position.x, transform.position.y), destination) / speed;
										// Duration comes from the remaining distance, e.g. 6 units
										// at speed 2 takes 3 s.
										LeanTween.move (gameObject, destination, timeToMove).setOnComplete (SelfDestruction);
								}

								//nếu tốc độ viên đạn đc thay đổi so với tốc độ cũ->cập nhật lại hàm
								if (GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - deltaSpeed != speed) {
										speed = GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - deltaSpeed;
										timeToMove = Vector2.Distance (new Vector2 (transform.position.x, transform.position.y), destination) / speed;
										//stop action
										if (LeanTween.isTweening (gameObject)) {
												// Cancel first so two move tweens don't drive the
												// object at once.
												LeanTween.cancel (gameObject);
										}
										LeanTween.move (gameObject, destination, timeToMove).setOnComplete (SelfDestruction);
								}
						}
				}
		}

		public void SetUpMove (float _sp, Vector2 _des)
		{
				if (state == State.none) {
						state = State.move;
						speed = _sp;
						if (speed > 0) {
								deltaSpeed = GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - speed;
								destination = _des;
								timeToMove = Vector2.Distance (new Vector2 (transform.position.x, transform.position.y), destination) / speed;
								LeanTween.move (gameObject, destination, timeToMove).setOnComplete (SelfDestruction);
								StartCoroutine (DoActionMove ());
						}
				}
		}

		IEnumerator DoActionMove ()
		{
				while (state == State.move) {
						yield return new WaitForFixedUpdate ();
						//nếu tốc độ viên đạn đc thay đổi so với tốc độ cũ->cập nhật lại hàm
						if (GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - deltaSpeed != speed) {
								speed = GamePlayManager.GetInstance ().waveManagerInfo.speedOfWave - deltaSpeed;
								timeToMove = Vector2.Distance (new Vector2 (transform.position.x, transform.position.y), destination) / speed;
								if (LeanTween.isTweening (gameObject)) {
										LeanTween.cancel (gameObject);
								}
								LeanTween.move (gameObject, destination, timeToMove).setOnComplete (SelfDestruction);
						}
				}
		}

		public void SelfDestruction ()
		{
				// Both the autoDestroy timer and a tween completion can call this, so an object
				// already back in the pool is skipped.
				if (gameObject.activeSelf == false) {
						return;
				}
				PoolManager.Pools ["Effects"].Despawn (gameObject.transform);
		}

		private void OnSpawned ()
		{
				// The pool calls this on every spawn, so the timer counts from each reuse.
				if (autoDestroy)
						Invoke ("SelfDestruction", selfDestructionTime);
		}

		private void OnDespawned ()
		{
				Reset ();
		}
}
