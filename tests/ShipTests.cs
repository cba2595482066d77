using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 20's ships in a run: each flies with its own parts (PcPlayer02's revive, PcPlayer06's elemental spirits).
public class ShipTests : RunTest
{
	// The player owns that ship and flies it: the run starts and the ship's intro is over.
	static T Fly<T>(IDPlayer id) where T : PcPlayerControler
	{
		PlayerSetting.Instance.AddNewPcPlayerInfoWithId(id);
		PlayerSetting.Instance.EquipPcPlayerWithId(id);
		LoadGamePlay();
		Engine.RunSeconds(1f);
		return (T)PcPlayerManager.GetInstance().GetControlerOfPlayer();
	}

	// PcPlayer02's first hit doesn't end the run: a second later the ship comes back in a blast that kills a monster
	// beside it; the second hit ends the run.
	[Fact]
	public void Ship02RevivesOnceInABlast()
	{
		PcPlayer02Controller ship = Fly<PcPlayer02Controller>(IDPlayer.pc02);
		Assert.True(Engine.RunUntil(() => Monsters().Length == 5 && Monsters()[0].transform.position.y < 9f));
		MonsterControler[] row = Monsters();
		Hit(row[0], ship);
		Assert.False(ship.CanRevive);
		Assert.Equal(GamePlayManager.State.play, GamePlayManager.GetInstance().state);
		Engine.RunSeconds(1.1f);
		LeanTween.cancel(row[1].gameObject);
		row[1].transform.position = ship.transform.position + new Vector3(3f, 0f, 0f);
		Engine.RunFrames(2);
		Assert.False(row[1].gameObject.activeSelf);

		Hit(row[2], ship);
		Assert.Equal(GamePlayManager.State.end, GamePlayManager.GetInstance().state);
	}

	// PcPlayer06 summons its four spirits one by one to free places above it; each fires its element's bullets for its
	// time (the spirit life ability's 4 s), then goes back below the screen.
	[Fact]
	public void Ship06SummonsSpiritsThatFireThenLeave()
	{
		PcPlayer06Controller ship = Fly<PcPlayer06Controller>(IDPlayer.pc06);
		ElementalSpiritController[] spirits = Object.FindObjectsOfType<ElementalSpiritController>();
		Assert.Equal(4, spirits.Length);
		ElementalSpiritController spirit = null;
		Assert.True(Engine.RunUntil(() => (spirit = spirits.FirstOrDefault(s => s.CurrentState == ElementalSpiritController.State.fire)) != null, 5f));
		Vector3 place = spirit.transform.position;
		Assert.Contains(ship.partternOfSpirit.transform.GetComponentsInChildren<Transform>(), t => (t.position - place).magnitude < 0.01f);
		BulletInfo.Element element = spirit.guncontroler[0].elementOfBullet;
		Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<BulletInfo>().Any(b => b.element == element), 1f));
		Assert.True(Engine.RunUntil(() => spirit.CurrentState == ElementalSpiritController.State.none, 5f));
		Assert.True(spirit.transform.position.y < -9f);
	}
}
