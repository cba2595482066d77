// Stand-in for the pet prefabs that the data asset "ListPet" holds (Unity prefabs, not in the repository): each pet
// Pet000-040 as its controller reads it: its guns under "Guns", firing as the pet's details (GameInformationManager)
// say, a missile launcher under "MissileLaunchers" for a rare or legendary pet, its bonus to the ship at each of its
// levels (ten from experience, more from fusing), the item launcher of the "throw items" skill, and what the support
// pets 029 and 032-036 hold.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Player.GamePlayScene;

namespace Player
{
	public static class PetPrefabs
	{
		const int levels = 20; // a pet's values for each level: experience takes it to 10, fusing further

		public static PetControler Pet(NameOfPet name)
		{
			PetDetail detail = GameInformationManager.Instance.GetPetDetailWithId(name);
			int rank = (int)detail.type; // common 0, rare 1, legendary 2
			string number = name.ToString().Substring(3);
			Type type = typeof(PetControler).Assembly.GetTypes().First(t => t.BaseType == typeof(PetControler) && t.Name.StartsWith("Pet" + number));
			GameObject go = Prefab("Prefabs/Pets/Pet" + number);
			Transform guns = Make("Guns", go.transform).transform;
			foreach (BulletInfo.Element element in Elements(detail.bulletElement))
				Gun(guns, detail.bulletShotType, element, rank);
			if (rank > 0)
				Launcher(Make("MissileLaunchers", go.transform).transform, rank);

			var pet = (PetControler)go.AddComponent(type);
			pet.nameOfPet = name;
			pet.type = detail.type;
			// each level: 2% more damage to the ship's bullets (4% rare, 6% legendary), 1% more gold for each rank
			pet.bonusToPc = Enumerable.Range(1, levels).Select(level => new PetBonusToPc { damageBonus = 2f * level * (rank + 1), goldBonus = level * rank }).ToArray();
			pet.itemLauncherPrefab = Scenes.Set(pet.itemLauncherPrefab, Shared("Prefabs/Pets/ItemLauncher", launcher => {
				ItemLauncherController items = launcher.AddComponent<ItemLauncherController>();
				items.itemTypeDrop = Drops();
				items.minItemDrop = 1;
				items.maxItemDrop = 2;
			}));
			// for each level: how often 029 throws an item, how soon 032's shield comes back, how many seconds more the
			// ship's dual gun (033), double score (034), magnet (035) and hyper dash (036) items last
			if (pet is Pet029Controller) ((Pet029Controller)pet).timeDelayThrowItem = PerLevel(level => 10.5f - 0.5f * level);
			if (pet is Pet032Controller) ((Pet032Controller)pet).timeDelayToCreateShield = PerLevel(level => 21f - level);
			if (pet is Pet033Controller) ((Pet033Controller)pet).timeBonusUseDualGunItem = PerLevel(level => 0.5f * level);
			if (pet is Pet034Controller) ((Pet034Controller)pet).timeBonusUseDoubleScoreItem = PerLevel(level => 0.5f * level);
			if (pet is Pet035Controller) ((Pet035Controller)pet).timeBonusUseMagnetItem = PerLevel(level => 0.5f * level);
			if (pet is Pet036Controller) ((Pet036Controller)pet).timeBonusUseHyperDashItem = PerLevel(level => 0.2f * level);
			return pet;
		}

		static List<float> PerLevel(Func<int, float> value)
		{
			return Enumerable.Range(1, levels).Select(value).ToList();
		}

		// The elements of the bullets: one gun for each (the two-element pets have two guns).
		static BulletInfo.Element[] Elements(BulletElement element)
		{
			switch (element)
			{
				case BulletElement.darkfire: return new[] { BulletInfo.Element.dark, BulletInfo.Element.fire };
				case BulletElement.electricFire: return new[] { BulletInfo.Element.lightning, BulletInfo.Element.fire };
				case BulletElement.darkWater: return new[] { BulletInfo.Element.dark, BulletInfo.Element.ice };
				case BulletElement.electricWater: return new[] { BulletInfo.Element.lightning, BulletInfo.Element.ice };
				default: return new[] { (BulletInfo.Element)element };
			}
		}

		// A gun of the pet's kind of shot: a laser or pursuing bullets aimed at the nearest monster, exploding bullets,
		// bullets that go through (penetration) or slow (freeze), else plain bullets; damage 5 a level (10 rare, 15
		// legendary).
		static void Gun(Transform guns, BulletShotType shot, BulletInfo.Element element, int rank)
		{
			GameObject go = Make("Gun", guns);
			string bullet = shot == BulletShotType.laser ? "Bullets/PetLaser" : shot == BulletShotType.explosion ? "Bullets/PetBomb" : "Bullets/PetBullet";
			if (shot == BulletShotType.laser || shot == BulletShotType.pursue)
				go.AddComponent<FindTargetController>().targetType = FindTargetController.TargetType.enemy;
			GunControler gun = shot == BulletShotType.laser ? go.AddComponent<GunLaserController>()
				: shot == BulletShotType.pursue ? (GunControler)go.AddComponent<GunPursueControler>() : go.AddComponent<GunNormalControler>();
			gun.bulletType = BulletTypes(Bullet(bullet, "BulletOfPet"), levels, level => 5f * level * (rank + 1));
			foreach (BulletType type in gun.bulletType)
				type.speedOfLazerStrike = 0.6f; // a laser's strikes
			BulletInfo info = Resources.Load<BulletInfo>(bullet);
			if (shot == BulletShotType.explosion && info.style != BulletInfo.BulletStyle.canExplode)
			{
				info.style = BulletInfo.BulletStyle.canExplode;
				info.explosionBonus = Scenes.Set(info.explosionBonus, Explosion("Prefabs/Explosions/PetExplosion", 1.2f, 0f, 0f));
			}
			gun.elementOfBullet = element;
			gun.canPenetrated = shot == BulletShotType.penetration;
			gun.slowRatio = shot == BulletShotType.freeze ? 30f : 0f;
			gun.speedOfBullet = 15f;
			gun.timeDelayToShot = 0.4f;
			gun.rangeShot = 20f;
			gun.numBulletPerShot = 1;
			gun.effShot = Scenes.Set(gun.effShot, Effect());
		}

		// A missile launcher pointing up: a missile every 2 s that seeks the nearest monster, 10 damage a level (20
		// legendary).
		static void Launcher(Transform launchers, int rank)
		{
			GameObject go = Make("Launcher", launchers);
			go.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			MissileLauncherControler launcher = go.AddComponent<MissileLauncherControler>();
			GameObject missile = Shared("Bullets/Missile", prefab => {
				BulletInfo info = prefab.AddComponent<BulletInfo>();
				info.effectHit = Scenes.Set(info.effectHit, Effect());
				info.effCritical = Scenes.Set(info.effCritical, Effect());
				prefab.AddComponent<MissileControler>();
				GameObject body = Part("Body", prefab.transform);
				body.tag = "Missile";
				body.AddComponent<Collider2D>();
				Part("PosOfEffectHit", body.transform); // where a hit shows (the bosses look it up)
				GameObject rada = Part("Rada", prefab.transform); // what it sees: a monster within 6
				rada.AddComponent<Collider2D>().radius = 6f;
				rada.AddComponent<RadaControler>();
			});
			launcher.missileType = Enumerable.Range(1, levels).Select(level => new MissileType { missileImage = missile, damage = 10f * level * rank }).ToArray();
			launcher.poolNameOfMissile = "Bullets";
			launcher.listTagOfTarget = new[] { "Enemy" };
			launcher.speedOfMissile = 8f;
			launcher.rotSpeedOfMissile = 180f;
			launcher.timeDelayToFire = 2f;
			launcher.numMissilePerFire = 1;
			launcher.degreeDefault = 90f;
		}
	}
}
