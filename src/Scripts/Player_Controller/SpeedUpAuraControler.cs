using UnityEngine;
using System.Collections;

// Aura of the ship while it uses hyper dash (speed up item or super hyper dash)
public class SpeedUpAuraControler : MonoBehaviour
{
	public enum State
	{
		none,
		active,
		over
	}
	private State state;

	Animator animator;

	void Awake ()
	{
		animator = GetComponent<Animator> ();
	}

	public State GetCurrentState ()
	{
		return state;
	}

	public void SetUpActive ()
	{
		// Cancels a running DoActionOver, so a Stop during the burst does not end the dash.
		StopAllCoroutines ();
		state = State.active;
		animator.SetTrigger ("Active");
	}

	// aura no tung, khi no xong thi tau het dash
	public void SetUpOver ()
	{
		state = State.over;
		StartCoroutine (DoActionOver ());
	}

	IEnumerator DoActionOver ()
	{
		animator.SetTrigger ("Over");
		yield return StartCoroutine (animator.WaitForFinish ("Over"));

		state = State.none;
		// The aura must be a child of the ship's object; both stops run, whichever dash was in
		// use.
		PcPlayerControler pc = transform.parent.GetComponent<PcPlayerControler> ();
		pc.StopUsingSpeedUpItem ();
		pc.StopUsingSuperHyPerDash ();
	}

	// dung viec no tung: dash van tiep tuc, aura tro lai active
	public void Stop ()
	{
		SetUpActive ();
	}
}
