using System.Collections;
using UnityEngine;
using Xunit;

public class ConnectionTests : GameTest
{
	private HttpConnectionScriptBase answered;

	private void request(string page)
	{
		HttpConnectionScriptBase script = new HttpConnectionScriptBase();
		script.setUrl(UtilityFunction.makeURL("game", page));
		// The callback stores the finished script. It stays null when the request is dropped.
		LayerConnection.ConnectionStart(script, s => answered = s);
	}

	private string dialog()
	{
		Player.runUntil(() => GameObject.Find("CommonDialog(Clone)") != null, 30);
		Player.runFrames(6);
		return GameObject.Find("CommonDialog(Clone)/Panel/Label").GetComponent<UILabel>().text;
	}

	private void ok()
	{
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
		Player.runFrames(3);
	}

	private void startWithServer()
	{
		start("SceneTitle");
		startServer();
	}

	// The server's side of the handshake decrypts with the keys the game sends (RSA, then Triple
	// DES): the device id it logs is the game's.
	[Fact]
	public void aFreshDeviceGetsTheSessionThenTheReply()
	{
		startWithServer();
		serverFile("game/invite/savefacebookinvite@request_id=13.json", "{\"connection_result\":\"1\",\"result_type\":\"2\",\"invite_num\":\"3\",\"delete_list\":\"a,b\",\"send_reward_flag\":\"0\",\"invite_hide\":\"1\"}");
		HttpConnectionScriptSendFacebookInviteData script = new HttpConnectionScriptSendFacebookInviteData();
		script.initSendData("10", "11,12", "13");
		// Sorted so the comparison ignores field order in the form.
		string[] form = script.getFormDataToString().Split('&');
		System.Array.Sort(form);
		Assert.Equal(new string[] { "facebook_ids=11,12", "request_id=13", "sender_facebook_id=10" }, form);
		LayerConnection.ConnectionStart(script, s => answered = s);
		Assert.True(Player.runUntil(() => answered != null, 30));

		Assert.Equal(3, script.inviteNum);
		Assert.Equal("a,b", script.deleteList);
		string[] order = Player.log.FindAll(l => l.StartsWith("[server]")).ConvertAll(l => l.Substring(l.IndexOf("-> "))).ToArray();
		// Order of the handshake: the request is refused as a session error, a new session is
		// made, then the device id is sent. Only after that, at order[3], is the original request
		// answered. 0..3 takes the first three entries.
		Assert.Equal(new string[] { "-> 200 session error", "-> 200 new session", "-> 200 device " + PluginManager.Instance.getUIID() }, order[0..3]);
		Assert.EndsWith("savefacebookinvite@request_id=13.json", order[3]);
		Player.runFrames(2);
		Assert.False(SceneManager.Instance.hasLayerConnection());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aDeviceTheServerDoesNotListGetsNoDataAndGoesToTheTitle()
	{
		startWithServer();
		// The device list names a different id, so this device is refused after the handshake.
		serverFile("devices.txt", "another-device");
		serverFile("game/farm/top.json", "{}");
		SceneManager.Instance.popAll();
		SceneManager.Instance.push("SceneOption");
		Player.runFrames(3);
		request("farm/top");
		Assert.True(Player.runUntil(() => Player.log.Exists(l => l.EndsWith("-> 200 device " + PluginManager.Instance.getUIID())), 60));
		Player.runFrames(3);

		Assert.NotNull(GameObject.Find("SceneTitle(Clone)"));
		Assert.Null(GameObject.Find("SceneOption(Clone)"));
		// The request is dropped with the connection layer, not sent again.
		Player.runFrames(30);
		Assert.False(SceneManager.Instance.hasLayerConnection());
		// A single session error shows the request was not retried.
		Assert.Single(Player.log.FindAll(l => l.EndsWith("-> 200 session error")));
		Assert.Null(answered);
	}

	[Fact]
	public void maintenanceShowsTheMaintenancePageWithNoWayOut()
	{
		startWithServer();
		// Error code 2 is maintenance. The page it leads to has no Close or Back button, checked
		// below.
		serverFile("game/farm/top.json", "{\"error_code\":\"2\"}");
		request("farm/top");

		Assert.Equal(Localiz.str[SEID.ID699], dialog());
		ok();
		Player.runFrames(5);
		Assert.NotNull(GameObject.Find("sceneWebView(Clone)"));
		Assert.Null(GameObject.Find("SceneTitle(Clone)"));
		Assert.Equal(Localiz.str[380], GameObject.Find("layerWebView/Title").GetComponent<UILabel>().text);
		Assert.StartsWith("Under maintenance", GameObject.Find("layerWebView/WebViewObject").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("layerWebView/Button(Close)"));
		Assert.Null(GameObject.Find("layerWebView/Button(Back)"));
		Assert.Null(answered);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void anErrorIsRetriedAndTheThirdRetryFailingGoesToTheTitle()
	{
		startWithServer();
		// The first element fails with its own message, shown as-is. OK retries, and the second
		// element answers.
		serverFile("game/farm/top.json", "[{\"error_code\":\"3\",\"error_message\":\"Busy\"},{\"ok\":\"1\"}]");
		request("farm/top");
		Assert.Equal("Busy", dialog());
		ok();
		Assert.NotNull(answered);

		// A page with no data file fails as a lost connection.
		answered = null;
		request("farm/none");
		// Three retries each show the lost-connection message. The fourth failure shows 698
		// instead.
		for (int i = 0; i < 3; i++) {
			Assert.Equal(Localiz.str[SEID.ID700], dialog());
			ok();
		}
		Assert.Equal(Localiz.str[SEID.ID698], dialog());
		// The "-" default tells a cleared key (empty) from a missing one.
		Assert.Equal(string.Empty, PreviewLabs.PlayerPrefs.GetString("CNCT_DATA0", "-"));
		ok();
		Assert.NotNull(GameObject.Find("SceneTitle(Clone)"));
		Assert.False(SceneManager.Instance.hasLayerConnection());
		Assert.Null(answered);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void goToTitleAnotherUserAndAnErrorUnderTheWebViewGoToTheTitleWithTheKeyCleared()
	{
		startWithServer();
		serverFile("game/farm/top.json", "[{\"error_code\":\"4\"},{\"error_code\":\"5\"},{\"error_code\":\"3\"}]");
		DataManager.Instance.webView.page = "maintenance/top";
		// Codes 4, 5 and 3 each go to the title. For code 3, which is otherwise retried, the open
		// web view turns it into message 717.
		foreach (int id in new int[] { SEID.ID701, SEID.ID702, SEID.ID717 }) {
			if (id == SEID.ID717) {
				SceneManager.Instance.push("sceneWebView");
			}
			request("farm/top");
			Assert.Equal(Localiz.str[id], dialog());
			Assert.Null(GameObject.Find("sceneWebView(Clone)"));
			// CNCT_DATA1 is cleared on every one of these paths.
			Assert.Equal(string.Empty, PreviewLabs.PlayerPrefs.GetString("CNCT_DATA1", "-"));
			ok();
			Assert.NotNull(GameObject.Find("SceneTitle(Clone)"));
		}
		Assert.Null(answered);
		Assert.Empty(Player.errors);
	}
}
