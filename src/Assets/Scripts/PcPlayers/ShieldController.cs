/*
 * Manages the player's breakable shield. Install enables protection and sets the rebuild delay,
 * clamped to at least 1 second. A break starts two timers. One keeps the player immortal for a
 * short window and then turns protection off. The other waits the full delay, restores protection,
 * plays a sound and re-shows the shield aura. The IEnumerator fields keep either timer from
 * starting twice while it runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShieldController : MonoBehaviour {
	private bool isInstalled;
	public bool canProtect;
	public float timeDelayToCreateShieldAgain;
	private IEnumerator actionCreateShield;
	private IEnumerator actionBreakShield;

	#region Shield
	private void Awake ()
	{
		isInstalled = false;
		canProtect = false;
		timeDelayToCreateShieldAgain = 0;
		actionBreakShield = null;
		actionCreateShield = null;
	}
	
	public void Install (float _timeDelayToCreateShieldAgain)
	{
		if (!isInstalled) {
			isInstalled = true;
			canProtect = true;
			timeDelayToCreateShieldAgain = _timeDelayToCreateShieldAgain;
			if (timeDelayToCreateShieldAgain < 1)
				timeDelayToCreateShieldAgain = 1;
		}
	}
	
	public void SetUpBreakShield ()
	{
		if (!isInstalled)
			return;
		if (canProtect) {
			// A break during a running break timer doesn't restart it or replay the sound.
			if (actionBreakShield == null) {
				if (GamePlayManager.GetInstance () != null) {
					AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.breakShield, 1);
				}
				actionBreakShield = DoActionBreakShield ();
				StartCoroutine (actionBreakShield);
			}
			SetUpCreateShieldAgain ();
		}
	}
	
	IEnumerator DoActionBreakShield ()
	{
		if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null && PcPlayerManager.GetInstance ().GetControlerOfPlayer () != null) {
			PcPlayerManager.GetInstance ().GetControlerOfPlayer ().isImmortal = true;
		}
		// Immortality lasts 2 seconds, cut to one second under the rebuild delay when the delay is
		// 2 or less. A delay of 1.5 gives 0.5 seconds; a delay of 1 gives 0.
		float _timeDelay = 2;
		if (_timeDelay >= timeDelayToCreateShieldAgain) {
			_timeDelay = timeDelayToCreateShieldAgain - 1;
		}
		yield return new WaitForSeconds (_timeDelay);
		// Until this point canProtect stays true, so breaks inside the immortal window still pass
		// the check in SetUpBreakShield.
		canProtect = false;
		if (PcPlayerManager.GetInstance () != null && PcPlayerManager.GetInstance ().GetPlayer () != null && PcPlayerManager.GetInstance ().GetControlerOfPlayer () != null) {
			PcPlayerManager.GetInstance ().GetControlerOfPlayer ().isImmortal = false;
		}
		actionBreakShield = null;
	}
	
	private void SetUpCreateShieldAgain ()
	{
		if (!isInstalled)
			return;
		if (actionCreateShield == null) {
			actionCreateShield = DoActionCreateShieldAgain ();
			StartCoroutine (actionCreateShield);
		}
	}
	
	IEnumerator DoActionCreateShieldAgain ()
	{
		// Counted from the break itself: with a delay of 5, protection returns 3 seconds after
		// immortality ends.
		yield return new WaitForSeconds (timeDelayToCreateShieldAgain);
		if (GamePlayManager.GetInstance () != null) {
			AudioManager.PlaySound (DataAudioList.Instance.listAudioInGamePlay.createShield, 1);
		}
		canProtect = true;
		if (PcPlayerManager.GetInstance ().GetPlayer () != null) {
			PcPlayerManager.GetInstance ().GetControlerOfPlayer ().aura.shieldAura.SetActive (true);
		}
		actionCreateShield = null;
	}
	#endregion
}
