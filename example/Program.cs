using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as the Unity player would: makes the main scene, runs frames, and reads the
/// commands on standard input that stand for a person's touches.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string launchScene = "SceneTitle";
		string serverData = null;
		Dictionary<string, string> values = new Dictionary<string, string>();
		Player.persistentDataPath = Path.GetFullPath("data");
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--data") Player.persistentDataPath = Path.GetFullPath(args[++i]);
			else if (args[i] == "--server-data") serverData = Path.GetFullPath(args[++i]);
			else if (args[i] == "--android") {
				Player.platform = RuntimePlatform.Android;
				Player.operatingSystem = "Android OS 4.4.2 / API-19";
			} else if (args[i].Contains('=')) {
				string[] v = args[i].Split('=', 2);
				values[v[0]] = v[1];
			} else launchScene = args[i];
		}
		Directory.CreateDirectory(Player.persistentDataPath);

		// The stand-in game server runs beside the game unless the setting already points at one.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_PROXY"))) {
			GameServer server = serverData == null ? new GameServer(GameServer.defaultDataDir()) : new GameServer(serverData, GameServer.defaultDataDir());
			server.start();
			Environment.SetEnvironmentVariable("GAME_SERVER_PROXY", server.proxy);
		}

		// A debug level is started by its own name, with its own objects instead of the main scene.
		if (!DebugLevels.build(launchScene, values)) MainScene.build(launchScene);
		// arg=JSON: the argument a web page would give the launch scene (webView.sceneChangeArg).
		string arg;
		if (values.TryGetValue("arg", out arg)) DataManager.Instance.webView.sceneChangeArg = arg;
		// page=APPS/PAGE: the page a screen would name before it pushes sceneWebView.
		if (values.TryGetValue("page", out arg)) {
			DataManager.Instance.webView.apps = arg.Split('/', 2)[0];
			DataManager.Instance.webView.page = arg.Split('/', 2)[1];
		}
		Player.runFrames(30);
		Console.WriteLine(Player.screen());

		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0]) {
			case "tap":
				Player.tap(line.Trim().Substring(4).Trim());
				Player.runFrames(1);
				break;
			case "type":
				Player.type(words[1], words.Length > 2 ? words[2] : string.Empty);
				break;
			case "touch":
				Player.touch(new Vector3(number(words[1]), number(words[2]), 0f));
				Player.runFrames(2);
				break;
			case "drag":
				string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Player.drag(new Vector3(number(p[1]), number(p[2]), 0f), new Vector3(number(p[3]), number(p[4]), 0f), p.Length > 5 ? int.Parse(p[5]) : 10);
				Player.runFrames(p.Length > 5 ? int.Parse(p[5]) + 2 : 12);
				break;
			case "gui":
				Player.pressGuiButton(line.Trim().Substring(3).Trim());
				Player.runFrames(1);
				break;
			case "back":
				Player.pressKey(KeyCode.Escape);
				Player.runFrames(1);
				break;
			case "frames":
				Player.runFrames(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			case "screen":
				Console.WriteLine(Player.screen());
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("commands: tap PATH | type PATH TEXT | touch X Y | drag X1 Y1 X2 Y2 [N] | gui LABEL | back | frames N | screen | quit");
				break;
			}
		}
	}

	private static float number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
