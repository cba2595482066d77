// Stand-in for the GamePlay scene (a Unity scene file, not in the repository): its root objects with their real
// components as placeholders (missing serialized parts come as blanks), the references between the game's own
// components that the scene holds and the code needs, the values that the scene's components hold (waves, meteors,
// consumable buttons), the prefabs it holds (monsters: MonsterPrefabs; bosses, boss waves; items, meteors, effects)
// and the pause and results panels. The ships and the pets that the data assets "ListPlayers" and "ListPet" would
// hold are built when missing (pets: PetPrefabs).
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
			// the templates of a row of pieces and of a piece (prefabs, outside the Background that holds the rows), the
			// times of the changes of look
			background.rowPrefab = Scenes.Set(background.rowPrefab, Prefab("Prefabs/Background/Row"));
			background.piecePrefab = Scenes.Set(background.piecePrefab, Prefab("Prefabs/Background/Piece"));
			background.piecePrefab.AddComponent<SpriteRenderer>();
			background.styleChangeTopToBottom = new StyleChangeBg_TopToBottom_Info { timeDelayToChangeNextPiece = 0.01f, timeToChangeStyleBg = 0.3f };
			background.styleChangeCenterToBothSide = new StyleChangeBg_CenterToBothSides_Info { timeDelayToChangeNextPiece = 0.1f, timeToChangeStyleBg = 0.3f };
			background.styleChangeBothSidesToCenter = new StyleChangeBg_BothSidesToCenter_Info { timeDelayToChangeNextPiece = 0.1f, timeToChangeStyleBg = 0.3f };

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

			// the score popup, a text on the Canvas: its "Show" clip ends by putting it back in its pool
			GameObject popup = Prefab("Prefabs/ScorePopup/ScorePopup");
			popup.AddComponent<RectTransform>();
			popup.AddComponent<UnityEngine.UI.Text>();
			popup.AddComponent<ScorePopupController>().GetComponent<Animator>().eventsOfTrigger["Show"] = new[] { "DestroyScorePopup" };

			// the boss warning and the results panel, with the states that their animator controllers reach by themselves
			Prefab("Prefabs/BossWarning/PanelWarning").AddComponent<BossWarningController>().AnimForeground.stateAfterTrigger["Show"] = "Foreground Hide";
			ResultsController results = Prefab("Prefabs/Results/PanelResult").AddComponent<ResultsController>();
			// the results' animator is on the panel, whose "Show" clip calls it: it shows the drones' panels
			results.AnimResult = Scenes.Set(results.AnimResult, results.GetComponent<Animator>());
			results.AnimResult.stateAfterTrigger["Show"] = "Pet Show";
			results.AnimResult.eventsOfTrigger["Show"] = new[] { "OnPlaySoundShowPlayer", "OnShowPet" };

			GamePlayManager game = Make("GamePlayManager", null, roots).AddComponent<GamePlayManager>();
			// the boss ratings, best first (BossLeaderController, WinScreenControler and BossResultManager index them)
			string[] rateNames = { "SSS", "SS", "S", "A", "B", "C" };
			game.killBossInfo.ratingKillBossInfo = rateNames.Select((rateName, i) => new RatingKillBossInfo { rateName = rateName, scorePercentBonus = 0.5f - 0.1f * i }).ToArray();
			screens.winScreen.imageRating = rateNames.Select(rateName => Resources.Load<Sprite>("Ratings/" + rateName)).ToArray();

			// the waves: 6 to 9 monster waves before each stage's boss, each kind of wave 2 or 3 times before the next
			// level, now and then a bomb monster (10%) or a treasure (5%)
			WaveManagerInfo waveInfo = game.waveManagerInfo;
			waveInfo.minRdWaveToFightBoss = 6;
			waveInfo.maxRdWaveToFightBoss = 10;
			waveInfo.minRdWaveLoop = 2;
			waveInfo.maxRdWaveLoop = 4;
			waveInfo.tyLeRaChimBom = 10f;
			waveInfo.tyLeRaRuongVang = 5f;
			// a meteor every 5 to 8 s (not in a stage's last three waves), 1.5 s of warning; super meteor waves from the
			// second stage on, 5% likelier each stage
			MeteorManagerInfo meteorInfo = game.meteorManagerInfo;
			meteorInfo.xMinOfMeteor = -4.5f;
			meteorInfo.xMaxOfMeteor = 4.5f;
			meteorInfo.minTimeDelayToSpawnMeteor = 5f;
			meteorInfo.maxTimeDelayToSpawnMeteor = 8f;
			meteorInfo.timeToMeteorActive = 1.5f;
			meteorInfo.rateAppearSuperMeteorWaveInfo = new RateAppearInfo { dRate = 5f, rateMax = 30f };

			WaveManagerControler waves = Make("WaveManager", null, roots).AddComponent<WaveManagerControler>();
			waves.monsterManagerControler = Scenes.Set(waves.monsterManagerControler, Make("MonsterManager", waves.transform).AddComponent<MonsterManagerControler>());
			MonsterPrefabs.Build(waves.monsterManagerControler);
			waves.meteorManagerControler = Scenes.Set(waves.meteorManagerControler, Make("MeteorManager", waves.transform).AddComponent<MeteorManagerControler>());
			Meteors(waves.meteorManagerControler);
			BossManagerControler bosses = Make("BossManager", waves.transform).AddComponent<BossManagerControler>();
			waves.bossManagerControler = Scenes.Set(waves.bossManagerControler, bosses);
			BossPrefabs.Build(bosses);

			GameObject player = Make("PcPlayerManager", null, roots);
			player.transform.position = new Vector3(0f, -6f, 0f); // where the ship flies
			player.AddComponent<PcPlayerManager>();
			// the consumables' buttons: the final dash's (and the shadow behind it) only while it is offered
			ConsumableItemManager consumables = Make("ConsumableItemManager", null, roots).AddComponent<ConsumableItemManager>();
			consumables.btn_FinalDash.SetActive(false);
			consumables.shadow.SetActive(false);
			Make("ItemManager", null, roots).AddComponent<ItemManager>();
			// below the screen, where falling items go away
			GameObject wall = Make("WallBottom", null, roots);
			wall.tag = "WallBottom";
			wall.transform.position = new Vector3(0f, -111f, 0f);
			wall.AddComponent<Collider2D>().radius = 100f;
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
					DataPetList.Instance.listPetController.Add(PetPrefabs.Pet(pet));
		}

		// The ship prefab: its controller, a gun with a bullet for each upgrade level and its super bullet, the check
		// collider, the pet slots, the consumables' and items' values, the auras and effects, and the parts of its own.
		static PcPlayerControler Ship(IDPlayer id)
		{
			string number = id.ToString().Substring(2);
			GameObject go = Prefab("Prefabs/Ships/PcPlayer" + number);
			var ship = (PcPlayerControler)go.AddComponent(typeof(PcPlayerControler).Assembly.GetType("PcPlayer" + number + "Controller"));
			ship.idPlayer = id;
			GameObject check = Make("CheckCollider", go.transform);
			check.AddComponent<Collider2D>().radius = 0.6f;
			check.AddComponent(typeof(PcPlayerControler).Assembly.GetType("PcPlayer" + number + "CheckCollider"));
			Transform slots = Make("PetSlots", go.transform).transform;
			Make("SlotLeft", slots).transform.localPosition = new Vector3(-1.5f, -0.5f, 0f);
			Make("SlotRight", slots).transform.localPosition = new Vector3(1.5f, -0.5f, 0f);

			GunNormalControler gun = PlayerGun(ship.gun);
			// the power shot's bullet: twice as big and twice as fast, with the damage of the bullet's level
			gun.superBullet = new SuperBulletInfo { sprite = Bullet("SuperBullet", "BulletOfPlayer"), speedOfBullet = 40f, timeDelayToShot = 0.1f, sizeOfBulletIncrease = 1f };

			// a run's 3 power shots of 5 s, the slow wave keeping 60% of the speed gained, a super hyper dash of 3 waves,
			// a final dash of 5 s; the dropped items' times
			ship.maxPowerShotItemCanUse = 3;
			ship.timeUsePowerShot = 5f;
			ship.speedSlowWave = 40f;
			ship.timeUseSuperHyperDash = 3;
			ship.timeUseFinalDash = 5f;
			ship.timeUseDoubleBullet = ship.timeUseMagnet = ship.timeUseDoubleScore = 8f;
			ship.timeUseSpeedUp = 3f;
			// the abilities that Home upgrades, with the values that its panels show for the ship
			ship.abilitiesUpgrade = GameInformationManager.Instance.GetPcDetailWithId(id).pcAbilityDetails
				.Select(a => new PcAbilityUpgradeDetail { id = a.id, baseValue = a.baseValue, dChangeValue = a.dChangeValue }).ToList();
			// the auras that touch things: the magnet's draws items in, the hyper dash's breaks what it meets
			ship.aura.magnetAuraInfo.auraPrefab = Scenes.Set(ship.aura.magnetAuraInfo.auraPrefab, Aura("MagnetAura", 4f));
			GameObject speedUp = Aura("SpeedUpAura", 1.5f);
			speedUp.AddComponent<SpeedUpAuraControler>();
			ship.aura.speedUpAuraInfo.auraPrefab = Scenes.Set(ship.aura.speedUpAuraInfo.auraPrefab, speedUp);
			// the slow wave's blast around the ship, which slows what it touches
			ship.slowExplosionPrefab = Scenes.Set(ship.slowExplosionPrefab, Explosion("Prefabs/Explosions/SlowExplosion", 6f, 0f, 50f));
			ship.effect.effHitPrefab = Scenes.Set(ship.effect.effHitPrefab, Effect());
			ship.effect.effDiePrefab = Scenes.Set(ship.effect.effDiePrefab, Effect());
			ship.effect.effBreakShieldPrefab = Scenes.Set(ship.effect.effBreakShieldPrefab, Effect());
			if (ship is PcPlayer02Controller) Pc02((PcPlayer02Controller)ship);
			if (ship is PcPlayer06Controller) Pc06((PcPlayer06Controller)ship);
			return ship;
		}

		// The ship's gun: a bullet for each upgrade level (10 damage a level), five shots a second.
		static GunNormalControler PlayerGun(GameObject go)
		{
			GunNormalControler gun = go.AddComponent<GunNormalControler>();
			gun.bulletType = BulletTypes(Bullet("Bullet", "BulletOfPlayer"), 50, level => 10f * level);
			gun.speedOfBullet = 20f;
			gun.timeDelayToShot = 0.2f;
			gun.rangeShot = 20f;
			gun.numBulletPerShot = 1;
			gun.effShot = Scenes.Set(gun.effShot, Effect());
			return gun;
		}

		// PcPlayer02 revives once, in a blast that hurts what it touches; its own magnet draws items in all the time.
		static void Pc02(PcPlayer02Controller ship)
		{
			ship.explosionRevivePrefab = Scenes.Set(ship.explosionRevivePrefab, Explosion("Prefabs/Explosions/ReviveExplosion", 4f, 50f, 0f));
			ship.permanentMagnet.tag = "MagnetAura";
			ship.permanentMagnet.AddComponent<Collider2D>().radius = 2.5f;
		}

		// PcPlayer06 summons an elemental spirit every 3 s (one of each element, firing the ship's gun in its element) to
		// a free place above the ship; the special summon brings all four to their own places.
		static void Pc06(PcPlayer06Controller ship)
		{
			ship.timeDelayToSummon = 3f;
			BulletInfo.Element[] elements = { BulletInfo.Element.fire, BulletInfo.Element.ice, BulletInfo.Element.lightning, BulletInfo.Element.dark };
			ship.elementalSpiritPrefabs = elements.Select(element => Shared("Prefabs/Spirits/Spirit" + element, go => {
				ElementalSpiritController spirit = go.AddComponent<ElementalSpiritController>();
				spirit.effDissappear = Scenes.Set(spirit.effDissappear, Effect());
				GunNormalControler gun = PlayerGun(Make("Gun", go.transform));
				gun.elementOfBullet = element;
				spirit.guncontroler.Add(gun);
			})).ToList();
			ship.partternOfSpirit = Scenes.Set(ship.partternOfSpirit, Places("Pattern", ship.transform, new[] { -4f, -2f, 0f, 2f, 4f }, 3f));
			ship.partternSpecialOfSpirit = Scenes.Set(ship.partternSpecialOfSpirit, Places("PatternSpecial", ship.transform, new[] { -3f, -1f, 1f, 3f }, 4f));
		}

		// A row of places, that high above the ship.
		static GameObject Places(string name, Transform ship, float[] xs, float y)
		{
			GameObject places = Part(name, ship);
			foreach (float x in xs)
				Part("Place", places.transform).transform.localPosition = new Vector3(x, y, 0f);
			return places;
		}

		// An aura of the ship: its collider, tagged so that what it touches knows it.
		static GameObject Aura(string name, float radius)
		{
			return Shared("Prefabs/Auras/" + name, go => {
				go.tag = name;
				go.AddComponent<Collider2D>().radius = radius;
			});
		}

		// A bullet prefab: its body tagged as whose bullet it is, with its collider and the point where a hit shows; the
		// effects of a hit and of a critical hit.
		internal static GameObject Bullet(string path, string tag)
		{
			BulletControler bullet = Resources.Load<BulletControler>(path);
			if (bullet.body.tag != tag)
			{
				bullet.body.tag = tag;
				bullet.body.AddComponent<Collider2D>();
				Make("PosOfEffectHit", bullet.body.transform);
				BulletInfo info = bullet.GetComponent<BulletInfo>();
				info.effectHit = Scenes.Set(info.effectHit, Effect());
				info.effCritical = Scenes.Set(info.effCritical, Effect());
			}
			return bullet.gameObject;
		}

		// A gun's bullet for each level (1 to levels) with that level's damage, the same bullet in every element.
		internal static BulletType[] BulletTypes(GameObject bullet, int levels, Func<int, float> damage)
		{
			return Enumerable.Range(1, levels).Select(level => new BulletType {
				bulletElementSprite = new ElementSprite { normal = bullet, fire = bullet, ice = bullet, lightning = bullet, dark = bullet },
				damage = damage(level), armorPierceDamage = 1f }).ToArray();
		}

		// The meteor prefab (its collider tagged Meteor) and the patterns: one meteor falls where the ship is (two times
		// in three) or anywhere across the screen; the super meteor wave is a line of five with a gap, at three speeds.
		static void Meteors(MeteorManagerControler manager)
		{
			GameObject meteor = Prefab("Prefabs/Meteors/Meteor");
			meteor.tag = "Meteor";
			meteor.AddComponent<Collider2D>().radius = 0.8f;
			MeteorControler controler = meteor.AddComponent<MeteorControler>();
			controler.effDie = Scenes.Set(controler.effDie, Effect());
			manager.meteorPrefab = Scenes.Set(manager.meteorPrefab, meteor);
			manager.meteorPatterns = new[] {
				MeteorPattern("AtShip", 2f, new[] { 0f }, MeteorControler.TypeSpawn.posOfPlayer),
				MeteorPattern("Random", 1f, new[] { 0f }, MeteorControler.TypeSpawn.posRandom) };
			manager.superMeteorWavePatterns = new[] {
				MeteorPattern("Line", 1f, new[] { -5f, -3f, -1f, 3f, 5f }, MeteorControler.TypeSpawn.posFixed) };
		}

		static MeteorPatterns MeteorPattern(string name, float rate, float[] xs, MeteorControler.TypeSpawn spawn)
		{
			GameObject pattern = Prefab("Prefabs/Meteors/" + name);
			for (int i = 0; i < xs.Length; i++)
			{
				GameObject slot = Part("Slot", pattern.transform);
				slot.transform.localPosition = new Vector3(xs[i], 0f, 0f);
				MeteorPlaceHolder place = slot.AddComponent<MeteorPlaceHolder>();
				place.typeSpawn = spawn;
				place.speedBonus = i % 3;
			}
			return new MeteorPatterns { pattern = pattern, rateAppearInfo = new RateAppearInfo { rateAppear = rate } };
		}

		// The builders' shared prefabs, built once (again after the engine's reset).
		static readonly Dictionary<string, GameObject> shared = new Dictionary<string, GameObject>();

		internal static GameObject Shared(string path, Action<GameObject> build)
		{
			GameObject go;
			if (!shared.TryGetValue(path, out go) || !go)
			{
				go = Prefab(path);
				build(go);
				shared[path] = go;
			}
			return go;
		}

		// An effect (a shot, a hit, a death, a pickup): it shows for half a second, then goes back to its pool.
		internal static GameObject Effect()
		{
			return Shared("Prefabs/Effects/Effect", go => go.AddComponent<EffectControler>().autoDestroy = true);
		}

		// The hp bar of a monster or a boss: its left end, its middle (scaled to the hp left) and its right end
		// (HealthBarController takes them by index).
		internal static GameObject HpBar()
		{
			return Shared("Prefabs/HpBar", go => {
				foreach (string part in new[] { "Left", "Center", "Right" })
					Make(part, go.transform).AddComponent<SpriteRenderer>();
				go.AddComponent<HealthBarController>();
			});
		}

		// An explosion: its body (tagged Explosion, with the point where a hit shows) hurts and slows what it touches while
		// it drifts down with the wave.
		internal static GameObject Explosion(string path, float radius, float damage, float slowRatio)
		{
			return Shared(path, go => {
				go.AddComponent<ExplosionControler>();
				BulletInfo info = go.AddComponent<BulletInfo>();
				info.damageBasic = damage;
				info.slowRatio = slowRatio;
				info.effectHit = Scenes.Set(info.effectHit, Effect());
				info.effCritical = Scenes.Set(info.effCritical, Effect());
				info.explosionBonus = Scenes.Set(info.explosionBonus, null);
				GameObject body = Part("Body", go.transform);
				body.tag = "Explosion";
				body.AddComponent<Collider2D>().radius = radius;
				Part("PosOfEffectHit", body.transform);
			});
		}

		// What monsters drop and pets throw, with its chances: the minerals (gold00-03, the bigger the rarer) and the
		// power-ups. (A hyper dash that can't come then gives the third, gold02.)
		internal static ItemTypeDrop[] Drops()
		{
			return new[] {
				Item(ItemControler.ItemID.gold00, 1, 55f), Item(ItemControler.ItemID.gold01, 5, 20f),
				Item(ItemControler.ItemID.gold02, 10, 10f), Item(ItemControler.ItemID.gold03, 25, 3f),
				Item(ItemControler.ItemID.itemDoubleBullet, 0, 3f), Item(ItemControler.ItemID.itemMagnet, 0, 3f),
				Item(ItemControler.ItemID.itemDoubleScore, 0, 3f), Item(ItemControler.ItemID.itemSpeedUp, 0, 3f) };
		}

		// An item: its body falls with gravity; its collider (tagged Item) is what the ship picks up.
		static ItemTypeDrop Item(ItemControler.ItemID id, int gold, float chance)
		{
			GameObject item = Shared("Prefabs/Items/" + id, go => {
				go.AddComponent<Rigidbody2D>();
				ItemControler controler = go.AddComponent<ItemControler>();
				controler.id = id;
				controler.goldBonus = gold;
				controler.effectCollected = Scenes.Set(controler.effectCollected, Effect());
				GameObject collider = Part("Collider", go.transform);
				collider.tag = "Item";
				collider.AddComponent<Collider2D>();
			});
			return new ItemTypeDrop { item = item, tyLeXuatHien = chance };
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
		internal static GameObject Make(string name, Transform parent, List<GameObject> roots = null)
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

		// A prefab built in code (an asset, outside the scene), a placeholder unless said: add its components after this call.
		internal static GameObject Prefab(string path, bool placeholder = true)
		{
			GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), null);
			go.isPlaceholder = placeholder;
			Resources.Add(path, go);
			return go;
		}

		// A part of a prefab that holds all it needs (no placeholder: nothing is filled in or added by GetComponent).
		internal static GameObject Part(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return go;
		}
	}
}
