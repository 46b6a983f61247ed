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
	protected GameServer server;
	private string serverData;

	protected GameTest()
	{
		Player.reset();
		Player.echo = false;
		Player.platform = RuntimePlatform.LinuxPlayer;
		Player.operatingSystem = "Linux stand-in";
		dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Player.persistentDataPath = dataPath;
	}

	// The stand-in game server, answering from this test's own data files before the defaults.
	protected void startServer()
	{
		serverData = Path.Combine(dataPath, "server");
		Directory.CreateDirectory(serverData);
		server = new GameServer(serverData, GameServer.defaultDataDir());
		server.log = s => Player.log.Add(s);
		server.start();
		Environment.SetEnvironmentVariable("GAME_SERVER_PROXY", server.proxy);
		LayerConnection.connectionAllRemove();
	}

	protected void serverFile(string path, string text)
	{
		string file = Path.Combine(serverData, path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, text);
	}

	protected static string text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	// Starts the game as the example does, and runs it until the launch scene is up.
	protected void start(string launchScene)
	{
		MainScene.build(launchScene);
		Player.runFrames(3);
	}

	public virtual void Dispose()
	{
		if (server != null) server.stop();
		Player.reset();
		try {
			Directory.Delete(dataPath, true);
		} catch (IOException) {
		}
	}
}
