using System.Linq;
using UnityEngine;
using Xunit;

public class GunTests : RunTest
{
	// Job 26: once the ship flies, its gun fires bullets from the "Bullets" pool carrying the damage of the ship's
	// bullet level; they fly up off the screen and go back to the pool; a double-bullet item fires two side by side
	// for its time (here 1 s, and 10 s more from the ship's Dual Gun Booster); paused (as a hyper dash does) the gun
	// holds its fire until resumed.
	[Fact]
	public void ShipGunFiresBulletsOfItsLevel()
	{
		// Set before the run loads, so the ship is built with bullet level 3.
		PlayerSetting.Instance.GetCurrentPcInfo().lvBullet = 3;
		LoadGamePlay();
		// Shortened on the prefab before the ship is made; the booster's 10 s come on top, 11 s in
		// all.
		ShipPrefab().timeUseDoubleBullet = 1f;
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		BulletControler bullet = Bullets().First();
		// The damage that bullet level 3 gives.
		Assert.Equal(30f, bullet.GetComponent<BulletInfo>().damageBasic);
		Assert.Equal(ship.GetGun().transform.position.x, bullet.transform.position.x);
		float top = bullet.transform.position.y; // up to the top of the screen, then back to the pool and fired again
		// Track the highest point the bullet reaches; a drop in height means it went back to the
		// pool and was fired again from the gun. The limit is 2 s.
		Assert.True(Engine.RunUntil(() => { if (bullet.transform.position.y < top) return true; top = bullet.transform.position.y; return false; }, 2f));
		// Above 12 means it left the top of the screen before being reused.
		Assert.True(top > 12f);

		ship.isImmortal = true; // meanwhile out of harm's way, with no wave to drop items
		MonsterManagerControler.GetInstance().StopCreateWave();
		ship.UsingDoubleBulletItem();
		Engine.RunSeconds(0.25f);
		BulletControler[] pair = Bullets().Take(2).ToArray();
		Assert.Equal(pair[0].transform.position.y, pair[1].transform.position.y);
		Assert.Equal(1f, Mathf.Abs(pair[0].transform.position.x - pair[1].transform.position.x), 3);
		// 0.25 + 10.5 = 10.75 s into the item's 11 s: still fired side by side.
		Engine.RunSeconds(10.5f);
		Assert.Equal(Bullets()[0].transform.position.y, Bullets()[1].transform.position.y);
		// At 11.25 s the item is over: one bullet a shot, so the two lowest are at different
		// heights.
		Engine.RunSeconds(0.5f);
		Assert.NotEqual(Bullets()[0].transform.position.y, Bullets()[1].transform.position.y);

		PcPlayerManager.GetInstance().PauseShotAll();
		// Long enough for the bullets already in flight to leave the screen, so an empty list
		// means none was fired while paused.
		Engine.RunSeconds(1.2f);
		Assert.Empty(Bullets());
		PcPlayerManager.GetInstance().ResumeShotAll();
		Engine.RunSeconds(0.25f);
		Assert.NotEmpty(Bullets());
	}

	// The drones' kinds of gun, at level 2 (+150% from the ship's Pet Power Booster): Carcara's bullets (10 damage)
	// turn to the nearest monster; Entecho's exploding fire bullets do no damage themselves, their explosion hurts what
	// it touches (10, fire: 150% to a normal monster).
	[Fact]
	public void DroneGunsPursueAndExplode()
	{
		EquipPet(NameOfPet.pet016, 2, true);
		EquipPet(NameOfPet.pet009, 2, false);
		GamePlayManager game = LoadGamePlay();
		game.waveManagerInfo.tyLeRaChimBom = game.waveManagerInfo.tyLeRaRuongVang = 0f;
		Assert.True(Engine.RunUntil(() => Monsters().Length == 5)); // the first wave, above the screen
		MonsterControler monster = Monsters()[0]; // far left: out of the ship's and the drones' lines
		// Wait until the monster is on screen, below 10, and a drone bomb is in flight to put on
		// it.
		Assert.True(Engine.RunUntil(() => monster.transform.position.y < 10f && Bullets().Any(b => b.name == "PetBomb(Clone)")));
		BulletControler bomb = Bullets().First(b => b.name == "PetBomb(Clone)");
		Hit(monster, bomb);
		// The bomb's hit spawns the explosion; its contact with the monster comes a frame later.
		Engine.RunFrames(2); // the explosion's contact
		Assert.False(bomb.gameObject.activeSelf);
		// From 20 hp: the explosion's 10, ×1.5 for fire = 15, ×2.5 for level 2 = 37.5, leaving
		// -17.5; the bomb itself adds nothing.
		Assert.Equal(20f - 15f * 2.5f, monster.GetInfo().hp); // the explosion's only

		// A turned bullet, z angle not 0, shows it pursues a monster; it must happen within 1 s.
		Assert.True(Engine.RunUntil(() => Bullets().Any(b => b.name == "PetBullet(Clone)" && b.transform.eulerAngles.z != 0f), 1f));
		// 10 × 2.5 = 25 for every drone bullet at level 2.
		Assert.All(Bullets().Where(b => b.name == "PetBullet(Clone)"), b => Assert.Equal(10f * 2.5f, b.GetComponent<BulletInfo>().damageBasic));
	}

	// Job 26: a drone's pursuing gun (Carcara's) that fires two bullets a shot fires them side by side about itself.
	[Fact]
	public void PursueGunFiresItsBulletsAboutItself()
	{
		EquipPet(NameOfPet.pet016, 1, true);
		LoadGamePlay();
		// A second in, the gun already fires one bullet a shot; the change below takes effect on
		// the shots after it.
		Engine.RunSeconds(1f); // before the first wave: nothing to pursue, the bullets fly straight up
		GunControler gun = PcPlayerManager.GetInstance().GetControlerOfPet(0).GetControlersOfGun()[0];
		gun.numBulletPerShot = 2;
		Engine.RunSeconds(0.5f);
		BulletControler[] pair = Bullets().Where(b => b.name == "PetBullet(Clone)").Take(2).ToArray();
		Assert.Equal(pair[0].transform.position.y, pair[1].transform.position.y);
		// Side by side about the gun: their midpoint is the gun's x, to 3 decimals.
		Assert.Equal(gun.transform.position.x, (pair[0].transform.position.x + pair[1].transform.position.x) / 2f, 3);
	}

	// The bullets in flight, newest (lowest) first.
	static BulletControler[] Bullets()
	{
		// Bullets fly up, so the lowest is the one fired most recently.
		return Object.FindObjectsOfType<BulletControler>().OrderBy(b => b.transform.position.y).ToArray();
	}
}
