/*
 * Offers six diamond packs, each tied to a product id constant. A buy button maps its index to a
 * product id, stores it in lastProductId, looks up the diamond count and asks for confirmation. On
 * OK, the shown branch displays a cannot-purchase alert and logs the event. RewardDiamond credits
 * the diamonds, logs, refreshes the money shown and pops the panel, and it is called only from the
 * other branch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyDiamondController : PanelController
{
	public const string kIAPProduct10Diamond = "10Diamond";
	public const string kIAPProduct25Diamond = "25Diamond";
	public const string kIAPProduct60Diamond = "60Diamond";
	public const string kIAPProduct130Diamond = "130Diamond";
	public const string kIAPProduct280Diamond = "280Diamond";
	public const string kIAPProduct750Diamond = "750Diamond";

	/// <summary>
	/// Set on each buy click, so the confirm callback and RewardDiamond can name the product in
	/// their analytics events.
	/// </summary>
	private string lastProductId;

	static Dictionary<string, int> ats;

    public override void PanelDidAppear()
    {
        base.PanelDidAppear();
        RetrieveProducts();

		GoogleAnalyticsV3.getInstance().LogScreen("BuyDiamond");
    }

    public void OnButtonBackClicked()
    {
        panelNavigationController.PopPanelController(true);
    }

    public void OnButtonBuyClickedAtIndex(int index)
    {
		string productId = string.Empty;
        // An index outside 0 to 5 leaves productId empty, and DiamondEarnedForProductId then gives
        // 0.
        switch (index) {
        case 0:
			productId = kIAPProduct10Diamond;
            break;
        case 1:
			productId = kIAPProduct25Diamond;
            break;
        case 2:
			productId = kIAPProduct60Diamond;
            break;
        case 3:
			productId = kIAPProduct130Diamond;
            break;
        case 4:
			productId = kIAPProduct280Diamond;
            break;
        case 5:
			productId = kIAPProduct750Diamond;
            break;
        }
		lastProductId = productId;
		int diamondEarned = DiamondEarnedForProductId(productId);
		// The confirmation quotes the count from DiamondEarnedForProductId. For example, index 3
		// picks 130Diamond, which gives 130 diamonds.
		AlertPanel.instance.show(string.Empty, "You want to buy " + diamondEarned + " Diamonds?", "OK", "Cancel", (AlertPanel alertPanel, int selectedButtonIndex) => {
			if (selectedButtonIndex == 0)
			{
				if(true) // GamePlayMode.OfflineMode: no store in this build, every purchase is offline
				{
					AlertPanel.instance.show(string.Empty, "Sorry! You can't purchase this package now", "OK", false);
					GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "IAP" + lastProductId, "Diamond", diamondEarned);
				}
				else
				{
					RewardDiamond (diamondEarned);
				}
			}
		}, false);
    }

	/// <summary>
	/// Credits the diamonds, logs the purchase under lastProductId, plays the sound, refreshes the
	/// money shown and pops the panel.
	/// </summary>
	void RewardDiamond(int diamond)
	{
		PlayerSetting.Instance.diamond += diamond;

		GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "IAP" + lastProductId, "Diamond", diamond);

		AudioManager.PlayGetDiamondSound ();

		HomeScreenController.Instance.UpdatePlayerMoney ();
		OnButtonBackClicked ();
	}


    
    
    public void OnButtonSpecialOfferClicked()
    {
        
    }

	/// <summary>
	/// The reverse of the index mapping above. Each known id gives its diamond count, and any other
	/// id gives 0.
	/// </summary>
	private int DiamondEarnedForProductId(string productId)
	{
		int diamond = 0;
		switch (productId) {
		case kIAPProduct10Diamond:
			diamond = 10;
			break;
		case kIAPProduct25Diamond:
			diamond = 25;
			break;
		case kIAPProduct60Diamond:
			diamond = 60;
			break;
		case kIAPProduct130Diamond:
			diamond = 130;
			break;
		case kIAPProduct280Diamond:
			diamond = 280;
			break;
		case kIAPProduct750Diamond:
			diamond = 750;
			break;
		}
		return diamond;
	}

	public void RetrieveProducts()
	{
		Debug.Log("Retrieve Products.");
	}
}
