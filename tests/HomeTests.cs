using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HomeTests : GameTest
{
	static double Now()
	{
		return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	[Fact]
	public void HomeShowsMoneyAndRegainsAp()
	{
		PlayerSetting.Instance.gold = 1234;
		PlayerSetting.Instance.diamond = 56;
		PlayerSetting.Instance.AP = 2;
		PlayerSetting.Instance.lastGainAPTime = Now() - 3 * PlayerSetting.timeFor1AP - 5;
		HomeScreenController home = LoadHome();

		Assert.Equal("1234", home.txtGold.text);
		Assert.Equal("56", home.txtCrystal.text);
		Assert.Equal(5, PlayerSetting.Instance.AP);
		Assert.InRange(Now() - PlayerSetting.Instance.lastGainAPTime, 4, 7); // the time towards the next AP is kept
	}

	[Fact]
	public void ApRegainStopsAtMaxAndStopsTheClock()
	{
		PlayerSetting.Instance.AP = 5;
		PlayerSetting.Instance.lastGainAPTime = Now() - 10 * PlayerSetting.timeFor1AP;
		LoadHome();

		Assert.Equal(PlayerSetting.Instance.maxAP, PlayerSetting.Instance.AP);
		Assert.Equal(0, PlayerSetting.Instance.lastGainAPTime);
	}

	[Fact]
	public void PushAndPopPanelsRunTheirHooks()
	{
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
		Assert.False(home.playerManager.gameObject.activeSelf); // willMoveToPanelController hides the ship off the home panel

		PlayerSetting.Instance.GetAchievementWithId("2").ReceiveReward();
		list.OnClickButtonBack();
		Assert.True(leaderboard.gameObject.activeInHierarchy);
		Assert.False(list.gameObject.activeInHierarchy);
		Assert.Null(list.panelNavigationController);
		Assert.False(NoticeBadgeController.IsShowingBadgeForPanel(achievementButton)); // PanelDidAppear again
	}

	// The name panel's field, as the player types into it, keeps 25 letters.
	[Fact]
	public void TypedNameIsCutTo25Letters()
	{
		LoadHome();
		ChangeNameManager.DoShow();
		Player.Program.Type(new string('x', 30));
		Assert.Equal(25, ChangeNameManager.Controller.inputName.text.Length);
	}
}
