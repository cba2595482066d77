/*
 * Exchanges diamonds for minerals. Each of six buttons maps its index to a fixed pair of minerals
 * and diamonds, and the player confirms in an alert. Only after that are both balances changed,
 * the money display refreshed and the panel popped.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinController : PanelController
{
    public override void PanelDidAppear()
    {
        base.PanelDidAppear();

		GoogleAnalyticsV3.getInstance().LogScreen("BuyMinerals");
    }
    public void OnButtonBackClicked()
    {
        panelNavigationController.PopPanelController(true);    
    }

    public void OnButtonBuyClickedAtIndex(int index)
    {
        int coinEarned = 0;
        int diamondNeeded = 0;
        // An index outside 0 to 5 leaves both amounts at 0.
        switch (index) 
        {
        case 0:
            coinEarned = 2500;
            diamondNeeded = 5;
            break;
        case 1:
            coinEarned = 6000;
            diamondNeeded = 10;
            break;
        case 2:
            coinEarned = 14000;
            diamondNeeded = 20;
            break;
        case 3:
            coinEarned = 24000;
            diamondNeeded = 30;
            break;
        case 4:
            coinEarned = 45000;
            diamondNeeded = 50;
            break;
        case 5:
            coinEarned = 100000;
            diamondNeeded = 100;
            break;
        }
        // For ints, diamond > needed - 1 is the same as diamond >= needed, so 10 diamonds buy the
        // index 1 pack because 10 > 9. Otherwise the player is prompted for more diamonds and no
        // alert appears.
        if(PlayerSetting.Instance.diamond > diamondNeeded - 1)
        {
 			AlertPanel.instance.show(string.Empty, "You want to exchange " + diamondNeeded + " diamonds for " + coinEarned + " minerals?", "OK", "Cancel", (AlertPanel alertPanel, int selectedButtonIndex) => {
				// Button index 0 is OK, and Cancel does nothing. The balance is not checked again
				// here.
				if (selectedButtonIndex == 0)
				{
					PlayerSetting.Instance.diamond -= diamondNeeded;
					PlayerSetting.Instance.gold += coinEarned;

					GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "ExchangeDiamondToMineral", "Mineral", coinEarned);
					GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "ExchangeDiamondToMineral", "Diamond", diamondNeeded);

					AudioManager.PlayConsumeDiamondSound ();
					AudioManager.PlayGetGoldSound ();

					HomeScreenController.Instance.UpdatePlayerMoney ();
					// Pops this panel from the navigation stack once the exchange is done.
					OnButtonBackClicked ();
				}
			}, false);
        }
        else
        {
            HomeScreenController.Instance.PromtForMoreDiamond();
        }
    }

    public void OnButtonSpecialOfferClicked()
    {
        
    }
}
