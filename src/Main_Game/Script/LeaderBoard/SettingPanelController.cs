using UnityEngine;

// The settings pushed from the leaderboard: sound, music and sensitivity through the PauseController beside it (its
// own handlers on the panel's buttons and slider), and the way back.
[RequireComponent(typeof(PauseController))]
public class SettingPanelController : PanelController
{
	public override void PanelWillAppear()
	{
		base.PanelWillAppear();
		PauseController settings = GetComponent<PauseController>();
		settings.RefreshButtonSound();
		settings.RefreshButtonMusic();
		settings.RefreshPanelToggle();
		GoogleAnalyticsV3.getInstance().LogScreen("Settings");
	}

	public void OnButtonBackClicked()
	{
		panelNavigationController.PopPanelController(true);
	}
}
