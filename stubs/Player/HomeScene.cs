// Stand-in for the Home scene (a Unity scene file, not in the repository): its root objects with their real components
// as placeholders (missing serialized parts come as blanks), the references between the game's own components that
// the scene holds and the code needs, and the prefabs and data assets that its panels load or instantiate, with what
// the jobs read of them: rows, item templates, data entries, an input field's wiring, animator tables. Art stays blank.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NOVAStrikers;
using static Player.Scenes;

namespace Player
{
	public static class HomeScene
	{
		public static void Build()
		{
			GamePlayScene.ShipAndPets(); // the ships and pets that the home panel, the drones and a pilot's view show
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
			achievementList.Scroll = Set(achievementList.Scroll, achievementList.scrollRectOptimizer.GetComponent<ScrollRect>());
			ListArea(achievementList.Scroll);
			GameObject achievementListPanel = achievementList.gameObject;
			Resources.Add("Prefabs/AchievementList/PanelAchievementList", achievementListPanel); // the same list, as AchievementListManager loads it
			HomePanelController homePanel = Prefab<HomePanelController>("Scenes/PanelHome");
			BulletControler bullet = Resources.Load<BulletControler>("Bullet"); // the ships' bullet lists: one for each upgrade level
			foreach (IDPlayer id in Enum.GetValues(typeof(IDPlayer)))
				homePanel.listBullets.Add(new DataBulletList { idPlayer = id, listBullet = Enumerable.Repeat(bullet, 50).ToList() });
			homePanel.btnPowerUps = Children<Button>(homePanel.transform, "ButtonPowerUp", 8);
			homePanel.txtPowerUpQuantities = Children<Text>(homePanel.transform, "TextPowerUpQuantity", 8);
			homePanel.dronesPanelPrefab = Set(homePanel.dronesPanelPrefab, DronePanel().gameObject);
			homePanel.shipPanelPrefab = Set(homePanel.shipPanelPrefab, ShipPanel().gameObject);
			AbilitiesUpgradeController abilityPanel = Prefab<AbilitiesUpgradeController>("Scenes/PanelAbilities");
			abilityPanel.rowControllers = Children<AbilitiesUpgradeRowController>(abilityPanel.transform, "Row", 5).ToList();
			foreach (AbilitiesUpgradeRowController row in abilityPanel.rowControllers)
				row.imgLevels = Children<Image>(row.transform, "ImageLevel", 10); // levels 1 to 10
			AbilitiesUpgradeDetailController abilityDetail = Prefab<AbilitiesUpgradeDetailController>("Scenes/PanelAbilityUpgradeDetail");
			abilityDetail.gameObject.SetActive(false); // hidden until the abilities panel presents it
			abilityPanel.abilityUpgradeDetailPanelPrefab = Set(abilityPanel.abilityUpgradeDetailPanelPrefab, abilityDetail.gameObject);
			ElementChangeController elementPanel = Prefab<ElementChangeController>("Scenes/PanelElementChange");
			elementPanel.btnChanges = Children<Button>(elementPanel.transform, "ButtonChange", 5); // normal, fire, ice, lightning, dark
			abilityPanel.elementChangePanelPrefab = Set(abilityPanel.elementChangePanelPrefab, elementPanel.gameObject);
			homePanel.abilityPanelPrefab = Set(homePanel.abilityPanelPrefab, abilityPanel.gameObject);

			content.rootPanelController = Set(content.rootPanelController, leaderboard);
			// each list of rows lies inside its leaderboard's area, shown or hidden with it; the panel scrolls the list's
			// own ScrollRect, 700 of the screen's 1280 high, to the player's row
			leaderboard.scrollRectOptimizer.transform.SetParent(leaderboard.rectWeeklyLeaderboard, false);
			leaderboard.scrollRect = Set(leaderboard.scrollRect, leaderboard.scrollRectOptimizer.GetComponent<ScrollRect>());
			leaderboard.panelScrollTransform = Set(leaderboard.panelScrollTransform, ListArea(leaderboard.scrollRect));
			leaderboard.friendsLeaderboardscrollRectOptimizer.transform.SetParent(leaderboard.rectFriendsLeaderboard, false);
			leaderboard.friendsLeaderboardScrollRect = Set(leaderboard.friendsLeaderboardScrollRect, leaderboard.friendsLeaderboardscrollRectOptimizer.GetComponent<ScrollRect>());
			leaderboard.panelScrollTransformFriendsLeaderboard = Set(leaderboard.panelScrollTransformFriendsLeaderboard, ListArea(leaderboard.friendsLeaderboardScrollRect));
			leaderboard.topLeaderboardScrollRectOptimizer.transform.SetParent(leaderboard.rectTopLeaderboard, false);
			leaderboard.topLeaderboardScrollRect = Set(leaderboard.topLeaderboardScrollRect, leaderboard.topLeaderboardScrollRectOptimizer.GetComponent<ScrollRect>());
			leaderboard.panelScrollTransformTopLeaderboard = Set(leaderboard.panelScrollTransformTopLeaderboard, ListArea(leaderboard.topLeaderboardScrollRect));
			leaderboard.settingPanelPrefab = Set(leaderboard.settingPanelPrefab, SettingPanel().gameObject);
			leaderboard.homePanelPrefab = Set(leaderboard.homePanelPrefab, homePanel.gameObject);
			leaderboard.achievementListPanelPrefab = Set(leaderboard.achievementListPanelPrefab, achievementListPanel);
			leaderboard.dailyRewardPanelPrefab = Set(leaderboard.dailyRewardPanelPrefab, DailyRewardPanel().gameObject);
			LeaderboardPanels();
			home.contentNavigationController = Set(home.contentNavigationController, content);
			home.coinBuyPanel = Set(home.coinBuyPanel, coinPanel);
			home.diamondBuyPanel = Set(home.diamondBuyPanel, diamondPanel);
			home.achievementListPanelPrefab = Set(home.achievementListPanelPrefab, achievementListPanel);
			canvas.SetActive(true);
		}

		// A list's visible part: its ScrollRect's own area.
		static RectTransform ListArea(ScrollRect list)
		{
			RectTransform area = (RectTransform)list.transform;
			area.sizeDelta = new Vector2(720f, 700f);
			return area;
		}

		// The ship hangar: for each ship of the game's details, its name, description, bonus and price, its Buy and Use
		// buttons.
		static ShipPanelController ShipPanel()
		{
			ShipPanelController ships = Prefab<ShipPanelController>("Scenes/PanelShips");
			int count = GameInformationManager.Instance.pcDetails.Count;
			ships.txtNames = Children<Text>(ships.transform, "TextName", count);
			ships.txtDescriptions = Children<Text>(ships.transform, "TextDescription", count);
			ships.txtBonuses = Children<Text>(ships.transform, "TextBonus", count);
			ships.txtPrices = Children<Text>(ships.transform, "TextPrice", count);
			ships.btnBuys = Children<Button>(ships.transform, "ButtonBuy", count);
			ships.btnUses = Children<Button>(ships.transform, "ButtonUse", count);
			return ships;
		}

		// The settings: PauseController's sound and music buttons (each showing "on" or "off") and sensitivity.
		static SettingPanelController SettingPanel()
		{
			SettingPanelController settings = Prefab<SettingPanelController>("Scenes/PanelSettings");
			PauseController pause = settings.GetComponent<PauseController>();
			foreach (Transform buttons in new[] { pause.PanelButtonSound, pause.PanelButtonMusic })
			{
				string name = buttons == pause.PanelButtonSound ? "Sound" : "Music";
				Make("ButtonOn", buttons).AddComponent<Text>().text = name + " on";
				Make("ButtonOff", buttons).AddComponent<Text>().text = name + " off";
			}
			return settings;
		}

		// The daily reward panel holds a week of rewards, each with its Get button and its done mark.
		static DailyRewardPanelController DailyRewardPanel()
		{
			DailyRewardPanelController panel = Prefab<DailyRewardPanelController>("Scenes/PanelDailyReward");
			int[] gold = { 500, 1000, 1500, 2000, 3000, 4000 };
			panel.dailyRewards = gold.Select(value => new DailyReward { type = DailyReward.DailyRewardType.gold, value = value })
				.Concat(new[] { new DailyReward { type = DailyReward.DailyRewardType.diamond, value = 10 } }).ToArray();
			panel.btnGets = Children<Button>(panel.transform, "ButtonGet", 7);
			panel.imgCompleteds = Children<RectTransform>(panel.transform, "ImageCompleted", 7).Select(t => t.gameObject).ToArray();
			return panel;
		}

		// The panels that the leaderboard's managers load (Resources prefabs).
		static void LeaderboardPanels()
		{
			// last week's board as the game reads it: the top three, then the player's own row
			LeagueResultController result = Prefab<LeagueResultController>("Leaderboard/LeagueResults/PanelLeagueResults");
			result.listItems = Children<LeagueResultItemController>(result.transform, "Row", 4).ToList();
			// the leagues (a row each, copied from the list's template), and a league's prize for each group of ranks
			LeagueInformationController leagues = Prefab<LeagueInformationController>("Leaderboard/LeagueInfo/PanelLeagueInfo");
			leagues.dataLeagueList = Leagues();
			ListArea(leagues.scrollOptimizer.GetComponent<ScrollRect>());
			LeaguePrizeController prizes = Prefab<LeaguePrizeController>("Leaderboard/LeaguePrize/PanelLeaguePrize");
			Children<LeaguePrizeItemController>(prizes.panelItems.transform, "Prize", League.listPositions.Count);
			// a pilot's ship and drones, from the ship and pet data assets
			ViewCharacterController view = Prefab<ViewCharacterController>("Leaderboard/ViewCharacter/PanelViewCharacter");
			view.dataPlayerList = DataPlayerList.Instance;
			view.dataPetList = DataPetList.Instance;
			// the name field, its value-changed and end-edit events wired to the panel
			ChangeNameController changeName = Prefab<ChangeNameController>("Leaderboard/ChangeName/PanelChangeName");
			changeName.inputName.eventTarget = changeName;
			changeName.inputName.onValueChangedMethod = "OnValueChange";
			changeName.inputName.onEndEditMethod = "OnEndEdit";
		}

		// The data asset "ListLeague": the ten leagues, the weekly points that lead to each (Legends: from 120000 up) and
		// the prizes of the rank groups 1, 2, 3, 4-10, 11-30, 31-100: diamonds then minerals, times the league's number,
		// as the server stand-in holds them.
		static DataLeagueList Leagues()
		{
			int[] pointMin = { 0, 1000, 3000, 6000, 10000, 20000, 35000, 55000, 80000, 120000 };
			int[] prizes = { 30, 20, 10, 5000, 3000, 1000 };
			DataLeagueList leagues = DataLeagueList.Instance;
			if (leagues.list.Count == 0)
				leagues.list = pointMin.Select((min, i) => new League { typeLeague = (League.LeagueType)(i + 1), pointMin = min,
					pointMax = i + 1 < pointMin.Length ? pointMin[i + 1] - 1 : min,
					listPrizes = prizes.Select((value, group) => new League.Prize(new WSReward { type = group < 3 ? 1 : 0, value = value * (i + 1) })).ToList() }).ToList();
			return leagues;
		}

		// The drone hangar and the panels it opens, each drawing the drones from the pet data asset.
		static DronePanelController DronePanel()
		{
			DronePanelController drones = Prefab<DronePanelController>("Scenes/PanelDrones");
			drones.dataPlayerList = DataPlayerList.Instance;
			drones.dataPetList = DataPetList.Instance;
			DroneBuyPanelController buy = Prefab<DroneBuyPanelController>("Scenes/PanelDroneBuy");
			buy.dataPetList = DataPetList.Instance;
			drones.buyPanelPrefabs = Set(drones.buyPanelPrefabs, buy.gameObject);
			DroneDetailController detail = Prefab<DroneDetailController>("Scenes/PanelDroneDetail");
			detail.dataPetList = DataPetList.Instance;
			drones.detailPanelPrefabs = Set(drones.detailPanelPrefabs, detail.gameObject);
			// combining and fusing: a copy of the list's item template for each drone offered, then the confirm panel,
			// whose level-up clip ends hidden
			CombinePetController combine = Prefab<CombinePetController>("CombinePet/PanelCombine");
			Template<CombinePetItemController>(combine.PanelPets).dataPetList = DataPetList.Instance;
			CombinePetConfirmController combineConfirm = Prefab<CombinePetConfirmController>("CombinePetConfirm/PanelCombineConfirm");
			combineConfirm.dataPetList = DataPetList.Instance;
			combineConfirm.Anim.stateAfterTrigger["LevelUp"] = "Hide";
			FusePetController fuse = Prefab<FusePetController>("FusePet/PanelFuse");
			Template<FusePetItemController>(fuse.PanelPets).dataPetList = DataPetList.Instance;
			FusePetConfirmController fuseConfirm = Prefab<FusePetConfirmController>("FusePetConfirm/PanelFuseConfirm");
			fuseConfirm.dataPetList = DataPetList.Instance;
			fuseConfirm.Anim.stateAfterTrigger["LevelUp"] = "Hide";
			// the special skills that combining can give, a line each
			Transform skills = Prefab<Animator>("CombinePet/PanelPetSkills").transform;
			foreach (SpecialSkillDetail skill in GameInformationManager.Instance.specialSkillDetails)
				Make("TextSkill" + (int)skill.type, skills).AddComponent<Text>().text = skill.name + ": " + skill.description;
			return drones;
		}

		// A list's item template: its first child, hidden, that the list copies for each entry.
		static T Template<T>(Transform list) where T : Component
		{
			GameObject item = Make("Item", list);
			item.SetActive(false);
			return item.AddComponent<T>();
		}
	}
}
