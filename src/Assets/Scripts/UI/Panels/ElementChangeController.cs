/*
 * Lets the player switch the current ship's bullet element for diamonds. UpdateUI disables the
 * button of the element already in use. A button press looks up the element, cost and label for
 * its index and asks for confirmation. On YES it applies the change, spends the diamonds, raises
 * DidChangeElement and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ElementChangeController : PanelController
{

	public Button[] btnChanges;

	private PlayerSetting playerSetting;

	/// <summary>
	/// Invoked after a confirmed change, before the panel closes, so the presenting panel can
	/// refresh.
	/// </summary>
	public Action DidChangeElement;
	
	public override void PanelWillAppear ()
	{
		base.PanelWillAppear ();
		playerSetting = PlayerSetting.Instance;
		UpdateUI ();
		GoogleAnalyticsV3.getInstance().LogScreen("ChangeElement");
	}

	void UpdateUI ()
	{
		// All buttons are re-enabled first, then only the current element's button is disabled. An
		// element outside these five cases leaves every button enabled.
		foreach (var obj in btnChanges) {
			obj.interactable = true;
		}
		switch (playerSetting.GetCurrentPcInfo().bulletElement) {
		case BulletElement.normal:
			btnChanges [0].interactable = false;
			break;
		case BulletElement.fire:
			btnChanges [1].interactable = false;
			break;
		case BulletElement.ice:
			btnChanges [2].interactable = false;
			break;
		case BulletElement.lightning:
			btnChanges [3].interactable = false;
			break;
		case BulletElement.dark:
			btnChanges [4].interactable = false;
			break;
		}
	}

	public void OnButtonCloseClicked ()
	{
		presentingPanel.DismissPanel (true);
	}

	public void OnButtonChangeAtIndexClicked (int index)
	{
		// The defaults cover any index outside 0 to 4, which behaves like index 0: normal, free,
		// "Neutral".
		BulletElement newElement = BulletElement.normal;
		int diamond = 0;
		string desElement = "Neutral";
		switch (index) {
		case 0:
			newElement = BulletElement.normal;
			diamond = 0;
			desElement = "Neutral";
			break;
		case 1:
			newElement = BulletElement.fire;
			diamond = 10;
			desElement = "Fire";
			break;
		case 2:
			newElement = BulletElement.ice;
			diamond = 10;
			desElement = "Water";
			break;
		case 3:
			newElement = BulletElement.lightning;
			diamond = 10;
			desElement = "Electricity";
			break;
		case 4:
			newElement = BulletElement.dark;
			diamond = 25;
			desElement = "Darkness";
			break;
		}
		// This means diamond is at least the cost. A cost of 0 passes for any non-negative
		// balance. For example, 10 diamonds can buy fire (10) but not darkness (25).
		if (playerSetting.diamond > diamond-1) {
			AlertPanel.instance.show (string.Empty, "You want to get " + desElement + " element bullet for " + diamond + " Diamond?", "YES", "NO", (AlertPanel alertPanel, int selectedButtonIndex) => {
				if (selectedButtonIndex == 0) {

					// The element and the diamonds change only after YES, which is button index 0.
					// NO leaves everything unchanged.
					playerSetting.GetCurrentPcInfo().bulletElement = newElement;
					playerSetting.diamond -= diamond;
					GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "ChangeBulletElement","Diamond",diamond);
					AudioManager.PlayConsumeDiamondSound ();
					HomeScreenController.Instance.UpdatePlayerMoney ();
					UpdateUI ();

					if (DidChangeElement != null) {
						DidChangeElement ();
					}

					OnButtonCloseClicked ();
				}
			}, false);
		} else {
			HomeScreenController.Instance.PromtForMoreDiamond ();
		}
	}
}
