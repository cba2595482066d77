using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HomeTests : GameTest
{
	static double Now()
	{
		// Seconds since the Unix epoch, in UTC; lastGainAPTime is set and read on this scale.
		return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	[Fact]
	public void HomeShowsMoneyAndRegainsAp()
	{
		PlayerSetting.Instance.gold = 1234;
		PlayerSetting.Instance.diamond = 56;
		PlayerSetting.Instance.AP = 2;
		// Three AP intervals plus 5 s have passed: 2 + 3 = 5 AP, with 5 s towards the next.
		PlayerSetting.Instance.lastGainAPTime = Now() - 3 * PlayerSetting.timeFor1AP - 5;
		HomeScreenController home = LoadHome();

		Assert.Equal("1234", home.txtGold.text);
		Assert.Equal("56", home.txtCrystal.text);
		Assert.Equal(5, PlayerSetting.Instance.AP);
		// The 5 s left over, with room for the time the scene takes to load.
		Assert.InRange(Now() - PlayerSetting.Instance.lastGainAPTime, 4, 7); // the time towards the next AP is kept
	}

	[Fact]
	public void ApRegainStopsAtMaxAndStopsTheClock()
	{
		PlayerSetting.Instance.AP = 5;
		// Ten intervals would take 5 past the maximum; the AP must stop at maxAP.
		PlayerSetting.Instance.lastGainAPTime = Now() - 10 * PlayerSetting.timeFor1AP;
		LoadHome();

		Assert.Equal(PlayerSetting.Instance.maxAP, PlayerSetting.Instance.AP);
		// 0 stands for the clock being stopped while AP is full.
		Assert.Equal(0, PlayerSetting.Instance.lastGainAPTime);
	}

	[Fact]
	public void PushAndPopPanelsRunTheirHooks()
	{
		// Progress on achievement "2" that leaves a reward waiting, so the badge shows.
		PlayerSetting.Instance.GetAchievementWithId("2").valueInfo.currentValue = 3;
		HomeScreenController home = LoadHome();
		LeaderboardController leaderboard = Object.FindObjectOfType<LeaderboardController>();
		RectTransform achievementButton = leaderboard.buttonAchievement.GetComponent<RectTransform>();
		Assert.True(NoticeBadgeController.IsShowingBadgeForPanel(achievementButton)); // PanelDidAppear: a reward waits

		leaderboard.OnClickButtonAchievement();
		AchievementListController list = (AchievementListController)leaderboard.achievementListPanel;
		Assert.True(list.gameObject.activeInHierarchy);
		Assert.False(leaderboard.gameObject.activeInHierarchy);
		Assert.Same(home.contentNavigationController, list.panelNavigationController);
		Assert.NotEmpty(list.GetComponentsInChildren<AchievementListItemController>()); // PanelWillAppear filled the rows
		// The Home panel's ship shows only while the Home panel is on top.
		Assert.False(home.playerManager.gameObject.activeSelf); // willMoveToPanelController hides the ship off the home panel

		// Claimed before going back, so the badge check on reappearing has nothing to show.
		PlayerSetting.Instance.GetAchievementWithId("2").ReceiveReward();
		list.OnClickButtonBack();
		Assert.True(leaderboard.gameObject.activeInHierarchy);
		Assert.False(list.gameObject.activeInHierarchy);
		// Popping the panel clears its navigation controller.
		Assert.Null(list.panelNavigationController);
		Assert.False(NoticeBadgeController.IsShowingBadgeForPanel(achievementButton)); // PanelDidAppear again
	}

	// The ships: from Home's Ships button, a ship too dear asks for diamonds and changes nothing; one bought costs its
	// diamonds, shows owned, then in use; Start flies it.
	[Fact]
	public void ShipsAreBoughtWithDiamondsAndPutInUse()
	{
		PlayerSetting.Instance.diamond = 50;
		LoadHome();
		LeaderboardController leaderboard = Object.FindObjectOfType<LeaderboardController>();
		leaderboard.OnClickButtonStart();
		HomePanelController home = (HomePanelController)leaderboard.homePanel;
		home.OnButtonShipsClicked();
		ShipPanelController ships = (ShipPanelController)home.shipPanel;
		// Ship 3 costs 60, more than the 50 diamonds held.
		Assert.Equal("60", ships.txtPrices[3].text);

		ships.OnButtonBuyClickedAtIndex(3);
		Assert.Equal("Not Enough Diamond", AlertPanel.instance.txtTitle.text);
		Assert.Equal(50, PlayerSetting.Instance.diamond);
		// The failed buy adds no ship: only the starting one is owned.
		Assert.Single(PlayerSetting.Instance.pcInfos);

		ships.OnButtonBuyClickedAtIndex(1);
		// 50 − 40 = 10: ship 1 costs 40.
		Assert.Equal(10, PlayerSetting.Instance.diamond);
		Assert.Equal("10", HomeScreenController.Instance.txtCrystal.text);
		Assert.Equal("Owned", ships.txtPrices[1].text);
		ships.OnButtonUseClickedAtIndex(1);
		Assert.Equal("In Use", ships.txtPrices[1].text);
		// The starting ship, no longer in use, shows Owned.
		Assert.Equal("Owned", ships.txtPrices[0].text);
		ships.OnButtonBackClicked();
		Assert.True(home.gameObject.activeInHierarchy);

		home.OnButtonStartClicked();
		// Start flies the ship put in use: ship 1's controller.
		Assert.True(Engine.RunUntil(() => PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() is PcPlayer01Controller, 5f));
	}

	// The settings, from the leaderboard's button: they show the sound as it was left, switch sound and music and set
	// the sensitivity; Back goes to the leaderboard.
	[Fact]
	public void SettingsSwitchSoundAndMusicAndGoBack()
	{
		// Sound is switched off before Home loads, so the panel has to show the state that was
		// left.
		AudioManager.IsEnableSound = false;
		LoadHome();
		LeaderboardController leaderboard = Object.FindObjectOfType<LeaderboardController>();
		leaderboard.OnClickButtonSettings();
		PauseController settings = leaderboard.settingPanel.GetComponent<PauseController>();
		Assert.True(settings.PanelButtonSound.GetChild(1).gameObject.activeSelf); // the "off" face

		// Each button flips its setting: the one shown with sound off turns sound on, and the one
		// shown with music on turns music off.
		settings.OnClickButtonSoundOff();
		settings.OnClickButtonMusicOn();
		settings.OnClickToggle3(true);
		Assert.True(AudioManager.IsEnableSound);
		Assert.False(AudioManager.IsEnableMusic);
		Assert.True(settings.PanelButtonMusic.GetChild(1).gameObject.activeSelf);
		Assert.Equal(3f, PlayerSetting.Instance.sensitive);

		((SettingPanelController)leaderboard.settingPanel).OnButtonBackClicked();
		Assert.True(leaderboard.gameObject.activeInHierarchy);
		Assert.False(settings.gameObject.activeInHierarchy);
	}

	// The name panel's field, as the player types into it, keeps 25 letters.
	[Fact]
	public void TypedNameIsCutTo25Letters()
	{
		LoadHome();
		ChangeNameManager.DoShow();
		// 30 letters typed; the field keeps only the first 25.
		Player.Program.Type(new string('x', 30));
		Assert.Equal(25, ChangeNameManager.Controller.inputName.text.Length);
	}
}
