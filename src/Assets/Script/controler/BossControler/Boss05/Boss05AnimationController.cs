/*
 * Links the boss's animation to its attack routines. Each public method starts one of
 * Boss05Controller's coroutines on this component. The Animator is looked up lazily.
 */
using UnityEngine;

public class Boss05AnimationController : MonoBehaviour
{
	//+ Public Variables

	public Boss05Controller bossController;
	private Animator animator;

	//+ Properties

	public Animator currentAnimator
	{
		get{
			// The Animator is found on first access and cached; if none is attached, the lookup
			// repeats on each access.
			if (animator == null)
			{
				animator = GetComponent<Animator> ();
			}
			return animator;
		}
	}

	//+ Public Methods

	public void AttackLeft ()
	{
		// These coroutines belong to this component, so they stop when this object is disabled or
		// destroyed.
		StartCoroutine(bossController.DoActionShotSpreadOnLeft ());
	}

	public void AttackRight ()
	{
		StartCoroutine(bossController.DoActionShotSpreadOnRight ());
	}

	public void AttackSpiral ()
	{
		StartCoroutine(bossController.DoActionShotSpiral ());
	}

	public void ChangeElement ()
	{
		StartCoroutine(bossController.DoActionChangeElement ());
	}

	public void ShotSpreadAndPursue ()
	{
		StartCoroutine(bossController.DoActionShotSpreadAndPursue ());
	}

	public void ShotSpreadOnCenter ()
	{
		StartCoroutine(bossController.DoActionShotSpreadOnCenter ());
	}

	public void ShotSpreadAllOnCenter ()
	{
		StartCoroutine(bossController.DoActionShotSpreadAllOnCenter ());
	}

	public void Kamemeha ()
	{
		StartCoroutine(bossController.Kamehameha ());
	}
}
