using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void startShowsTheTitleAndKeepsTheDeviceId()
	{
		Player.platform = RuntimePlatform.Android;
		start("SceneTitle");

		Assert.NotNull(GameObject.Find("SceneTitle(Clone)/layerTitle(Clone)"));
		Assert.Null(GameObject.Find("SceneAwake"));
		Assert.Contains("GoogleAnalyticsV4.LogScreen: First Load", Player.log);
		Assert.Empty(Player.errors);
		string uiid = PreviewLabs.PlayerPrefs.GetString("UIID", "0");
		Assert.NotEqual("0", uiid);
		Assert.NotEqual(string.Empty, uiid);
		Assert.Equal(uiid, File.ReadAllLines(Path.Combine(dataPath, "Backup.txt"))[0]);
		Assert.Equal("0", PreviewLabs.PlayerPrefs.GetString("QUALITY_LV", "-1"));

		// A second start of the player on the same folder reads the same id back.
		Player.reset();
		Player.persistentDataPath = dataPath;
		start("SceneTitle");
		Assert.Equal(uiid, PluginManager.Instance.getUIID());

		// Another fresh device, whose backup was left empty, gets an id of its own and backs it up.
		Player.reset();
		Player.persistentDataPath = Directory.CreateDirectory(Path.Combine(dataPath, "other")).FullName;
		File.WriteAllText(Path.Combine(Player.persistentDataPath, "Backup.txt"), "");
		start("SceneTitle");
		string other = PluginManager.Instance.getUIID();
		Assert.NotEqual(uiid, other);
		Assert.Equal(other, File.ReadAllLines(Path.Combine(Player.persistentDataPath, "Backup.txt"))[0]);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aLaunchSceneWithNoPrefabIsTriedThreeTimes()
	{
		start("SceneMissing");
		Player.runFrames(5);

		Assert.NotNull(GameObject.Find("SceneAwake"));
		Assert.Equal(3, Player.log.FindAll(l => l.Contains("push no scene SceneMissing")).Count);
	}
}
