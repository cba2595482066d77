/*
 * Each test gets a freshly loaded Home scene from the constructor. Every purchase goes through the
 * AlertPanel, whose button 0 confirms or accepts and button 1 declines; balances are checked both
 * in the profile and in the Home labels.
 */
using UnityEngine;
using Xunit;

// Jobs 20-21: the shops of the Home scene: diamonds to gold, and diamonds (refused: no store in this build).
public class ShopTests : GameTest
{
	public ShopTests()
	{
		LoadHome();
	}

	[Fact]
	public void ExchangingDiamondsForGoldAfterConfirming()
	{
		PlayerSetting.Instance.diamond = 25;
		HomeScreenController.Instance.OnButtonPurchaseGoldClicked();
		var shop = (BuyCoinController)HomeScreenController.Instance.coinBuyPanel;
		Assert.True(shop.gameObject.activeSelf);

		// Package 2 exchanges 20 diamonds for 14000 gold, so 25 diamonds leave 5 and the gold
		// label shows 14000.
		shop.OnButtonBuyClickedAtIndex(2);
		Assert.Equal("You want to exchange 20 diamonds for 14000 minerals?", AlertPanel.instance.txtMessage.text);
		AlertPanel.instance.OnButtonClicked(0);
		Assert.Equal(5, PlayerSetting.Instance.diamond);
		Assert.Equal(14000, PlayerSetting.Instance.gold);
		Assert.Equal("14000", HomeScreenController.Instance.txtGold.text);
		Assert.Equal("5", HomeScreenController.Instance.txtCrystal.text);
		Assert.False(shop.gameObject.activeSelf);
	}

	[Fact]
	public void AnExchangeCancelledOrShortOfDiamondsChangesNothing()
	{
		PlayerSetting.Instance.diamond = 99;
		HomeScreenController.Instance.OnButtonPurchaseGoldClicked();
		var shop = (BuyCoinController)HomeScreenController.Instance.coinBuyPanel;
		shop.OnButtonBuyClickedAtIndex(4);
		// Declining package 4 leaves both balances as they were.
		AlertPanel.instance.OnButtonClicked(1);
		// At 99 diamonds package 5 gets only the shortage alert, and neither balance moves.
		shop.OnButtonBuyClickedAtIndex(5);
		Assert.Equal("Not Enough Diamond", AlertPanel.instance.txtTitle.text);
		Assert.Equal(99, PlayerSetting.Instance.diamond);
		Assert.Equal(0, PlayerSetting.Instance.gold);

		// Accepting the shortage alert opens the diamond shop.
		AlertPanel.instance.OnButtonClicked(0);
		Assert.True(HomeScreenController.Instance.diamondBuyPanel.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingDiamondsIsRefusedWithoutAStore()
	{
		HomeScreenController.Instance.OnButtonPurchaseCrystalClicked();
		var shop = (BuyDiamondController)HomeScreenController.Instance.diamondBuyPanel;
		shop.OnButtonBuyClickedAtIndex(3);
		Assert.Equal("You want to buy 130 Diamonds?", AlertPanel.instance.txtMessage.text);
		// Confirming the 130-diamond package only brings the refusal: the balance stays 0 and the
		// shop stays open.
		AlertPanel.instance.OnButtonClicked(0);
		Assert.Equal("Sorry! You can't purchase this package now", AlertPanel.instance.txtMessage.text);
		Assert.Equal(0, PlayerSetting.Instance.diamond);
		Assert.True(shop.gameObject.activeSelf);
	}
}
