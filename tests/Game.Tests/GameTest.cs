using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh on an empty data folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		Player.reset();
		Player.echo = false;
		Player.platform = RuntimePlatform.LinuxPlayer;
		Player.operatingSystem = "Linux stand-in";
		UnityEngine.Random.seed = 7;
		dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Player.persistentDataPath = dataPath;
	}

	// Starts the game as the example does, and runs it until the launch scene is up.
	protected void start(string launchScene)
	{
		MainScene.build(launchScene);
		Player.runFrames(3);
	}

	public virtual void Dispose()
	{
		Player.reset();
		try {
			Directory.Delete(dataPath, true);
		} catch (IOException) {
		}
	}
}
