/*
 * Starts the boss controller's three shot coroutines on this component and exposes this object's
 * Animator.
 */
using UnityEngine;

public class Boss02AnimationController : MonoBehaviour {
	#region Member
	public Boss02Controller bossController;
	private Animator animator;
	#endregion

	/// <summary>
	/// Looks up the Animator on first read and caches it, trying again while none is attached.
	/// </summary>
	public Animator currentAnimator {
		get {
			if (animator == null) {
				animator = GetComponent<Animator> ();
			}
			return animator;
		}
	}

	public void ShotLaser () {
		StartCoroutine (bossController.DoActionShotLaser ());
	}

	public void ShotSpread () {
		StartCoroutine (bossController.DoActionShotSpread ());
	}

	public void ShotSpreadRandom () {
		StartCoroutine (bossController.DoActionShotSpreadRandom ());
	}
}
