// Base class of the game's tests: each test starts on a fresh engine (Engine.Reset) with its own data folder, the
// Player's scenes and a default profile saved in that folder.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A folder of each test's own, so no test reads a save or a leaderboard left by another.
	/// </summary>
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "NovaStrikersTest_" + Guid.NewGuid().ToString("N"));
	protected readonly string saveFile;

	protected GameTest()
	{
		// Reset first: the folder and save path set next must land on the fresh engine, not the
		// last test's.
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		// PlayerSetting keeps its save path from the first launch: point it at this test's folder
		saveFile = Path.Combine(Application.persistentDataPath, "PlayerInfo" + SaveData.extension);
		typeof(PlayerSetting).GetField("filePath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, saveFile);
		PlayerSetting.ResetToDefault();
		// a new launch loads the data assets again
		foreach (Type data in new[] { typeof(DataPlayerList), typeof(DataPetList), typeof(DataLeagueList) })
			data.GetField("instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly).SetValue(null, null);
		// Registered after the profile and the data reset, so the scenes load on this test's data.
		Player.Scenes.Register();
	}

	// The Home scene as the Player builds it, its Start over.
	protected static HomeScreenController LoadHome()
	{
		Application.LoadLevel("Home");
		// Two frames: the first runs the new scene's Awake, the second its Start.
		Engine.RunFrames(2);
		return HomeScreenController.Instance;
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		// Reset before deleting, so nothing still running can write into the folder while it goes.
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
