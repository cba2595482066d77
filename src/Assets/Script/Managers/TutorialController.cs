using UnityEngine;
using System.Collections;

// The first run's hint (drag to fly); when the player drags it goes away and the run really starts
public class TutorialController : MonoBehaviour
{
	public enum State
	{
		none,
		show,
		disappear
	}
	private State state;

	Animator animator;

	public static TutorialController Instance { get; private set; }

	void Awake ()
	{
		Instance = this;
		animator = GetComponent<Animator> ();
	}

	public void SetUpShow ()
	{
		state = State.show;
		animator.SetTrigger ("Show");
	}

	// goi moi lan keo tau khi con choi lan dau
	public void SetUpDisappear ()
	{
		if (state == State.show) {
			state = State.disappear;
			StartCoroutine (DoActionDisappear ());
		}
	}

	IEnumerator DoActionDisappear ()
	{
		animator.SetTrigger ("Disappear");
		yield return StartCoroutine (animator.WaitForFinish ("Disappear"));

		PlayerSetting.Instance.playFirstTime = false;

		// bat dau cac wave ma GamePlayManager.Start de lai
		WaveManagerControler.GetInstance ().SetUpCreateMonsterWave (2f);
		WaveManagerControler.GetInstance ().SetUpCreateMeteorWave (0f);
		WaveManagerControler.GetInstance ().SetUpCheckBonus ();
		// tau bay tu SetUpFlyTutorial chua ban
		PcPlayerManager.GetInstance ().StartShotAll ();

		gameObject.SetActive (false);
	}

	void OnDestroy ()
	{
		Instance = null;
	}
}
