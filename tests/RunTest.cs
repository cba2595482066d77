// Base class of the tests of a run in the GamePlay scene: the player is past the first run's tutorial.
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class RunTest : GameTest
{
	protected RunTest()
	{
		PlayerSetting.Instance.playFirstTime = false;
	}

	// The GamePlay scene as the Player builds it (Start on the next frame); the boss comes after that many waves (0:
	// at the first, as the scene's own setting has it).
	protected static GamePlayManager LoadGamePlay(int wavesBeforeBoss = 5)
	{
		Application.LoadLevel("GamePlay");
		Engine.Step();
		GamePlayManager game = GamePlayManager.GetInstance();
		game.waveManagerInfo.minRdWaveToFightBoss = game.waveManagerInfo.maxRdWaveToFightBoss = wavesBeforeBoss;
		return game;
	}

	// The ship prefab that the scene's data holds (installed on the next frame).
	protected static PcPlayerControler ShipPrefab()
	{
		return DataPlayerList.Instance.listPlayer.First(p => p != null && p.idPlayer == PlayerSetting.Instance.GetCurrentPcInfo().id);
	}

	// The newest bullet that the ship's gun has fired.
	protected static BulletControler ShipBullet()
	{
		return Object.FindObjectsOfType<BulletControler>().OrderBy(b => b.transform.position.y).First();
	}

	// What the physics engine does when the other's collider enters the target's trigger (on its check collider part
	// if it has one, as ships and monsters do).
	protected static void Hit(Component target, GameObject other)
	{
		Transform check = target.transform.FindChild("CheckCollider");
		Component trigger = check != null ? check.GetComponent<MonoBehaviour>() : target;
		trigger.GetType().GetMethod("OnTriggerEnter2D", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(trigger, new object[] { other.GetComponent<Collider2D>() });
	}
}
