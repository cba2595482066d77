using System.Linq;
using UnityEngine;
using Xunit;

public class PetTests : RunTest
{
	// Job 30: the drone equipped on the left flies at its slot beside the ship; with the ship it fires its gun and
	// its missiles at the drone's level, its combined special skill (attack +50%) raises its gun's damage, and its
	// level's bonus raises the ship's damage and the run's gold bonus.
	[Fact]
	public void DroneFollowsFiresAndGivesItsBonuses()
	{
		PlayerSetting.Instance.AddPetInfo(new PetInfo { id = "7", nameOfPet = NameOfPet.pet007, level = 2, exp = "0",
			specialSkill = new SpecialSkill(SpecialSkillType.increaseAttack, 50f) });
		PlayerSetting.Instance.idPetInLeft = "7";
		GamePlayManager game = LoadGamePlay();
		DronePrefab(DataPetList.Instance.listPetController.First(p => p != null && p.nameOfPet == NameOfPet.pet007));
		Engine.RunSeconds(1.5f);

		PetControler pet = PcPlayerManager.GetInstance().GetControlerOfPet(0);
		Transform slot = PcPlayerManager.GetInstance().GetPlayer().transform.FindChild("PetSlots").GetChild(0);
		Assert.Equal(slot.position.x, pet.transform.position.x, 2);
		Assert.Equal(slot.position.y, pet.transform.position.y, 2);
		BulletControler[] petBullets = Object.FindObjectsOfType<BulletControler>().Where(b => b.name == "PetBullet(Clone)").ToArray();
		Assert.NotEmpty(petBullets);
		Assert.All(petBullets, b => Assert.Equal(12f, b.GetComponent<BulletInfo>().damageBasic));
		MissileControler[] missiles = Object.FindObjectsOfType<MissileControler>();
		Assert.NotEmpty(missiles);
		Assert.All(missiles, m => Assert.Equal(30f, m.GetComponent<BulletInfo>().damageBasic));
		Assert.Equal(15f, PcPlayerManager.GetInstance().GetControlerOfPlayer().GetGunControler().GetDamageBasicOfBullet());
		Assert.Equal(0.2, game.collectionInfo.percentGoldBonus, 3);
	}

	// What the drone's prefab holds: a bonus to the ship for each level, a gun and a missile launcher with their
	// damage for each level.
	static void DronePrefab(PetControler prefab)
	{
		Object.DestroyImmediate(prefab.transform.FindChild("Guns").gameObject);
		prefab.bonusToPc = new[] { new PetBonusToPc { damageBonus = 10f }, new PetBonusToPc { damageBonus = 50f, goldBonus = 20f } };
		GunNormalControler gun = Part(Part(prefab.transform, "Guns").transform, "Gun").AddComponent<GunNormalControler>();
		GameObject bullet = Resources.Load<BulletControler>("Bullets/PetBullet").gameObject;
		gun.bulletType = new[] { 4f, 8f }.Select(damage => new BulletType { damage = damage, bulletElementSprite = new ElementSprite { normal = bullet } }).ToArray();
		gun.speedOfBullet = gun.rangeShot = 20f;
		gun.timeDelayToShot = 0.2f;
		gun.numBulletPerShot = 1;
		MissileLauncherControler launcher = Part(Part(prefab.transform, "MissileLaunchers").transform, "Launcher").AddComponent<MissileLauncherControler>();
		MissileControler missile = Resources.Load<MissileControler>("Missiles/Missile");
		Part(missile.transform, "Rada").AddComponent<RadaControler>();
		launcher.missileType = new[] { 20f, 30f }.Select(damage => new MissileType { missileImage = missile.gameObject, damage = damage }).ToArray();
		launcher.poolNameOfMissile = "Bullets";
		launcher.timeDelayToFire = 0.5f;
		launcher.numMissilePerFire = 1;
	}

	// A part of a prefab (the pet's Guns and its gun, the missile's Rada), a placeholder for what it lacks.
	static GameObject Part(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.isPlaceholder = true;
		go.transform.SetParent(parent, false);
		return go;
	}
}
