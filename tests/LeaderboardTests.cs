using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 6-10: the Home landing leaderboards, league results, league information, pilots and the player's name, with the
// scores that the game server stand-in (a loopback port of each test's own) ranks.
public class LeaderboardTests : GameTest
{
	readonly GameServer.Server server;

	public LeaderboardTests()
	{
		// Logged out so each test logs in afresh against its own server.
		FacebookAPI.LogOut();
		// A free port for each test, so the servers of tests run one after another do not clash.
		int port = LoginTests.FreePort();
		server = GameServer.Server.Start(port);
		// The web calls go to this test's server from here on.
		LoginTests.PointAt(port);
	}

	public override void Dispose()
	{
		// The server stops before the base resets the engine and deletes the folder.
		server.Stop();
		base.Dispose();
	}

	// Another pilot logs in and plays a run this week.
	static void Rival(string accessToken, int score, int shipId = 0, int bulletLevel = 0, int droneId = 0, int droneLevel = 0)
	{
		string token = null;
		bool done = false;
		// The token arrives in the callback; a null token keeps the wait below going until its 30
		// s run out.
		WebserviceHelper.Instance.Login(accessToken, (ok, error, response) => token = response.token);
		Assert.True(Engine.RunUntil(() => token != null, 30f));
		WebserviceHelper.Instance.SubmitScore(token, score.ToString(), "0", "0", shipId.ToString(), bulletLevel.ToString(),
			droneId.ToString(), droneLevel.ToString(), "0", "0", (ok, error, response) => done = true);
		Assert.True(Engine.RunUntil(() => done, 30f));
	}

	// The player logs in from the Login screen; Home's weekly leaderboard is shown.
	internal static LeaderboardController LogInToHome()
	{
		Application.LoadLevel("Login");
		// One step so the Login scene's objects exist before its button is clicked.
		Engine.Step();
		Player.Program.Click("LoginManager.OnButtonLoginClicked", new string[0]);
		// Logged in once the leaderboard has rows, within 30 s.
		Assert.True(Engine.RunUntil(() => Rows().Length > 0, 30f));
		return Object.FindObjectOfType<LeaderboardController>();
	}

	static void SubmitMyScore(int score)
	{
		bool done = false;
		WebserviceHelper.Instance.SubmitScore(TempDataManager.Instance.loginResponse.token, score.ToString(), "0", "0", "0", "0",
			"0", "0", "0", "0", (ok, error, response) => done = true);
		Assert.True(Engine.RunUntil(() => done, 30f));
	}

	// The rows shown: "rank. name score Pts".
	static string[] Rows()
	{
		return Object.FindObjectsOfType<LeaderboardItemController>().Select(row => row.textName.text + " " + row.textScore.text).ToArray();
	}

	// Job 6: weekly league rows with the league name and the time left, then friends, then global.
	[Fact]
	public void ChangeLeagueGoesFromWeeklyToFriendsToGlobal()
	{
		Rival("rival", 5000);
		LeaderboardController board = LogInToHome();
		// The rival, first in, is Pilot 1; the player, in second, is Pilot 2 with 0 points.
		Assert.Equal(new[] { "1. Pilot 1 5000 Pts", "2. Pilot 2 0 Pts" }, Rows());
		Assert.Equal("BEGINNERS", board.textLeague.text);
		TimeSpan left = TempDataManager.Instance.weeklyLeaderboardEndDate - DateTime.Now;
		// The week's end lies within the next 7 days.
		Assert.InRange(left, TimeSpan.Zero, TimeSpan.FromDays(7));
		Assert.True(Engine.RunUntil(() => board.textTime.text != ""));
		// Days, then hours, minutes and seconds, each as two digits.
		Assert.Matches(@"^\d Day\(s\) \d\dh \d\dm \d\ds$", board.textTime.text);
		Assert.StartsWith(left.Days + " Day(s) ", board.textTime.text);

		board.OnClickButtonChangeLeague();
		Assert.True(Engine.RunUntil(() => board.textLeague.text == "FRIENDS", 30f));
		Assert.Equal(new[] { "1. Pilot 2 0 Pts" }, Rows());

		board.OnClickButtonChangeLeague();
		Assert.True(Engine.RunUntil(() => board.textLeague.text == "GLOBAL", 30f));
		Assert.Equal(new[] { "1. Pilot 1 5000 Pts" }, Rows());
	}

	// Job 6: the weekly list shows a few rows at a time; it is scrolled to the player's own row, the last of twelve.
	[Fact]
	public void WeeklyBoardScrollsToThePlayersRow()
	{
		// Eleven rivals, 1100 down to 100, so the player's 50 comes twelfth.
		for (int score = 1100; score > 0; score -= 100)
			Rival("rival" + score, score);
		LogInToHome();
		SubmitMyScore(50);
		Application.LoadLevel("Home");
		Assert.True(Engine.RunUntil(() => Rows().Contains("12. Pilot 12 50 Pts"), 30f));
		// The top row scrolled out of the shown rows.
		Assert.DoesNotContain("1. Pilot 1 1100 Pts", Rows());
	}

	// Job 7: in a new week, last week's result shows the player's prize; claiming adds it, once: the weekly board shown
	// again doesn't bring it back. When that week ends with Home open, its result shows on the same panel and pays once.
	[Fact]
	public void LastWeekResultShowsThePrizeAndClaimAddsIt()
	{
		Rival("a", 4000);
		Rival("b", 1500);
		LogInToHome();
		SubmitMyScore(3000);
		// The server's clock a week back, so c's score goes into the week before.
		server.clockShift = TimeSpan.FromDays(-7);
		Rival("c", 3500); // the week before: c plays in a's and the player's next league

		// A week on: the week the player played is now last week, and its result is due.
		server.clockShift = TimeSpan.FromDays(7);
		Application.LoadLevel("Home");
		LeagueResultController result = null;
		Assert.True(Engine.RunUntil(() => (result = Object.FindObjectOfType<LeagueResultController>()) != null, 30f));
		Assert.Equal("BEGINNERS", result.textLeague.text);
		Assert.Equal("Your Reward: 20 Diamonds", result.textReward.text);
		// the top three, then the player's own row again
		Assert.Equal(new[] { "1 Pilot 1 4000 Pts", "2 Pilot 3 3000 Pts", "3 Pilot 2 1500 Pts", "2 Pilot 3 3000 Pts" },
			result.listItems.Select(row => row.textRank.text + " " + row.textName.text + " " + row.textScore.text));

		result.OnClickButtonClaim();
		Assert.Equal(20, PlayerSetting.Instance.diamond);
		Assert.Equal("20", HomeScreenController.Instance.txtCrystal.text);

		LeaderboardController board = Object.FindObjectOfType<LeaderboardController>();
		// Friends, Global and back to Weekly: the weekly board shown again.
		foreach (var state in new[] { LeaderboardController.LeaderBoardState.Friends, LeaderboardController.LeaderBoardState.Global, LeaderboardController.LeaderBoardState.Weekly })
		{
			board.OnClickButtonChangeLeague();
			Assert.True(Engine.RunUntil(() => board.currentState == state, 30f));
		}
		Engine.RunSeconds(1f);
		// Claimed once, the result stays hidden when the weekly board comes back.
		Assert.True(result.mecanim.hidden);
		Assert.Equal(20, PlayerSetting.Instance.diamond);

		Rival("a", 5000);
		Rival("c", 4000);
		SubmitMyScore(4500);
		// Two weeks on: the week of these scores has ended on the server.
		server.clockShift = TimeSpan.FromDays(14);
		// The countdown running out brings the result up on the panel already open.
		TempDataManager.Instance.weeklyLeaderboardEndDate = DateTime.Now; // the week's countdown runs out
		Assert.True(Engine.RunUntil(() => !result.mecanim.hidden, 30f));
		Assert.Equal("Your Reward: 60 Diamonds", result.textReward.text);
		result.OnClickButtonClaim();
		// 20 + 60 = 80, paid once.
		Assert.Equal(80, PlayerSetting.Instance.diamond);
		Assert.True(result.mecanim.hidden);
	}

	// Job 7: a better rank than at the last visit shows the pilot just overtaken; the first visit shows nothing.
	[Fact]
	public void BetterRankShowsThePilotOvertaken()
	{
		Rival("a", 3000);
		Rival("b", 2000);
		LogInToHome();
		// The first visit stores rank 3 and shows no rank change.
		Assert.True(Engine.RunUntil(() => PlayerSetting.Instance.lastLeagueRank == 3));
		Assert.Null(Object.FindObjectOfType<RankChangedController>());

		// 2500 passes b's 2000: rank 3 to 2.
		SubmitMyScore(2500);
		Application.LoadLevel("Home");
		RankChangedController shown = null;
		Assert.True(Engine.RunUntil(() => (shown = Object.FindObjectOfType<RankChangedController>()) != null, 30f));
		Assert.Equal("2", shown.playerItem.textRank.text);
		Assert.Equal("2500 Pts", shown.playerItem.textScore.text);
		// b, overtaken, is now third.
		Assert.Equal("Pilot 2", shown.characterItem.textName.text);
		Assert.Equal("3", shown.characterItem.textRank.text);
		Assert.Equal(2, PlayerSetting.Instance.lastLeagueRank);
		Engine.RunSeconds(2f);
		// The panel stays open for as long as it is not closed.
		Assert.NotNull(shown); // until closed
		shown.OnClickButtonClose();
		// The panel's object is destroyed once closed.
		Assert.True(Engine.RunUntil(() => shown == null));
	}

	// Job 8: the league button lists the leagues; a league's view opens its prize table, as the server pays it.
	[Fact]
	public void LeagueInformationOpensThePrizeTable()
	{
		LogInToHome().OnClickButtonLeague();
		LeagueInformationItemController row = null;
		Assert.True(Engine.RunUntil(() => (row = Object.FindObjectsOfType<LeagueInformationItemController>().FirstOrDefault(r => r.textName.text == "Apprentices")) != null));
		Assert.Equal("1000 ~ 2999 Pts", row.textPoints.text);

		row.OnClickButtonView();
		LeaguePrizeController table = LeaguePrizeManager.Controller;
		Assert.True(Engine.RunUntil(() => table.gameObject.activeSelf));
		Assert.Equal("APPRENTICES", table.textName.text);
		LeaguePrizeItemController[] items = table.panelItems.transform.GetComponentsInChildren<LeaguePrizeItemController>();
		Assert.Equal(new[] { "1", "2", "3", "4 ~ 10", "11 ~ 30", "31 ~ 100" }, items.Select(item => item.textPosition.text));
		Assert.Equal(new[] { "60", "40", "20", "10000", "6000", "2000" }, items.Select(item => item.textPrize.text));
		Assert.True(items[0].imageDiamond.gameObject.activeSelf && !items[0].imageCoin.gameObject.activeSelf);
		Assert.True(items[5].imageCoin.gameObject.activeSelf && !items[5].imageDiamond.gameObject.activeSelf);
	}

	// Job 9: a row's view button shows that pilot's ship, bullet level and drones (the ListPlayers/ListPet data).
	[Fact]
	public void ViewShowsThePilotsShipAndDrones()
	{
		Rival("rival", 5000, (int)IDPlayer.pc02, 7, (int)NameOfPet.pet005, 4);
		LogInToHome();
		ViewCharacterController view = ViewCharacterManager.Controller;
		Object.FindObjectsOfType<LeaderboardItemController>().First(row => !row.player.isUser).OnClickButtonView();
		Assert.True(view.gameObject.activeSelf);
		// No second drone: its level text is null and its panel empty.
		Assert.Equal(new[] { "Pilot 1", "5000", "Beginners", "7", "4", null },
			new[] { view.textName.text, view.textScore.text, view.textLeague.text, view.textLevelCharacter.text, view.textLevelPetA.text, view.textLevelPetB.text });
		Assert.Equal(1, view.panelCharacter.childCount);
		Assert.Equal(1, view.panelPetA.childCount);
		Assert.Equal(0, view.panelPetB.childCount);
	}

	// Job 10: the row's Edit opens the name panel; a typed name and OK set it and the row shows it; empty changes nothing.
	[Fact]
	public void EditSetsATypedNameAndTheRowShowsIt()
	{
		LogInToHome();
		LeaderboardItemController mine = Object.FindObjectsOfType<LeaderboardItemController>().First(row => row.player.isUser);
		mine.OnClickButtonEdit();
		ChangeNameController panel = ChangeNameManager.Controller;
		Assert.True(panel.gameObject.activeInHierarchy);
		Player.Program.Type("");
		// OK is off while the name is empty; clicking it anyway changes nothing.
		Assert.False(panel.buttonOk.interactable);
		panel.OnClickButtonOk();
		Assert.False(PlayerSetting.Instance.isNameChanged);

		Player.Program.Type("Ace");
		Assert.True(panel.buttonOk.interactable);
		panel.OnClickButtonOk();
		Assert.True(Engine.RunUntil(() => mine.textName.text == "1. Ace"));
		Assert.Equal("Ace", PlayerSetting.Instance.playerName);
	}
}
