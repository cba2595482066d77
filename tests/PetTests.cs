using System.Linq;
using UnityEngine;
using Xunit;

public class PetTests : RunTest
{
	// Job 30: the drone equipped on the left (Amel, rare: 10 damage a level, missiles of 10 a level) flies at its slot
	// beside the ship; with the ship it fires its gun and its missiles at the drone's level 2, its combined special
	// skill (attack +50%) and the ship's Pet Power Booster (+150%) raise its gun's damage, and its level's bonus (4% a
	// level, 1% gold a level) raises the ship's damage and the run's gold bonus.
	[Fact]
	public void DroneFollowsFiresAndGivesItsBonuses()
	{
		EquipPet(NameOfPet.pet005, 2, true, new SpecialSkill(SpecialSkillType.increaseAttack, 50f));
		GamePlayManager game = LoadGamePlay();
		// Three seconds lets the drone reach its slot and fire both its gun and its missiles.
		Engine.RunSeconds(3f);

		PetControler pet = PcPlayerManager.GetInstance().GetControlerOfPet(0);
		Transform slot = PcPlayerManager.GetInstance().GetPlayer().transform.FindChild("PetSlots").GetChild(0);
		Assert.Equal(slot.position.x, pet.transform.position.x, 2);
		Assert.Equal(slot.position.y, pet.transform.position.y, 2);
		BulletControler[] petBullets = Object.FindObjectsOfType<BulletControler>().Where(b => b.name == "PetBullet(Clone)").ToArray();
		Assert.NotEmpty(petBullets);
		Assert.All(petBullets, b => Assert.Equal(30f * 2.5f, b.GetComponent<BulletInfo>().damageBasic));
		MissileControler[] missiles = Object.FindObjectsOfType<MissileControler>();
		Assert.NotEmpty(missiles);
		// 10 a level at level 2 gives 20.
		Assert.All(missiles, m => Assert.Equal(20f, m.GetComponent<BulletInfo>().damageBasic));
		// The ship's 10 at bullet level 1, plus 4% for each of the drone's 2 levels: 10 × 1.08 =
		// 10.8.
		Assert.Equal(10.8f, PcPlayerManager.GetInstance().GetControlerOfPlayer().GetGunControler().GetDamageBasicOfBullet(), 3);
		// 1% a level at level 2 gives 0.02.
		Assert.Equal(0.02, game.collectionInfo.percentGoldBonus, 3);
	}

	// The support drones: Iris (level 4) makes the ship's magnet (8 s, 10 s more from its Magnet Booster) last 2 s
	// more; Prioria's shield takes a hit for the ship, which then can't be hurt for a while.
	[Fact]
	public void SupportDronesLengthenItemsAndShieldTheShip()
	{
		EquipPet(NameOfPet.pet035, 4, true);
		EquipPet(NameOfPet.pet032, 1, false);
		LoadGamePlay();
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		// 8 s base, 10 s from the booster and 2 s from Iris.
		Assert.Equal(8f + 10f + 2f, ship.timeUseMagnet, 3);
		ship.SetUpHit();
		// The shield took the hit, so the ship is still flying.
		Assert.Equal(PcPlayerControler.State.fly, ship.CurrentState);
		Assert.True(ship.isImmortal);
	}
}
