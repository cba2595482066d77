// Stand-in for the game's scenes (Unity scene files, not in the repository): each builder makes the scene's root
// objects with their real components as placeholders (missing serialized parts come as blanks), plus the references
// between the game's own components that the scene holds and the code needs. Tests call Register() too.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Login", BuildLogin);
			Engine.RegisterScene("Home", BuildHome);
			Engine.RegisterScene("GamePlay", GamePlayScene.Build);
		}

		static void BuildLogin()
		{
			Make("Canvas", null).AddComponent<Canvas>();
			Make("LoginManager", null).AddComponent<LoginManager>();
		}

		static void BuildHome()
		{
			GamePlayScene.ShipAndPets(); // the ship and pets that the home panel shows
			GameObject camera = Make("Main Camera", null);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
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
			Prefab<NoticeBadgeController>("NoticeBadge"); // the UI prefab that the scene's NoticeBadge pool holds

			AchievementListController achievementList = Prefab<AchievementListController>("Scenes/PanelAchievementList");
			AchievementListItemController achievementRow = achievementList.scrollRectOptimizer.itemTemplate.GetComponent<AchievementListItemController>();
			achievementRow.listController = Set(achievementRow.listController, achievementList); // the row template's list
			GameObject achievementListPanel = achievementList.gameObject;
			HomePanelController homePanel = Prefab<HomePanelController>("Scenes/PanelHome");
			BulletControler bullet = Resources.Load<BulletControler>("Bullet"); // the ships' bullet lists: one for each upgrade level
			foreach (IDPlayer id in Enum.GetValues(typeof(IDPlayer)))
				homePanel.listBullets.Add(new DataBulletList { idPlayer = id, listBullet = Enumerable.Repeat(bullet, 50).ToList() });
			homePanel.btnPowerUps = Children<UnityEngine.UI.Button>(homePanel.transform, "ButtonPowerUp", 8);
			homePanel.txtPowerUpQuantities = Children<UnityEngine.UI.Text>(homePanel.transform, "TextPowerUpQuantity", 8);
			DronePanelController dronePanel = Prefab<DronePanelController>("Scenes/PanelDrones");
			dronePanel.dataPlayerList = DataPlayerList.Instance; // the ship and pet data assets it shows
			dronePanel.dataPetList = DataPetList.Instance;
			homePanel.dronesPanelPrefab = Set(homePanel.dronesPanelPrefab, dronePanel.gameObject);
			AbilitiesUpgradeController abilityPanel = Prefab<AbilitiesUpgradeController>("Scenes/PanelAbilities");
			abilityPanel.rowControllers = Children<AbilitiesUpgradeRowController>(abilityPanel.transform, "Row", 5).ToList();
			foreach (AbilitiesUpgradeRowController row in abilityPanel.rowControllers)
				row.imgLevels = Children<UnityEngine.UI.Image>(row.transform, "ImageLevel", 10); // levels 1 to 10
			ElementChangeController elementPanel = Prefab<ElementChangeController>("Scenes/PanelElementChange");
			elementPanel.btnChanges = Children<UnityEngine.UI.Button>(elementPanel.transform, "ButtonChange", 5); // normal, fire, ice, lightning, dark
			abilityPanel.elementChangePanelPrefab = Set(abilityPanel.elementChangePanelPrefab, elementPanel.gameObject);
			homePanel.abilityPanelPrefab = Set(homePanel.abilityPanelPrefab, abilityPanel.gameObject);

			content.rootPanelController = Set(content.rootPanelController, leaderboard);
			// each list of rows lies inside its leaderboard's area, shown or hidden with it
			leaderboard.scrollRectOptimizer.transform.SetParent(leaderboard.rectWeeklyLeaderboard, false);
			leaderboard.friendsLeaderboardscrollRectOptimizer.transform.SetParent(leaderboard.rectFriendsLeaderboard, false);
			leaderboard.topLeaderboardScrollRectOptimizer.transform.SetParent(leaderboard.rectTopLeaderboard, false);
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
			DailyRewardPanelController panel = Prefab<DailyRewardPanelController>("Scenes/PanelDailyReward");
			int[] gold = { 500, 1000, 1500, 2000, 3000, 4000 };
			panel.dailyRewards = gold.Select(value => new DailyReward { type = DailyReward.DailyRewardType.gold, value = value })
				.Concat(new[] { new DailyReward { type = DailyReward.DailyRewardType.diamond, value = 10 } }).ToArray();
			panel.btnGets = Children<UnityEngine.UI.Button>(panel.transform, "ButtonGet", 7);
			panel.imgCompleteds = Children<RectTransform>(panel.transform, "ImageCompleted", 7).Select(t => t.gameObject).ToArray();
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

		// n objects under the parent, each with a T: the rows, buttons and texts that the panel lays out.
		static T[] Children<T>(Transform parent, string name, int n) where T : Component
		{
			return Enumerable.Range(1, n).Select(i => Make(name + i, parent).AddComponent<T>()).ToArray();
		}

		// A prefab built in code (a Resources asset, outside the scene) with its component.
		static T Prefab<T>(string path) where T : Component
		{
			GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), null);
			Resources.Add(path, go);
			return go.AddComponent<T>();
		}

		// A reference the scene holds, in place of the blank that the placeholder put there.
		internal static T Set<T>(T blank, T value) where T : Object
		{
			Object.DestroyImmediate(blank is Component ? ((Component)(Object)blank).gameObject : (Object)blank);
			return value;
		}
	}
}
