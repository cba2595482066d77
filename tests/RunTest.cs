// Base class of the tests of a run in the GamePlay scene: the player is past the first run's tutorial.
using System.Linq;
using UnityEngine;

public abstract class RunTest : GameTest
{
	protected RunTest()
	{
		// This skips the tutorial of the first run.
		PlayerSetting.Instance.playFirstTime = false;
	}

	// The GamePlay scene as the Player builds it (Start on the next frame); the boss comes after that many waves (0:
	// at the first; by default as many as the scene says).
	protected static GamePlayManager LoadGamePlay(int wavesBeforeBoss = -1)
	{
		Application.LoadLevel("GamePlay");
		// Start runs on the next frame, so the manager exists only after one step.
		Engine.Step();
		GamePlayManager game = GamePlayManager.GetInstance();
		if (wavesBeforeBoss >= 0)
			game.waveManagerInfo.minRdWaveToFightBoss = game.waveManagerInfo.maxRdWaveToFightBoss = wavesBeforeBoss;
		return game;
	}

	// A drone of the player's at that level, equipped on the left or on the right.
	protected static void EquipPet(NameOfPet name, int level, bool left, SpecialSkill skill = null)
	{
		// The id comes from the enum value, so the same drone always gets the same id.
		string id = ((int)name).ToString();
		PlayerSetting.Instance.AddPetInfo(new PetInfo { id = id, nameOfPet = name, level = level, exp = "0", specialSkill = skill ?? new SpecialSkill() });
		if (left) PlayerSetting.Instance.idPetInLeft = id;
		else PlayerSetting.Instance.idPetInRight = id;
	}

	// The ship prefab that the scene's data holds (installed on the next frame).
	protected static PcPlayerControler ShipPrefab()
	{
		// Null entries in the list are skipped.
		return DataPlayerList.Instance.listPlayer.First(p => p != null && p.idPlayer == PlayerSetting.Instance.GetCurrentPcInfo().id);
	}

	// The newest bullet that the ship's gun has fired.
	protected static BulletControler ShipBullet()
	{
		// Bullets fly up from the ship, so the lowest one is the newest.
		return Object.FindObjectsOfType<BulletControler>().OrderBy(b => b.transform.position.y).First();
	}

	// The monsters on the screen, left to right.
	protected static MonsterControler[] Monsters()
	{
		return Object.FindObjectsOfType<MonsterControler>().OrderBy(m => m.transform.position.x).ToArray();
	}

	// The other (a bullet, an item, the ship) is put on the target's check collider, or on the target, its flight
	// stopped: the physics step reports the contact.
	protected static void Hit(Component target, Component other)
	{
		Transform check = target.transform.FindChild("CheckCollider");
		// Cancelling the tween keeps it from moving the object away from the target.
		LeanTween.cancel(other.gameObject);
		other.transform.position = (check != null ? check : target.transform).position;
		// Two frames let the physics step report the contact and its handlers run.
		Engine.RunFrames(2);
	}
}
