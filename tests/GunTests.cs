using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests : RunTest
{
	// Job 26: once the ship flies, its gun fires bullets from the "Bullets" pool carrying the damage of the ship's
	// bullet level; they fly up off the screen and go back to the pool; a double-bullet item fires two side by side
	// for its time; paused (as a hyper dash does) the gun holds its fire until resumed.
	[Fact]
	public void ShipGunFiresBulletsOfItsLevel()
	{
		PlayerSetting.Instance.GetCurrentPcInfo().lvBullet = 3;
		LoadGamePlay();
		ShipPrefab().timeUseDoubleBullet = 1f;
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		BulletControler bullet = Bullets().First();
		Assert.Equal(30f, bullet.GetComponent<BulletInfo>().damageBasic);
		Assert.Equal(ship.GetGun().transform.position.x, bullet.transform.position.x);
		float top = bullet.transform.position.y; // up to the top of the screen, then back to the pool and fired again
		Assert.True(Engine.RunUntil(() => { if (bullet.transform.position.y < top) return true; top = bullet.transform.position.y; return false; }, 2f));
		Assert.True(top > 12f);

		ship.UsingDoubleBulletItem();
		Engine.RunSeconds(0.25f);
		BulletControler[] pair = Bullets().Take(2).ToArray();
		Assert.Equal(pair[0].transform.position.y, pair[1].transform.position.y);
		Assert.Equal(1f, Mathf.Abs(pair[0].transform.position.x - pair[1].transform.position.x), 3);
		Engine.RunSeconds(1f);
		Assert.NotEqual(Bullets()[0].transform.position.y, Bullets()[1].transform.position.y);

		PcPlayerManager.GetInstance().PauseShotAll();
		Engine.RunSeconds(1.2f);
		Assert.Empty(Bullets());
		PcPlayerManager.GetInstance().ResumeShotAll();
		Engine.RunSeconds(0.25f);
		Assert.NotEmpty(Bullets());
	}

	// The gun kinds (here on a pet, started with the ship's gun) each fire their own bullets with the damage of
	// the pet's level.
	[Fact]
	public void EveryGunKindFiresBulletsOfItsLevel()
	{
		PlayerSetting.Instance.AddPetInfo(new PetInfo { id = "7", nameOfPet = NameOfPet.pet007, level = 2, exp = "0" });
		PlayerSetting.Instance.idPetInLeft = "7";
		LoadGamePlay();
		Transform guns = new GameObject("Guns").transform;
		PetControler pet = DataPetList.Instance.listPetController.First(p => p != null && p.nameOfPet == NameOfPet.pet007);
		Object.DestroyImmediate(pet.transform.FindChild("Guns").gameObject);
		guns.SetParent(pet.transform, false);
		System.Type[] kinds = { typeof(GunPursueControler), typeof(GunSpreadControler), typeof(GunMachineController),
			typeof(GunSpreadRandomController), typeof(GunSpiralControler), typeof(GunSpreadAndPursueControler) };
		foreach (System.Type kind in kinds)
		{
			GameObject go = new GameObject(kind.Name);
			go.isPlaceholder = true;
			go.transform.SetParent(guns, false);
			var gun = (GunControler)go.AddComponent(kind);
			GameObject bullet = Resources.Load<BulletControler>("Bullets/" + kind.Name).gameObject;
			gun.bulletType = new[] { 5f, 7f }.Select(damage => new BulletType { damage = damage, bulletElementSprite = new ElementSprite { normal = bullet } }).ToArray();
			gun.speedOfBullet = 10f;
			gun.timeDelayToShot = 0.2f;
			gun.rangeShot = 20f;
			gun.numBulletPerShot = 1;
		}
		GunSpreadRandomController random = guns.GetChild(3).GetComponent<GunSpreadRandomController>();
		random.randomBullet = new RandomValue { min = 1, max = 2 };
		random.randomSpeed = new RandomValue { min = 10, max = 10 };
		guns.GetChild(5).GetComponent<GunSpreadAndPursueControler>().anchorPoints.Add(new AnchorPointToStartPursue { r = 1f });
		Engine.RunSeconds(1.5f);

		foreach (System.Type kind in kinds)
		{
			BulletControler[] fired = Bullets().Where(b => b.name == kind.Name + "(Clone)").ToArray();
			Assert.True(fired.Length > 0, kind.Name);
			Assert.All(fired, b => Assert.Equal(7f, b.GetComponent<BulletInfo>().damageBasic));
		}
	}

	// The bullets in flight, newest (lowest) first.
	static BulletControler[] Bullets()
	{
		return Object.FindObjectsOfType<BulletControler>().OrderBy(b => b.transform.position.y).ToArray();
	}
}
