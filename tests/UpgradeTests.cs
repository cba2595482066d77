/*
 * Drives the Home upgrade panels with set gold and diamond balances, then checks levels,
 * quantities, balances and the labels shown. OpenUpgrades loads Home, keeps its controller in home
 * for the gold and diamond labels, and opens the upgrade panel; OpenAbilities goes one level
 * further, into the abilities panel. Bullet, consumable, ability and element purchases are tried
 * with enough funds, with too few, and at their limits, and each refusal is checked to change
 * nothing.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests : GameTest
{
	/// <summary>
	/// Read once per test by the constructor; home stays null until OpenUpgrades runs.
	/// </summary>
	PlayerSetting player;
	HomeScreenController home;

	public UpgradeTests()
	{
		player = PlayerSetting.Instance;
	}

	// Home, then its Start button: the upgrade panel (HomePanelController) with the bullet selected.
	HomePanelController OpenUpgrades()
	{
		home = LoadHome();
		Object.FindObjectOfType<LeaderboardController>().OnClickButtonStart();
		// The upgrade panel only appears after a frame, so it is looked up afterwards.
		Engine.RunFrames(1);
		return Object.FindObjectOfType<HomePanelController>();
	}

	AbilitiesUpgradeController OpenAbilities()
	{
		// The Skill power-up slot is the one that opens the abilities panel.
		OpenUpgrades().OnButtonPowerUpClickedAtIndex((int)PowerUpArray.PowerUpArrayElement.Skill);
		return Object.FindObjectOfType<AbilitiesUpgradeController>();
	}

	[Fact]
	public void UpgradeBulletForGold()
	{
		player.AddPetInfo(new PetInfo { id = "100", nameOfPet = NameOfPet.pet007, level = 1, exp = "0" });
		player.idPetInLeft = "100"; // the home panel's ship flies with its drone
		HomePanelController panel = OpenUpgrades();
		player.gold = 1000;
		panel.OnButtonUpgradeClicked(); // level 1 → 2 costs 300

		// 1000 gold less the 300 price leaves 700, and the price label moves on to the next
		// level's 400.
		Assert.Equal(2, player.GetCurrentPcInfo().lvBullet);
		Assert.Equal(700, player.gold);
		Assert.Equal("700", home.txtGold.text);
		Assert.Equal("3", panel.txtUpgradeNextLevelValue.text);
		Assert.Equal("400", panel.txtUpgradePrice.text);
		Assert.Equal(2f, player.GetAchievementWithId("6").valueInfo.currentValue); // "bullet level 5" achievement follows
	}

	[Fact]
	public void NotEnoughGoldAsksForMoreAndOkOpensTheMineralShop()
	{
		HomePanelController panel = OpenUpgrades();
		// One below the 300 price: level and gold stay, and the alert's OK swaps the upgrade panel
		// for the mineral shop.
		player.gold = 299;
		panel.OnButtonUpgradeClicked();

		Assert.Equal(1, player.GetCurrentPcInfo().lvBullet);
		Assert.Equal(299, player.gold);
		Assert.True(AlertPanel.instance.gameObject.activeInHierarchy);
		Assert.Equal("Not Enough Mineral", AlertPanel.instance.txtTitle.text);
		AlertPanel.instance.OnButtonClicked(0);
		Assert.True(home.coinBuyPanel.gameObject.activeInHierarchy);
		Assert.False(panel.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ConsumablesAddToTheirQuantityForTheirPrice()
	{
		HomePanelController panel = OpenUpgrades();
		// Exactly 300 for one power shot plus 1000 for ten x2 exp items, leaving 0.
		player.gold = 1300;
		panel.OnButtonPowerUpClickedAtIndex((int)PowerUpArray.PowerUpArrayElement.PowerShoot);
		panel.OnButtonUpgradeClicked(); // 300
		panel.OnButtonPowerUpClickedAtIndex((int)PowerUpArray.PowerUpArrayElement.PetX2Exp);
		Assert.Equal("1000", panel.txtUpgradePrice.text);
		panel.OnButtonUpgradeClicked(); // ten for 10 x 100

		Assert.Equal(0, player.gold);
		Assert.Equal(1, player.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity);
		Assert.Equal(10, player.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet).quantity);
		Assert.Equal("1", panel.txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.PowerShoot].text);
		Assert.Equal("10", panel.txtPowerUpQuantities[(int)PowerUpArray.PowerUpArrayElement.PetX2Exp].text);
	}

	[Fact]
	public void UpgradeButtonIsOffAtTheLimits()
	{
		player.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity = 99;
		// The bullet level equals the count of upgrade prices, so no price remains for a next
		// level.
		player.GetCurrentPcInfo().lvBullet = GameInformationManager.Instance.GetPcDetailWithId(IDPlayer.pc00).upgradePrices.Length;
		player.gold = 1000000;
		HomePanelController panel = OpenUpgrades();
		Assert.False(panel.btnUpgrade.interactable);
		Assert.Equal("Maxed", panel.txtUpgradeButtonTitle.text);

		// At 99 power shots the button stays off for that item too, despite a million gold.
		panel.OnButtonPowerUpClickedAtIndex((int)PowerUpArray.PowerUpArrayElement.PowerShoot);
		Assert.False(panel.btnUpgrade.interactable);
	}

	[Fact]
	public void UpgradeAbilityForGold()
	{
		AbilitiesUpgradeController abilities = OpenAbilities();
		PcAbilitiesDetail ability = GameInformationManager.Instance.GetPcDetailWithId(IDPlayer.pc00).pcAbilityDetails[0];
		Assert.True(abilities.gameObject.activeInHierarchy);
		Assert.False(abilities.abilityUpgradeDetailPanel.gameObject.activeInHierarchy); // until a row presents it
		Assert.Equal(ability.name, abilities.rowControllers[0].txtName.text);
		Assert.Equal("2000", abilities.rowControllers[0].txtCoin.text);
		// Level 0 to 1 costs 2000: 2500 leaves 500 and the row's price rises to 4000.
		player.gold = 2500;
		abilities.rowControllers[0].OnBtnUpgradeClick();
		AbilitiesUpgradeDetailController detail = abilities.abilityUpgradeDetailPanel;
		Assert.True(detail.gameObject.activeInHierarchy);
		// Opening from a row records the abilities panel as the detail panel's presenter.
		Assert.Same(abilities, detail.presentingPanel);
		detail.OnButtonUpgradeClicked();

		Assert.Equal(1, player.GetCurrentPcInfo().GetPcAbilityUpgradeWithId(ability.id).level);
		Assert.Equal(500, player.gold);
		Assert.Equal("500", home.txtGold.text);
		Assert.Equal("4000", abilities.rowControllers[0].txtCoin.text);
		Assert.Equal(ability.BonusValueForLevel(1).ToString(), detail.txtCurrentLevel.text);
		detail.OnButtonCloseClicked();
		Assert.False(detail.gameObject.activeInHierarchy);
	}

	[Fact]
	public void AbilityUpgradeRefusedWithoutGoldAndOffAtMaxLevel()
	{
		PcAbilityUpgrade second = player.GetCurrentPcInfo().GetPcAbilityUpgradeWithId(GameInformationManager.Instance.GetPcDetailWithId(IDPlayer.pc00).pcAbilityDetails[1].id);
		second.level = 10;
		AbilitiesUpgradeController abilities = OpenAbilities();
		// One short of the first ability's 2000: the gold stays and the shortage alert appears.
		player.gold = 1999;
		abilities.rowControllers[0].OnBtnUpgradeClick();
		abilities.abilityUpgradeDetailPanel.OnButtonUpgradeClicked();
		Assert.Equal(1999, player.gold);
		Assert.Equal("Not Enough Mineral", AlertPanel.instance.txtTitle.text);

		// The second ability, set to level 10 before the panel opened, shows as maxed; its detail
		// panel's button is off and its level stays 10.
		Assert.True(abilities.rowControllers[1].txtLevelMaxed.gameObject.activeSelf);
		player.gold = 1000000;
		abilities.rowControllers[1].OnBtnUpgradeClick();
		Assert.False(abilities.abilityUpgradeDetailPanel.btnUpgrade.interactable);
		Assert.Equal(10, second.level);
	}

	[Fact]
	public void ChangeBulletElementForDiamonds()
	{
		AbilitiesUpgradeController abilities = OpenAbilities();
		player.diamond = 12;
		abilities.OnButtonChangeElementClicked();
		ElementChangeController elements = abilities.elementChangePanel;
		Assert.True(elements.gameObject.activeInHierarchy);
		// Index 0 is normal, the current element, so its button is off.
		Assert.False(elements.btnChanges[0].interactable); // normal is the current one
		elements.OnButtonChangeAtIndexClicked(1);
		Assert.Equal("You want to get Fire element bullet for 10 Diamond?", AlertPanel.instance.txtMessage.text);
		// Fire costs 10, so 12 diamonds leave 2, and the element panel closes.
		AlertPanel.instance.OnButtonClicked(0);

		Assert.Equal(BulletElement.fire, player.GetCurrentPcInfo().bulletElement);
		Assert.Equal(2, player.diamond);
		Assert.Equal("2", home.txtCrystal.text);
		Assert.False(elements.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ElementChangeKeptOnNoAndRefusedWithoutDiamonds()
	{
		AbilitiesUpgradeController abilities = OpenAbilities();
		player.diamond = 24;
		abilities.OnButtonChangeElementClicked();
		ElementChangeController elements = abilities.elementChangePanel;
		elements.OnButtonChangeAtIndexClicked(2);
		// Declining element 2 keeps normal and all 24 diamonds.
		AlertPanel.instance.OnButtonClicked(1);
		Assert.Equal(BulletElement.normal, player.GetCurrentPcInfo().bulletElement);
		Assert.Equal(24, player.diamond);

		elements.OnButtonChangeAtIndexClicked(4); // dark costs 25
		// 24 diamonds are one short, so only the shortage alert shows; accepting it opens the
		// diamond shop with the element unchanged.
		Assert.Equal("Not Enough Diamond", AlertPanel.instance.txtTitle.text);
		AlertPanel.instance.OnButtonClicked(0);
		Assert.Equal(BulletElement.normal, player.GetCurrentPcInfo().bulletElement);
		Assert.True(home.diamondBuyPanel.gameObject.activeInHierarchy);
	}
}
