/*
 * Checks the achievement flow: claiming a finished achievement from the list and its details
 * panel, the progress shown for an unfinished one, the upgrade toast opening the list on home, and
 * which completions a new running value queues. The tests set progress directly on
 * PlayerSetting.Instance's achievements, open panels through the controllers and managers, and
 * most run Engine frames or seconds before checking text, active state and gold.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	/// <summary>
	/// Looks an achievement up by its id, so a test can set its progress before a panel shows it
	/// and read its state afterwards.
	/// </summary>
	static AchievementDetailInfo Achievement(string id)
	{
		return PlayerSetting.Instance.GetAchievementWithId(id);
	}

	[Fact]
	public void ClaimFromTheListPaysTheRewardOnce()
	{
		HomeScreenController home = LoadHome();
		Achievement("2").valueInfo.currentValue = 3; // "Welcome to the game": play 3 times, +3000 Mineral
		Object.FindObjectOfType<LeaderboardController>().OnClickButtonAchievement();
		Engine.RunFrames(2);

		// The row is found by its name rather than its position, since the list is sorted again
		// once an achievement is claimed.
		AchievementListItemController row = System.Array.Find(Object.FindObjectsOfType<AchievementListItemController>(), r => r.TextName.text == "Welcome to the game");
		Assert.True(row.ButtonReceive.gameObject.activeSelf);
		row.OnClickButtonReceive();
		AchievementDetailsController details = AchievementDetailsManager.Controller;
		Engine.RunSeconds(1f);
		Assert.True(details.gameObject.activeInHierarchy); // until Receive or close
		Assert.Equal("100%", details.TextProgress.text);
		Assert.True(details.ButtonReceive.interactable);
		// Receive is clicked twice in a row; gold must then be 3000, the reward of achievement 2,
		// so the second click must pay nothing.
		details.OnClickButtonReceve();
		details.OnClickButtonReceve();
		Engine.RunFrames(2);

		Assert.True(Achievement("2").isReceived);
		Assert.Equal(3000, PlayerSetting.Instance.gold);
		Assert.Equal("3000", home.txtGold.text);
		Assert.False(details.gameObject.activeInHierarchy);
		Assert.NotEqual("Welcome to the game", row.TextName.text); // the list is sorted again: claimed ones go last
	}

	[Fact]
	public void UnfinishedAchievementShowsProgressAndCannotBeClaimed()
	{
		LoadHome();
		Achievement("2").valueInfo.currentValue = 1;
		AchievementDetailsManager.DoShow(Achievement("2"));

		// A current value of 1 against the target of 3 is a third, shown as 33%.
		Assert.Equal("33%", AchievementDetailsManager.Controller.TextProgress.text);
		Assert.Equal("10 Pts", AchievementDetailsManager.Controller.TextScoreValue.text);
		// An unfinished achievement's Receive button must not be clickable.
		Assert.False(AchievementDetailsManager.Controller.ButtonReceive.interactable);
	}

	[Fact]
	public void UpgradeToastOpensTheAchievementListOnHome()
	{
		HomeScreenController home = LoadHome();
		LeaderboardController leaderboard = Object.FindObjectOfType<LeaderboardController>();
		AchievementNotificationManager.DoShow();
		Assert.True(AchievementNotificationManager.Instance.Controller.gameObject.activeInHierarchy);

		AchievementNotificationManager.DoShowAchievementUpgrade("Hot Blood Killer");
		AchievementNotificationUpgradeController toast = AchievementNotificationManager.ControllerUpgrade;
		Assert.True(toast.gameObject.activeInHierarchy);
		Assert.Equal("Hot Blood Killer", toast.TextAchievementName.text);
		// Clicking the toast must show home's achievement list, driven by home's own content
		// navigation controller, and hide the leaderboard.
		toast.Onclick();

		Assert.True(home.achievementListPanel.gameObject.activeInHierarchy);
		Assert.Same(home.contentNavigationController, home.achievementListPanel.panelNavigationController);
		Assert.False(leaderboard.gameObject.activeInHierarchy);
	}

	[Fact]
	public void NewRunningCountQueuesOnlyNewlyCompletedAchievements()
	{
		// A fresh queue, so it holds only what the calls below complete.
		TempDataManager.Instance.listAchievementCompleteInGamePlay = new List<AchievementDetailInfo>();
		List<AchievementDetailInfo> bulletLevels = PlayerSetting.Instance.achievementDetailInfo.FindAll(a => a.valueInfo.type == AchievementValueInfo.AchivementValueType.levelOfBullet);
		Assert.Equal(3, bulletLevels.Count); // targets 5, 14, 50

		// A value of 4 is below every target, so nothing is queued.
		TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.levelOfBullet, 4);
		Assert.Empty(TempDataManager.Instance.listAchievementCompleteInGamePlay);
		TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.levelOfBullet, 5);
		TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.levelOfBullet, 6);
		TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.levelOfBullet, 14);

		// Only targets 5 and 14 are queued, each once and in order: the value 6 does not queue
		// target 5 again, and target 50 is never reached.
		Assert.Equal(new[] { 5f, 14f }, TempDataManager.Instance.listAchievementCompleteInGamePlay.ConvertAll(a => a.valueInfo.valueTarget));
		// Every bullet-level achievement holds 14, the last value given, not a sum (4 + 5 + 6 + 14
		// would be 29).
		Assert.All(bulletLevels, a => Assert.Equal(14f, a.valueInfo.currentValue));
		// Achievement 2 is of another type, so its progress stays 0.
		Assert.Equal(0f, Achievement("2").valueInfo.currentValue);
	}
}
