// Stand-in for the game's scenes (Unity scene files, not in the repository): each builder makes the scene's root
// objects with their real components as placeholders (missing serialized parts come as blanks), plus the references
// between the game's own components that the scene holds and the code needs. Tests call Register() too.
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Login", BuildLogin);
			Engine.RegisterScene("Home", BuildHome);
			// GamePlay: its builder comes with the game-play issue: Engine.RegisterScene("GamePlay", BuildGamePlay);
		}

		static void BuildLogin()
		{
			Make("Canvas", null).AddComponent<Canvas>();
			Make("LoginManager", null).AddComponent<LoginManager>();
		}

		static void BuildHome()
		{
			GameObject canvas = Make("Canvas", null);
			canvas.SetActive(false);
			canvas.AddComponent<Canvas>();
			PanelNavigationController content = Make("Content", canvas.transform).AddComponent<PanelNavigationController>();
			LeaderboardController leaderboard = Make("PanelLeaderboard", content.transform).AddComponent<LeaderboardController>();
			BuyCoinController coinPanel = Make("PanelBuyCoin", content.transform).AddComponent<BuyCoinController>();
			BuyDiamondController diamondPanel = Make("PanelBuyDiamond", content.transform).AddComponent<BuyDiamondController>();
			coinPanel.gameObject.SetActive(false);
			diamondPanel.gameObject.SetActive(false);
			HomeScreenController home = Make("HomeScreen", canvas.transform).AddComponent<HomeScreenController>();

			GameObject achievementListPanel = Prefab<AchievementListController>("PanelAchievementList").gameObject;
			HomePanelController homePanel = Prefab<HomePanelController>("PanelHome");
			homePanel.dronesPanelPrefab = Set(homePanel.dronesPanelPrefab, Prefab<DronePanelController>("PanelDrones").gameObject);
			homePanel.abilityPanelPrefab = Set(homePanel.abilityPanelPrefab, Prefab<AbilitiesUpgradeController>("PanelAbilities").gameObject);

			content.rootPanelController = Set(content.rootPanelController, leaderboard);
			leaderboard.homePanelPrefab = Set(leaderboard.homePanelPrefab, homePanel.gameObject);
			leaderboard.achievementListPanelPrefab = Set(leaderboard.achievementListPanelPrefab, achievementListPanel);
			leaderboard.dailyRewardPanelPrefab = Set(leaderboard.dailyRewardPanelPrefab, DailyRewardPanel().gameObject);
			home.contentNavigationController = Set(home.contentNavigationController, content);
			home.coinBuyPanel = Set(home.coinBuyPanel, coinPanel);
			home.diamondBuyPanel = Set(home.diamondBuyPanel, diamondPanel);
			home.achievementListPanelPrefab = Set(home.achievementListPanelPrefab, achievementListPanel);
			canvas.SetActive(true);
		}

		// The daily reward panel holds a week of rewards, each with its Get button and its done mark.
		static DailyRewardPanelController DailyRewardPanel()
		{
			DailyRewardPanelController panel = Prefab<DailyRewardPanelController>("PanelDailyReward");
			int[] gold = { 500, 1000, 1500, 2000, 3000, 4000 };
			panel.dailyRewards = new DailyReward[7];
			panel.btnGets = new UnityEngine.UI.Button[7];
			panel.imgCompleteds = new GameObject[7];
			for (int i = 0; i < 7; i++)
			{
				panel.dailyRewards[i] = i < 6 ? new DailyReward { type = DailyReward.DailyRewardType.gold, value = gold[i] }
					: new DailyReward { type = DailyReward.DailyRewardType.diamond, value = 10 };
				panel.btnGets[i] = Make("ButtonGet" + (i + 1), panel.transform).AddComponent<UnityEngine.UI.Button>();
				panel.imgCompleteds[i] = Make("ImageCompleted" + (i + 1), panel.transform);
			}
			return panel;
		}

		// A scene object: a placeholder with a RectTransform, under the parent.
		static GameObject Make(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.isPlaceholder = true;
			go.AddComponent<RectTransform>();
			go.transform.SetParent(parent, false);
			return go;
		}

		// A prefab built in code (a Resources asset, outside the scene) with its panel component.
		static T Prefab<T>(string name) where T : Component
		{
			GameObject go = Make(name, null);
			Resources.Add("Scenes/" + name, go);
			return go.AddComponent<T>();
		}

		// A reference the scene holds, in place of the blank that the placeholder put there.
		static T Set<T>(T blank, T value) where T : Object
		{
			Object.DestroyImmediate(blank is Component ? ((Component)(Object)blank).gameObject : (Object)blank);
			return value;
		}
	}
}
