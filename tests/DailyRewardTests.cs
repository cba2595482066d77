using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 11: the daily reward panel, opened from the Home leaderboard, with the day from the game server's GET /game/now.
public class DailyRewardTests : GameTest
{
	/// <summary>
	/// Each test gets its own free port, so tests don't run into one another's server.
	/// </summary>
	readonly int port = LoginTests.FreePort();
	readonly GameServer.Server server;
	readonly LeaderboardController board;
	// The game's day: the server's clock in Indochina time (UTC+7).
	readonly DateTime today = DateTime.UtcNow.AddHours(7).Date;

	public DailyRewardTests()
	{
		FacebookAPI.LogOut();
		server = GameServer.Server.Start(port);
		LoginTests.PointAt(port);
		board = LeaderboardTests.LogInToHome();
	}

	public override void Dispose()
	{
		server.Stop();
		base.Dispose();
	}

	// The panel as its button opens it, once the server's time came back (or failed).
	DailyRewardPanelController Open(DateTime lastReceived, int daysReceived)
	{
		PlayerSetting.Instance.lastReceiveDailyRewardDay = lastReceived;
		PlayerSetting.Instance.numberOfConsecutiveReceivedDay = daysReceived;
		board.OnClickButtonDailyReward();
		// The loading overlay goes once the server's time came back or failed; up to 30 s.
		Assert.True(Engine.RunUntil(() => !LoadingCanvas.Instance.IsShowing(), 30f));
		return board.dailyRewardPanel;
	}

	static int[] Claimable(DailyRewardPanelController panel)
	{
		// Seven days, indices 0-6; a day is claimable only when its button is both shown and
		// interactable.
		return Enumerable.Range(0, 7).Where(i => panel.btnGets[i].gameObject.activeSelf && panel.btnGets[i].interactable).ToArray();
	}

	// The first day's reward is the one to take; taking it pays it and marks the day.
	[Fact]
	public void FirstDayEnablesTheFirstRewardAndClaimAddsIt()
	{
		DailyRewardPanelController panel = Open(DateTime.MinValue, 0);
		Assert.Equal(new[] { 0 }, Claimable(panel));

		panel.OnButtonGetClickedAtIndex(0);
		Assert.Equal(500, PlayerSetting.Instance.gold);
		Assert.Equal("500", HomeScreenController.Instance.txtGold.text);
		Assert.Equal(1, PlayerSetting.Instance.numberOfConsecutiveReceivedDay);
		Assert.Equal(today, PlayerSetting.Instance.lastReceiveDailyRewardDay);
		Assert.True(panel.imgCompleteds[0].activeSelf);
		Assert.Empty(Claimable(panel));
	}

	// The next day gives the next reward (the seventh: diamonds); the same day none; a missed day, or a full week, starts over.
	[Fact]
	public void RewardDayFollowsTheDaysInARow()
	{
		// Last taken yesterday, 6 days in a row: day index 6, the seventh, is next.
		DailyRewardPanelController panel = Open(today.AddDays(-1), 6);
		Assert.Equal(new[] { 6 }, Claimable(panel));
		Assert.Equal(6, panel.imgCompleteds.Count(mark => mark.activeSelf));
		panel.OnButtonGetClickedAtIndex(6);
		Assert.Equal(10, PlayerSetting.Instance.diamond);

		panel.OnButtonBackClicked();
		// Already taken today: nothing to take.
		Assert.Empty(Claimable(Open(today, 7)));

		panel.OnButtonBackClicked();
		// Last taken two days ago breaks the run: back to day 0 and a count of 0.
		Assert.Equal(new[] { 0 }, Claimable(Open(today.AddDays(-2), 5)));
		Assert.Equal(0, PlayerSetting.Instance.numberOfConsecutiveReceivedDay);

		panel.OnButtonBackClicked();
		// A full week of 7 starts over at day 0 too.
		Assert.Equal(new[] { 0 }, Claimable(Open(today.AddDays(-1), 7)));
		Assert.Equal(0, PlayerSetting.Instance.numberOfConsecutiveReceivedDay);
	}

	// No server: the code's own "Can't connect to Time Server" alert, and no reward to take.
	[Fact]
	public void WithoutServerNoRewardAndCantConnectAlert()
	{
		// A fresh free port with nothing listening on it.
		LoginTests.PointAt(LoginTests.FreePort());
		DailyRewardPanelController panel = Open(today.AddDays(-1), 2);
		Assert.True(AlertPanel.instance.gameObject.activeSelf);
		Assert.Equal("Can't connect to Time Server", AlertPanel.instance.txtMessage.text);
		Assert.Empty(Claimable(panel));
	}
}
