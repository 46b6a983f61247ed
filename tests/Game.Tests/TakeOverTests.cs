/*
 * Drives the take-over screen: the Back and New buttons, a device-token lookup that asks for
 * confirmation before taking an account over, and Continue, which opens a restore web page whose
 * answer picks the result dialog. On Android the device token comes from the GCM_REGISTRATION_ID
 * environment variable read at start, so Dispose clears it. Dialogs are found under the layer
 * path, and the helpers wait on frames before and after each tap.
 */
using System;
using UnityEngine;
using Xunit;

public class TakeOverTests : GameTest
{
	private const string LAYER = "SceneTakeOver(Clone)/layerTakeOver(Clone)/";
	private const string DIALOG = LAYER + "CommonDialog(Clone)/Panel/";

	public override void Dispose()
	{
		// Clears the token so later tests start without one.
		Environment.SetEnvironmentVariable("GCM_REGISTRATION_ID", null);
		base.Dispose();
	}

	// Starts the screen as Android, whose push registration gives the device token.
	private void startAndroid(string registrationId)
	{
		Player.platform = RuntimePlatform.Android;
		Player.operatingSystem = "Android OS 4.4.2 / API-19";
		Environment.SetEnvironmentVariable("GCM_REGISTRATION_ID", registrationId);
		startServer();
		start("SceneTakeOver");
	}

	private string dialogText()
	{
		// Waits up to 300 frames for the label; if it never appears, Find returns null and the
		// next line fails.
		Player.runUntil(() => GameObject.Find(DIALOG + "Label") != null, 300);
		return GameObject.Find(DIALOG + "Label").GetComponent<UILabel>().text;
	}

	private void tapOK()
	{
		// Ten frames before the tap and twenty after, so the dialog is ready for it and the next
		// reply can arrive.
		Player.runFrames(10);
		Player.tap(DIALOG + "Button(OK)");
		Player.runFrames(20);
	}

	[Fact]
	public void backGoesToTheTitleAndNewToTheSetting()
	{
		start("SceneTakeOver");
		Player.tap(LAYER + "Anchor(Up)/Button(Back)");
		Player.runFrames(2);
		Assert.NotNull(GameObject.Find("SceneTitle(Clone)"));
		Assert.Null(GameObject.Find("SceneTakeOver(Clone)"));
		Assert.Empty(Player.errors);

		// Resets the harness so the second start begins from a clean state.
		Player.reset();
		start("SceneTakeOver");
		Player.tap(LAYER + "Anchor(Bottom)/Button(New)");
		Player.runFrames(2);
		Assert.NotNull(GameObject.Find("SceneSetting(Clone)"));
		Assert.Null(GameObject.Find("SceneTakeOver(Clone)"));
	}

	[Fact]
	public void theDeviceTokenFindsTheAccountAndYesTakesItOver()
	{
		startAndroid("APA91-device-1");
		// The token was read from the environment when the screen started.
		Assert.Equal("APA91-device-1", DataManager.Instance.appInfo.deviceToken);

		Player.tap(LAYER + "Anchor(Bottom)/Button(DeviceToken)");
		string text = dialogText();
		// The confirmation shows the found account's details.
		Assert.Contains("48213907", text);
		Assert.Contains("Blue Meadow Farm", text);
		Assert.Contains("2014-11-20", text);

		tapOK();
		Assert.Equal("Loading Success。", dialogText());
		tapOK();
		Assert.NotNull(GameObject.Find("SceneFarm(Clone)"));
		Assert.Null(GameObject.Find("SceneTakeOver(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void eachOtherAnswerShowsItsMessageAndStays()
	{
		// No token (not Android): the server knows no account for it.
		startServer();
		start("SceneTakeOver");
		Player.tap(LAYER + "Anchor(Bottom)/Button(DeviceToken)");
		Assert.Equal(Localiz.str[806], dialogText());
		tapOK();
		Assert.Null(GameObject.Find(DIALOG + "Label"));

		// A found account, then the take-over answers 2, then any other code.
		serverFile("game/takeover/takeoverdevicetoken.json", "[{\"success_code\":\"2\"},{\"success_code\":\"0\"}]");
		DataManager.Instance.appInfo.deviceToken = "APA91-device-2";
		foreach (string message in new string[] { "Unable to load", "Loading Fail。" }) {
			Player.tap(LAYER + "Anchor(Bottom)/Button(DeviceToken)");
			Assert.Contains("Hillside Stud", dialogText());
			tapOK();
			Assert.Equal(message, dialogText());
			tapOK();
			Assert.NotNull(GameObject.Find("SceneTakeOver(Clone)"));
		}

		// Cancel on the confirmation sends nothing.
		Player.tap(LAYER + "Anchor(Bottom)/Button(DeviceToken)");
		dialogText();
		Player.runFrames(10);
		Player.tap(DIALOG + "Button(NG)");
		Player.runFrames(20);
		// Only the two confirmed take-overs were sent; NG sent nothing.
		Assert.Equal(2, Player.log.FindAll(l => l.Contains("takeoverdevicetoken ->")).Count);
		Assert.Empty(Player.errors);
	}

	// Continue opens the restore page, which answers; its dialog shows once the web view closes.
	private string restore(string file, string result)
	{
		// The page passes connection_result to the game unchanged, so a quoted value reaches the
		// game as a JSON string.
		serverFile(file, "<p>Restore</p><script>Unity.call('{\"data\":{\"connection_result\":" + result + "}}');</script>");
		Player.tap(LAYER + "Anchor(Bottom)/Button(Continue)");
		Player.runFrames(5);
		Player.tap("layerWebView/Button(Close)");
		return dialogText();
	}

	[Fact]
	public void continuePostsTheDeviceToTheRestorePageAndGoesToTheFarm()
	{
		startServer();
		start("SceneTakeOver");
		// The served file name carries this device's uiid, so the page is found only when Continue
		// posts that uiid.
		string page = "web/jmb/restore@uiid=" + PluginManager.Instance.getUIID() + ".html";
		Assert.Equal(Localiz.str[455], restore(page, "1"));
		tapOK();
		Assert.NotNull(GameObject.Find("SceneFarm(Clone)"));
		Assert.Null(GameObject.Find("SceneTakeOver(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void anyOtherRestoreAnswerShowsItsFailure()
	{
		startServer();
		start("SceneTakeOver");
		// A result of 0, the string "2" and 7 each map to their own message, and the Continue
		// button stays.
		Assert.Equal(Localiz.str[454], restore("web/jmb/restore.html", "0"));
		tapOK();
		Assert.Equal(Localiz.str[456], restore("web/jmb/restore.html", "\"2\""));
		tapOK();
		Assert.Equal(Localiz.str[453], restore("web/jmb/restore.html", "7"));
		tapOK();
		Assert.NotNull(GameObject.Find(LAYER + "Anchor(Bottom)/Button(Continue)"));
		Assert.Empty(Player.errors);
	}
}
