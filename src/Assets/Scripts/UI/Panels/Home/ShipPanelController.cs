/*
 * Each click handler gets a row index into pcDetails, and the same index is used in all six text
 * and button arrays, so each array must be at least as long as that list. After a buy or an equip,
 * UpdateShips redraws every row from PlayerSetting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// The hangar of ships (pcDetails): a row each with its name, description, bonus and price; a ship is bought with
// diamonds, and an owned one is put in use.
public class ShipPanelController : PanelController
{
	public Text[] txtNames;
	public Text[] txtDescriptions;
	public Text[] txtBonuses;
	public Text[] txtPrices;
	public Button[] btnBuys;
	public Button[] btnUses;

	public override void PanelWillAppear()
	{
		base.PanelWillAppear();
		UpdateShips();
		GoogleAnalyticsV3.getInstance().LogScreen("Ships");
	}

	void UpdateShips()
	{
		List<PcPlayerDetail> pcDetails = GameInformationManager.Instance.pcDetails;
		IDPlayer currentId = PlayerSetting.Instance.GetCurrentPcInfo().id;
		for (int index = 0; index < pcDetails.Count; index++)
		{
			PcPlayerDetail pc = pcDetails[index];
			bool owned = PlayerSetting.Instance.pcInfos.Exists(info => info.id == pc.id);
			txtNames[index].text = pc.name;
			txtDescriptions[index].text = pc.description;
			txtBonuses[index].text = pc.bonus;
			// The price column shows state: the ship in use first, then an owned one, otherwise
			// its price.
			txtPrices[index].text = pc.id == currentId ? "In Use" : owned ? "Owned" : pc.price;
			btnBuys[index].gameObject.SetActive(!owned);
			// Only owned ships that are not already in use get a Use button.
			btnUses[index].gameObject.SetActive(owned && pc.id != currentId);
		}
	}

	public void OnButtonBuyClickedAtIndex(int index)
	{
		PcPlayerDetail pc = GameInformationManager.Instance.pcDetails[index];
		// The price string that is shown must also parse as a whole number here.
		long price = long.Parse(pc.price);
		// diamond > price - 1 is diamond >= price: 100 diamonds can buy a ship costing 100.
		if (PlayerSetting.Instance.diamond > price - 1)
		{
			PlayerSetting.Instance.diamond -= price;
			PlayerSetting.Instance.AddNewPcPlayerInfoWithId(pc.id);
			GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "BuyShip", "Diamond", price);
			AudioManager.PlayConsumeDiamondSound();
			HomeScreenController.Instance.UpdatePlayerMoney();
			UpdateShips();
		}
		else
		{
			HomeScreenController.Instance.PromtForMoreDiamond();
		}
	}

	public void OnButtonUseClickedAtIndex(int index)
	{
		PlayerSetting.Instance.EquipPcPlayerWithId(GameInformationManager.Instance.pcDetails[index].id);
		UpdateShips();
	}

	public void OnButtonBackClicked()
	{
		panelNavigationController.PopPanelController(true);
	}
}
