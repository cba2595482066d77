// Stand-in for the boss prefabs that the GamePlay scene's BossManagerControler holds (Unity prefabs, not in the
// repository): the eight bosses, one a stage in turn, each with its guns and their bullets, hp bar, speeds, attack
// plan, the check collider that passes hits on to it, the animation events of its attacks (animator controllers'
// content) and its companions (Boss01's mini meteors, Boss02's bombs, Boss03's minion, the mini monsters that Boss00
// and Boss07 summon); the waves that hold a boss; the boss result panel with its rating marks and its clips' events.
// Art stays blank.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Player.GamePlayScene;
using Object = UnityEngine.Object;

namespace Player
{
	public static class BossPrefabs
	{
		// What the bosses and their companions share: their bullet and the mini monster.
		static GameObject bullet, miniMonster;

		public static void Build(BossManagerControler bosses)
		{
			bullet = Bullet("Prefabs/Bullets/BossBullet", "BulletOfEnemy");
			miniMonster = MiniMonster();
			bosses.bossPrefabs = new[] { Boss00(), Boss01(), Boss02(), Boss03(), Boss04(), Boss05(), Boss06(), Boss07() };
			// the waves that hold a boss hold only their leader (not placeholders: the monsters a boss summons find no
			// WaveOfMonsterControler there)
			bosses.waveOfBossPrefab = Scenes.Set(bosses.waveOfBossPrefab, Prefab("Prefabs/Waves/WaveOfBoss", false).AddComponent<BossLeaderController>().gameObject);
			bosses.waveOfBoss04Prefab = Scenes.Set(bosses.waveOfBoss04Prefab, Prefab("Prefabs/Waves/WaveOfBoss04", false).AddComponent<BossLeaderController04>().gameObject);
			bosses.miniMeteorPrefab = Scenes.Set(bosses.miniMeteorPrefab, MiniMeteor());
			bosses.bombPrefab = Scenes.Set(bosses.bombPrefab, Bomb());
			bosses.boss03MinionPrefab = Scenes.Set(bosses.boss03MinionPrefab, Minion());

			// the boss result: a mark for each rating, best first (BossResultController.DoShowRank shows one); its clips
			// "Rating" and "Missed" sound as the texts and the mark come in, and hide the panel 3 s after it shows
			BossResultController result = Prefab("Prefabs/BossResult/PanelBossResult").AddComponent<BossResultController>();
			foreach (string rank in new[] { "SSS", "SS", "S", "A", "B", "C" })
				Part(rank, result.GroupRanks);
			Events(result, "Rating=OnPlaySoundShowText,OnPlaySoundShowRating,OnFinishAnimation", "Missed=OnPlaySoundShowText,OnFinishAnimation");
			result.Animator.timeOfEvent["OnPlaySoundShowText"] = 0.5f;
			result.Animator.timeOfEvent["OnPlaySoundShowRating"] = 1f;
			result.Animator.timeOfEvent["OnFinishAnimation"] = 3f;
		}

		// Boss00: shoots from its left and right hands in turn, three rounds from its middle, summons mini monsters.
		static GameObject Boss00()
		{
			Boss00Controler boss = Boss<Boss00Controler>(0, 1000, 4f);
			boss.gunOnLeftControler = Aimed(Gun<GunNormalControler>(boss.gunOnLeftControler, -1.5f, -1f, 1, 2));
			boss.gunOnRightControler = Aimed(Gun<GunNormalControler>(boss.gunOnRightControler, 1.5f, -1f, 1, 2));
			boss.gunOnMiddleControler = Gun<GunNormalControler>(boss.gunOnMiddleControler, 0f, -1.2f, 3, 3);
			boss.viTriNo = new Vector2(0f, 0f);
			boss.phamViNo = new Vector2(3f, 2f);
			MiniMonsters(boss.miniMonsterPattern);
			boss.speedOfMiniMonster = 3f;
			Events(Link(boss.animController, boss), "AttackLeft", "AttackRight", "Attack2Hand", "SpawnMinion");
			Plan(boss.attackControler, boss, 2.5f, Boss00AttackControler.State.intro, Boss00AttackControler.State.shot4Times,
				Boss00AttackControler.State.tripleShot, Boss00AttackControler.State.summonMiniMonster, Boss00AttackControler.State.shot4Times,
				Boss00AttackControler.State.tripleShot, Boss00AttackControler.State.summonMiniMonster, Boss00AttackControler.State.shot4Times,
				Boss00AttackControler.State.tripleShot, Boss00AttackControler.State.leave);
			return boss.gameObject;
		}

		// Boss01: spreads from each side, machine shots from both arms, and makes its mini meteors burst.
		static GameObject Boss01()
		{
			Boss01Controller boss = Boss<Boss01Controller>(1, 2000, 4f);
			boss.gunSpreadOnLeftControler = Spread(Gun<GunSpreadControler>(boss.gunSpreadOnLeftControler, -1.5f, -1f, 1, 3), 15f);
			boss.gunSpreadOnRightControler = Spread(Gun<GunSpreadControler>(boss.gunSpreadOnRightControler, 1.5f, -1f, 1, 3), 15f);
			boss.gunNormalOnLeftController = Gun<GunNormalControler>(boss.gunNormalOnLeftController, -1f, -1.2f, 4, 1);
			boss.gunNormalOnRightController = Gun<GunNormalControler>(boss.gunNormalOnRightController, 1f, -1.2f, 4, 1);
			boss.energyAura = Scenes.Set(boss.energyAura, Effect());
			boss.phamViNo = new Vector2(3f, 2f);
			Events(Link(boss.animController, boss), "AtkLeft=ShotOnLeft", "AtkRight=ShotOnRight", "Atk2Arm=ShotOn2Arm", "ChargeAndFire=GetEnergy,ShotSpreadAll");
			Plan(boss.attackController, boss, 2f, Boss01AttackController.State.intro, Boss01AttackController.State.shotSpreadOnLeft,
				Boss01AttackController.State.shotSpreadOnRight, Boss01AttackController.State.shotNormalBothSides,
				Boss01AttackController.State.getEnergyAndShotSpreadAll, Boss01AttackController.State.shotSpreadOnLeft,
				Boss01AttackController.State.shotSpreadOnRight, Boss01AttackController.State.shotNormalBothSides,
				Boss01AttackController.State.shotSpreadOnLeft, Boss01AttackController.State.shotSpreadOnRight, Boss01AttackController.State.leave);
			return boss.gameObject;
		}

		// Boss02: its bombs come in beside it; it aims a laser at the ship, spreads, moves side to side, shakes, then
		// disappears.
		static GameObject Boss02()
		{
			Boss02Controller boss = Boss<Boss02Controller>(2, 3000, 4f);
			GameObject laser = Bullet("Prefabs/Bullets/BossLaser", "BulletOfEnemy");
			laser.AddComponent<LaserBulletController>(); // a beam from the gun to the ship, its body on the ship
			boss.gunLaserController = Gun<GunLaserController>(boss.gunLaserController, 0f, -1f, 1, 1, laser);
			boss.gunLaserController.gameObject.AddComponent<FindTargetController>(); // finds the ship
			boss.gunSpreadController = Spread(Gun<GunSpreadControler>(boss.gunSpreadController, 0f, -1.2f, 1, 5), 15f);
			boss.gunSpreadFinalController = Spread(Gun<GunSpreadControler>(boss.gunSpreadFinalController, 0f, -1.2f, 1, 12), 30f);
			boss.gunSpreadRandomController = RandomSpread(Gun<GunSpreadRandomController>(boss.gunSpreadRandomController, 0f, -1.2f, 1, 0));
			boss.moveTime = 1.5f;
			boss.phamViNo = new Vector2(3f, 2f);
			Events(Link(boss.animController, boss), "ShotLaser", "ShotSpread", "ShotSpreadRandom");
			Plan(boss.attackControler, boss, 1.5f, Boss02AttackController.State.bossIntro, Boss02AttackController.State.bombsIntro,
				Boss02AttackController.State.bossShotLaser, Boss02AttackController.State.bossShotSpread, Boss02AttackController.State.moveLeft,
				Boss02AttackController.State.bossShotSpreadRandomSpeed, Boss02AttackController.State.moveRight, Boss02AttackController.State.bossShotSpread,
				Boss02AttackController.State.moveCenter, Boss02AttackController.State.bossShotLaser, Boss02AttackController.State.bossShake,
				Boss02AttackController.State.bossShotSpreadFinal, Boss02AttackController.State.dissapear);
			return boss.gameObject;
		}

		// Boss03: three come in a row, each with its minion shooting at the ship, sweep down past the ship and leave.
		static GameObject Boss03()
		{
			Boss03Controller boss = Boss<Boss03Controller>(3, 1000, 6f);
			boss.minionPlaceHolder.transform.localPosition = new Vector3(0f, -1.5f, 0f);
			Plan(boss.attackControler, boss, 1f, Boss03AttackController.State.intro, Boss03AttackController.State.move, Boss03AttackController.State.leave);
			return boss.gameObject;
		}

		// Boss04: comes down slowly; shot down, it splits into two smaller clones that rush forward (four times).
		static GameObject Boss04()
		{
			Boss04Controller boss = Boss<Boss04Controller>(4, 1000, 6f);
			boss.effClone = Scenes.Set(boss.effClone, Effect());
			Plan(boss.gameObject.AddComponent<Boss04AttackController>(), boss, 0.5f, Boss04AttackController.State.intro, Boss04AttackController.State.move);
			return boss.gameObject;
		}

		// Boss05: spreads from each side, a spiral, changes its element, a ring of bullets, three kamehameha beams down
		// at the ship, a spread from its centre, bullets that fan out round it and then go for the ship.
		static GameObject Boss05()
		{
			Boss05Controller boss = Boss<Boss05Controller>(5, 5000, 4f);
			boss.gunSpreadOnLeftController = Aimed(Spread(Gun<GunSpreadControler>(boss.gunSpreadOnLeftController, -1.5f, -1f, 1, 3), 15f));
			boss.gunSpreadOnRightController = Aimed(Spread(Gun<GunSpreadControler>(boss.gunSpreadOnRightController, 1.5f, -1f, 1, 3), 15f));
			boss.gunSpreadOnCenterController = Spread(Gun<GunSpreadControler>(boss.gunSpreadOnCenterController, 0f, -1.2f, 1, 5), 15f);
			boss.gunSpreadAllOnCenterController = Spread(Gun<GunSpreadControler>(boss.gunSpreadAllOnCenterController, 0f, 0f, 1, 12), 30f);
			boss.gunSpiralController = Spiral(Gun<GunSpiralControler>(boss.gunSpiralController, 0f, 0f, 1, 24));
			GunSpreadAndPursueControler pursue = Gun<GunSpreadAndPursueControler>(boss.gunSpreadAndPursueController, 0f, -1.2f, 1, 1);
			pursue.anchorPoints = new[] { 180f, 225f, 270f, 315f, 360f }.Select(angle => new AnchorPointToStartPursue { r = 1.5f, angleZ = angle }).ToList();
			pursue.orientate = true;
			pursue.timeDelayToPursue = 0.5f;
			pursue.dTime = 0.05f;
			boss.gunSpreadAndPursueController = pursue;
			// the beam reaches down to the ship's row
			boss.laserBeam.tag = "BulletOfEnemy";
			boss.laserBeam.AddComponent<Collider2D>().radius = 1f;
			boss.laserBeam.transform.localPosition = new Vector3(0f, -6f, 0f);
			boss.laserBeam.SetActive(false);
			boss.phamViNo = new Vector2(3f, 2f);
			Events(Link(boss.animController, boss), "AttackLeft", "AttackRight", "AttackSpiral", "ChangeElement", "ShotSpreadAndPursue",
				"ShotSpreadOnCenter", "ShotSpreadAllOnCenter", "Kamemeha");
			Plan(boss.attackControler, boss, 1.5f, Boss05AttackController.State.intro, Boss05AttackController.State.shotSpreadOnLeft,
				Boss05AttackController.State.shotSpreadOnRight, Boss05AttackController.State.shotSpiral, Boss05AttackController.State.changeElement,
				Boss05AttackController.State.shotSpreadAllOnCenter, Boss05AttackController.State.kamekameha3Times, Boss05AttackController.State.shotSpreadOnCenter,
				Boss05AttackController.State.shotSpreadAndPursue, Boss05AttackController.State.shotSpreadOnLeft, Boss05AttackController.State.shotSpreadOnRight,
				Boss05AttackController.State.shotSpiral, Boss05AttackController.State.leave);
			return boss.gameObject;
		}

		// Boss06: casts its shadow (pets under it sleep) and comes out of it; spreads, an explosion where the ship is,
		// shots at the ship, turns the ship's controls round, then disappears.
		static GameObject Boss06()
		{
			Boss06Controller boss = Boss<Boss06Controller>(6, 5000, 4f);
			ShadowController shadow = Prefab("Prefabs/Bosses/Shadow").AddComponent<ShadowController>();
			shadow.size = new Vector2(3f, 19.2f);
			boss.shadowPrefab = Scenes.Set(boss.shadowPrefab, shadow.gameObject);
			GameObject explosion = Prefab("Prefabs/Bullets/BossExplosion");
			explosion.tag = "BulletOfEnemy";
			explosion.AddComponent<Collider2D>().radius = 1f;
			explosion.AddComponent<ExplosionControler>();
			explosion.AddComponent<BulletInfo>();
			boss.explosionPrefab = Scenes.Set(boss.explosionPrefab, explosion);
			boss.gunSpreadReandomController = RandomSpread(Gun<GunSpreadRandomController>(boss.gunSpreadReandomController, 0f, -1.2f, 2, 0));
			boss.gunSpreadOnCenter00Controller = Aimed(Spread(Gun<GunSpreadControler>(boss.gunSpreadOnCenter00Controller, 0f, -1.2f, 2, 5), 15f));
			boss.gunSpreadOnCenter01Controller = Spread(Gun<GunSpreadControler>(boss.gunSpreadOnCenter01Controller, 0f, -1.2f, 1, 7), 20f);
			boss.gunNormalOnCenterController = Aimed(Gun<GunNormalControler>(boss.gunNormalOnCenterController, 0f, -1.2f, 4, 1));
			boss.phamViNo = new Vector2(3f, 2f);
			Events(Link(boss.animController, boss), "ShotSpreadRandom", "CreateExplosion", "ShotSpreadCenter", "DeviatePlayer", "ShotNormalOnCenter",
				"ShotSpreadOnCenter2");
			Plan(boss.attackControler, boss, 1.5f, Boss06AttackController.State.summonShadow, Boss06AttackController.State.intro,
				Boss06AttackController.State.shotSpreadRandom, Boss06AttackController.State.shotSpreadOnCenter00, Boss06AttackController.State.createExplosion,
				Boss06AttackController.State.shotNormalOnCenter, Boss06AttackController.State.shotSpreadOnCenter01, Boss06AttackController.State.deviatePlayer,
				Boss06AttackController.State.shotSpreadRandom, Boss06AttackController.State.shotSpreadOnCenter00, Boss06AttackController.State.disappear);
			return boss.gameObject;
		}

		// Boss07: spreads from each side, a spiral, shots aimed at the ship from each side, summons mini monsters,
		// a random spread.
		static GameObject Boss07()
		{
			Boss07Controller boss = Boss<Boss07Controller>(7, 8000, 4f);
			boss.gunSpreadOnLeftController = Spread(Gun<GunSpreadControler>(boss.gunSpreadOnLeftController, -1.5f, -1f, 2, 3), 15f);
			boss.gunSpreadOnRightController = Spread(Gun<GunSpreadControler>(boss.gunSpreadOnRightController, 1.5f, -1f, 2, 3), 15f);
			boss.gunSpiralOnCenterController = Spiral(Gun<GunSpiralControler>(boss.gunSpiralOnCenterController, 0f, 0f, 1, 24));
			boss.gunOrientateOnLeftController = Aimed(Gun<GunNormalControler>(boss.gunOrientateOnLeftController, -1.5f, -1f, 3, 1));
			boss.gunOrientateOnRightController = Aimed(Gun<GunNormalControler>(boss.gunOrientateOnRightController, 1.5f, -1f, 3, 1));
			boss.gunSpreadRandomOnCenterController = RandomSpread(Gun<GunSpreadRandomController>(boss.gunSpreadRandomOnCenterController, 0f, -1.2f, 2, 0));
			MiniMonsters(boss.miniMonsterPattern);
			boss.speedOfMiniMonster = 3f;
			boss.phamViNo = new Vector2(3f, 2f);
			Events(Link(boss.animController, boss), "ShotSpreadOnLeft", "ShotSpreadOnRight", "ShotSpiral", "ShotOrientedOnLeft", "ShotOrientedOnRight",
				"SummonMonster", "ShotSpreadRandomOnCenter");
			Plan(boss.attackControler, boss, 1.5f, Boss07AttackController.State.intro, Boss07AttackController.State.shotSpreadOnLeft,
				Boss07AttackController.State.shotSpreadOnRight, Boss07AttackController.State.shotSpiralOnCenter, Boss07AttackController.State.shotOrientateOnLeft,
				Boss07AttackController.State.shotOrientateOnRight, Boss07AttackController.State.summonMonster, Boss07AttackController.State.shotSpreadRandomOnCenter,
				Boss07AttackController.State.shotSpiralOnCenter, Boss07AttackController.State.summonMonster, Boss07AttackController.State.leave);
			return boss.gameObject;
		}

		// Boss01's mini meteors: they circle the boss, take hits, and burst into a ring of bullets when it gathers energy.
		static GameObject MiniMeteor()
		{
			MiniMeteorController meteor = Prefab("Prefabs/Bosses/MiniMeteor").AddComponent<MiniMeteorController>();
			meteor.gameObject.AddComponent<MoveAroundController>();
			meteor.gunSpreadController = Spread(Gun<GunSpreadControler>(meteor.gunSpreadController, 0f, 0f, 1, 8), 45f);
			Enemy(meteor, 0.6f, "MiniMeteorCheckCollider");
			return meteor.gameObject;
		}

		// Boss02's bombs: they come in beside it and take hits; shot down, they burst into a ring of bullets, for 200 points.
		static GameObject Bomb()
		{
			BombController bomb = Prefab("Prefabs/Bosses/Bomb").AddComponent<BombController>();
			bomb.gunSpreadController = Spread(Gun<GunSpreadControler>(bomb.gunSpreadController, 0f, 0f, 1, 8), 45f);
			bomb.scoreBonus = 200;
			Enemy(bomb, 0.6f, "BombCheckCollider");
			return bomb.gameObject;
		}

		// Boss03's minion: it follows its boss and shoots at the ship, its animator's "Shot" calling Shot1; its hp is the
		// prefab's (Install leaves it).
		static GameObject Minion()
		{
			Boss03MinionController minion = Prefab("Prefabs/Bosses/Boss03Minion").AddComponent<Boss03MinionController>();
			minion.GetComponent<MyCharacterInfo>().hp = 100f;
			minion.gunOrientateController = Aimed(Gun<GunNormalControler>(minion.gunOrientateController, 0f, -0.5f, 1, 1));
			Events(Link(minion.animationController, minion), "Shot=Shot1");
			Plan(minion.attackController, minion, 1f, Enumerable.Repeat((Enum)Boss03minionAttackController.State.shot, 12).ToArray());
			Enemy(minion, 0.6f, "Boss03MinionCheckCollider");
			return minion.gameObject;
		}

		// The mini monster that Boss00 and Boss07 summon: a monster with its check collider.
		static GameObject MiniMonster()
		{
			MonsterControler monster = Prefab("Prefabs/Monsters/MiniMonster").AddComponent<MonsterControler>();
			monster.id = MonsterControler.IDMonster.miniMonster00;
			monster.explosionPrefab = Scenes.Set(monster.explosionPrefab, null);
			Enemy(monster, 0.5f, "MonsterCheckCollider");
			return monster.gameObject;
		}

		// The places under the boss where its summoned mini monsters go first (their hp and points for Boss07).
		static void MiniMonsters(GameObject pattern)
		{
			for (int i = -1; i <= 1; i++)
			{
				GameObject go = Part("Place" + (i + 2), pattern.transform);
				go.transform.localPosition = new Vector3(2f * i, -1f + Math.Abs(i) * 0.5f, 0f);
				MonsterPlaceHolder place = go.AddComponent<MonsterPlaceHolder>();
				place.monsterPrefab = miniMonster;
				place.hp = 30f;
				place.scoreBonus = 10;
			}
		}

		// A boss prefab: its controller with its id, points and speed of leaving, and what every enemy holds.
		static T Boss<T>(int number, int score, float speedToLeft) where T : BossControler
		{
			T boss = Prefab("Prefabs/Bosses/Boss0" + number).AddComponent<T>();
			boss.id = (BossControler.IDBoss)number;
			boss.scoreBonus = score;
			boss.speedToLeft = speedToLeft;
			boss.additionalSpeed = 0.01f;
			Enemy(boss, 1.5f, "Boss0" + number + "CheckCollider");
			return boss;
		}

		// What an enemy holds: its hp bar, its death effect, and its check collider, tagged Enemy (the ship is hit by it,
		// pets aim at it), whose script passes the bullets that touch it on to the enemy.
		static void Enemy(EnemyControler enemy, float radius, string checkCollider)
		{
			enemy.hpBarPrefab = Scenes.Set(enemy.hpBarPrefab, HpBar());
			enemy.effDie = Scenes.Set(enemy.effDie, Effect());
			GameObject check = Part("CheckCollider", enemy.transform);
			check.tag = "Enemy";
			check.AddComponent<Collider2D>().radius = radius;
			Link(check.AddComponent(typeof(BossControler).Assembly.GetType(checkCollider)), enemy);
		}

		// A gun in place of the blank: T at (x, y) under its owner, turned down, firing the boss bullet (or the one
		// given), numBullets at a time, shots times an attack (then it stops and the attack goes on).
		static T Gun<T>(GunControler blank, float x, float y, int shots, int numBullets, GameObject shot = null) where T : GunControler
		{
			GameObject go = Make(blank.name, blank.transform.parent);
			go.transform.localPosition = new Vector3(x, y, 0f);
			go.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			T gun = go.AddComponent<T>();
			gun.bulletType = new[] { new BulletType { damage = 1f, speedOfLazerStrike = 0.5f, bulletElementSprite = new ElementSprite { normal = shot ?? bullet } } };
			gun.effShot = Scenes.Set(gun.effShot, Effect());
			gun.speedOfBullet = 6f;
			gun.timeDelayToShot = 0.3f;
			gun.rangeShot = 25f;
			gun.numShotLoop = shots;
			gun.numBulletPerShot = numBullets;
			Scenes.Set(blank, gun);
			return gun;
		}

		// A gun that turns to the ship (its target) before each shot.
		static GunControler Aimed(GunControler gun)
		{
			GunNormalControler normal = gun as GunNormalControler;
			if (normal != null) normal.orientate = true;
			else ((GunSpreadControler)gun).orientate = true;
			return gun;
		}

		static GunControler Spread(GunSpreadControler gun, float degrees)
		{
			gun.dDegree = degrees;
			return gun;
		}

		// A full turn of bullets, one after another.
		static GunControler Spiral(GunSpiralControler gun)
		{
			gun.angleZ = 360f;
			gun.dTimeRotate = 0.02f;
			return gun;
		}

		// Bullets at random: 6 to 10 a shot, downwards within 60 degrees, at 3 to 6 units a second.
		static GunControler RandomSpread(GunSpreadRandomController gun)
		{
			gun.randomBullet = new RandomValue { min = 6f, max = 10f };
			gun.randomDegree = new RandomValue { min = 150f, max = 210f };
			gun.randomSpeed = new RandomValue { min = 3f, max = 6f };
			return gun;
		}

		// The events that the clips of the animator's triggers call on the animator's object: "Trigger" (a method of
		// that name) or "Trigger=Method,Method".
		static void Events(Component animatorObject, params string[] triggers)
		{
			Animator animator = animatorObject.GetComponent<Animator>();
			foreach (string trigger in triggers)
			{
				string[] parts = trigger.Split('=');
				animator.eventsOfTrigger[parts[0]] = parts[parts.Length - 1].Split(',');
			}
		}

		// The attack plan: the attack controller's actions (its own action type), in turn, each followed by the delay.
		static void Plan(Component attack, Component owner, float delay, params Enum[] states)
		{
			FieldInfo actions = attack.GetType().GetField("actions");
			Type action = actions.FieldType.GetElementType();
			Array plan = Array.CreateInstance(action, states.Length);
			for (int i = 0; i < states.Length; i++)
			{
				object step = Activator.CreateInstance(action);
				action.GetField("state").SetValue(step, states[i]);
				action.GetField("timeDelayToNextAction").SetValue(step, delay);
				plan.SetValue(step, i);
			}
			actions.SetValue(attack, plan);
			Link(attack, owner);
		}

		// The part's reference to its owner (its field of the owner's type), in place of the blank there.
		static T Link<T>(T part, Component owner) where T : Component
		{
			foreach (FieldInfo field in part.GetType().GetFields())
				if (field.FieldType.IsInstanceOfType(owner))
				{
					Component blank = field.GetValue(part) as Component;
					if (blank != null && blank != owner) Object.DestroyImmediate(blank.gameObject);
					field.SetValue(part, owner);
				}
			return part;
		}
	}
}
