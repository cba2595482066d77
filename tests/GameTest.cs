// Base class of the game's tests: each test starts on a fresh engine (Engine.Reset) with its own empty data folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "NovaStrikersTest_" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
