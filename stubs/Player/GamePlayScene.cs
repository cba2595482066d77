// Stand-in for the GamePlay scene (a Unity scene file, not in the repository): its root objects with their real
// components as placeholders (missing serialized parts come as blanks), the references between the game's own
// components that the scene holds and the code needs, the prefabs it holds (bosses, boss waves) and the pause panel.
// The ship and the equipped pets that the data assets "ListPlayers" and "ListPet" would hold are built when missing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class GamePlayScene
	{
		public static void Build()
		{
			var roots = new List<GameObject>(); // built inactive, woken together once their references are set
			GameObject camera = Make("Main Camera", null, roots);
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 0f, -10f);
			camera.AddComponent<Camera>();
			camera.AddComponent<ShakeController>();

			// the background first: its Start is over before GamePlayManager.Start sets its speed
			Make("BackgroundManager", null, roots).AddComponent<BackgroundManager>();
			BackgroundController background = Make("Background", null, roots).AddComponent<BackgroundController>();
			// two looks of each kind: a new stage changes to another one (SetRandomBg, SetUpChangeStyleBg)
			background.listBgNormal = Backgrounds("Normal");
			background.listBgAdvance = Backgrounds("Advance");
			background.listBgHell = Backgrounds("Hell");

			GameObject canvas = Make("Canvas", null, roots);
			canvas.AddComponent<Canvas>();
			ScreenManager screens = Make("ScreenManager", null, roots).AddComponent<ScreenManager>();
			screens.tutorialScreen = Scenes.Set(screens.tutorialScreen, Hidden<TutorialController>("TutorialScreen", canvas).gameObject);
			screens.winScreen = Scenes.Set(screens.winScreen, Hidden<WinScreenControler>("WinScreen", canvas));
			screens.loseScreen = Scenes.Set(screens.loseScreen, Hidden<LoseScreenControler>("LoseScreen", canvas));
			// the pause panel (PauseManager loads it): its sound and music buttons show "on" or "off"
			PauseController pause = Prefab("Prefabs/PauseScreen/PanelPause").AddComponent<PauseController>();
			foreach (Transform buttons in new[] { pause.PanelButtonSound, pause.PanelButtonMusic })
			{
				Make("ButtonOn", buttons);
				Make("ButtonOff", buttons);
			}

			// the boss warning and the results panel, with the states that their animator controllers reach by themselves
			Prefab("Prefabs/BossWarning/PanelWarning").AddComponent<BossWarningController>().AnimForeground.stateAfterTrigger["Show"] = "Foreground Hide";
			Prefab("Prefabs/Results/PanelResult").AddComponent<ResultsController>().AnimResult.stateAfterTrigger["Show"] = "Pet Show";

			GamePlayManager game = Make("GamePlayManager", null, roots).AddComponent<GamePlayManager>();
			// the boss ratings, best first (BossLeaderController, WinScreenControler and BossResultManager index them)
			string[] rateNames = { "SSS", "SS", "S", "A", "B", "C" };
			game.killBossInfo.ratingKillBossInfo = rateNames.Select((rateName, i) => new RatingKillBossInfo { rateName = rateName, scorePercentBonus = 0.5f - 0.1f * i }).ToArray();
			screens.winScreen.imageRating = rateNames.Select(rateName => Resources.Load<Sprite>("Ratings/" + rateName)).ToArray();

			WaveManagerControler waves = Make("WaveManager", null, roots).AddComponent<WaveManagerControler>();
			waves.monsterManagerControler = Scenes.Set(waves.monsterManagerControler, Make("MonsterManager", waves.transform).AddComponent<MonsterManagerControler>());
			waves.meteorManagerControler = Scenes.Set(waves.meteorManagerControler, Make("MeteorManager", waves.transform).AddComponent<MeteorManagerControler>());
			BossManagerControler bosses = Make("BossManager", waves.transform).AddComponent<BossManagerControler>();
			waves.bossManagerControler = Scenes.Set(waves.bossManagerControler, bosses);
			BossPrefabs.Build(bosses);

			GameObject player = Make("PcPlayerManager", null, roots);
			player.transform.position = new Vector3(0f, -6f, 0f); // where the ship flies
			player.AddComponent<PcPlayerManager>();
			Make("ConsumableItemManager", null, roots).AddComponent<ConsumableItemManager>();
			Make("ItemManager", null, roots).AddComponent<ItemManager>();
			Make("EffectManager", null, roots).AddComponent<EffectManager>();
			Make("ExplosionManager", null, roots).AddComponent<ExplosionManager>();

			ShipAndPets();
			List<AudioClip> playback = DataAudioList.Instance.listAudioInGamePlay.playback; // GamePlayManager.Start plays one
			if (playback.Count == 0)
				playback.Add(Resources.Load<AudioClip>("Sounds/Playback"));

			foreach (GameObject root in roots)
				root.SetActive(true);
		}

		// The ships and pets of the data assets "ListPlayers" and "ListPet", which are not in the repository: their
		// prefabs are built when missing. (Home shows the same ships and pets.)
		public static void ShipAndPets()
		{
			foreach (IDPlayer ship in Enum.GetValues(typeof(IDPlayer)))
				if (!DataPlayerList.Instance.listPlayer.Exists(p => p != null && p.idPlayer == ship))
					DataPlayerList.Instance.listPlayer.Add(Ship(ship));
			foreach (NameOfPet pet in Enum.GetValues(typeof(NameOfPet)))
				if (pet != NameOfPet.none && !DataPetList.Instance.listPetController.Exists(p => p != null && p.nameOfPet == pet))
					DataPetList.Instance.listPetController.Add(Pet(pet));
		}

		// The ship prefab: its controller, a gun with a bullet for each upgrade level, the check collider, the pet slots.
		static PcPlayerControler Ship(IDPlayer id)
		{
			string number = id.ToString().Substring(2);
			GameObject go = Prefab("Prefabs/Ships/PcPlayer" + number);
			var ship = (PcPlayerControler)go.AddComponent(typeof(PcPlayerControler).Assembly.GetType("PcPlayer" + number + "Controller"));
			ship.idPlayer = id;
			Make("CheckCollider", go.transform).AddComponent(typeof(PcPlayerControler).Assembly.GetType("PcPlayer" + number + "CheckCollider"));
			Transform slots = Make("PetSlots", go.transform).transform;
			Make("SlotLeft", slots).transform.localPosition = new Vector3(-1.5f, -0.5f, 0f);
			Make("SlotRight", slots).transform.localPosition = new Vector3(1.5f, -0.5f, 0f);

			GunNormalControler gun = ship.gun.AddComponent<GunNormalControler>();
			gun.bulletType = BulletTypes(Bullet("Bullet", "BulletOfPlayer"));
			gun.speedOfBullet = 20f;
			gun.timeDelayToShot = 0.2f;
			gun.rangeShot = 20f;
			gun.numBulletPerShot = 1;
			return ship;
		}

		// A bullet prefab: its body tagged as whose bullet it is, with its collider and the point where a hit shows.
		static GameObject Bullet(string path, string tag)
		{
			BulletControler bullet = Resources.Load<BulletControler>(path);
			if (bullet.body.tag != tag)
			{
				bullet.body.tag = tag;
				bullet.body.AddComponent<Collider2D>();
				Make("PosOfEffectHit", bullet.body.transform);
			}
			return bullet.gameObject;
		}

		// A gun's bullet for each upgrade level (1 to 50), the same bullet in every element.
		static BulletType[] BulletTypes(GameObject bullet)
		{
			return Enumerable.Range(1, 50).Select(level => new BulletType {
				bulletElementSprite = new ElementSprite { normal = bullet, fire = bullet, ice = bullet, lightning = bullet, dark = bullet },
				damage = 10f * level, armorPierceDamage = 1f }).ToArray();
		}

		// The pet prefab: its controller and a gun under "Guns".
		static PetControler Pet(NameOfPet name)
		{
			Type type = typeof(PetControler).Assembly.GetTypes().First(t => t.BaseType == typeof(PetControler) && t.Name.StartsWith("Pet" + name.ToString().Substring(3)));
			GameObject go = Prefab("Prefabs/Pets/Pet" + name.ToString().Substring(3));
			Make("Gun", Make("Guns", go.transform).transform).AddComponent<GunNormalControler>().bulletType = BulletTypes(Bullet("Bullets/PetBullet", "BulletOfPet"));
			var pet = (PetControler)go.AddComponent(type);
			pet.nameOfPet = name;
			return pet;
		}

		static List<StyleBackground> Backgrounds(string kind)
		{
			return Enumerable.Range(1, 2).Select(i => new StyleBackground { sprite = Resources.Load<Sprite>("Backgrounds/" + kind + i) }).ToList();
		}

		// A screen on the Canvas, hidden until the game shows it.
		static T Hidden<T>(string name, GameObject canvas) where T : Component
		{
			GameObject go = Make(name, canvas.transform);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		// A scene object: a placeholder under the parent; a root is kept inactive in the list until the scene is built.
		static GameObject Make(string name, Transform parent, List<GameObject> roots = null)
		{
			GameObject go = new GameObject(name);
			go.isPlaceholder = true;
			go.transform.SetParent(parent, false);
			if (roots != null)
			{
				go.SetActive(false);
				roots.Add(go);
			}
			return go;
		}

		// A prefab built in code (an asset, outside the scene), as a placeholder: add its components after this call.
		static GameObject Prefab(string path)
		{
			GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), null);
			Resources.Add(path, go);
			return go;
		}
	}
}
