/*
 * Tests for the social screens: the SNS scene's Facebook invite and message buttons, and the share
 * widget posting to Twitter and Facebook. The signed-in users and the friend list come from the
 * FACEBOOK_USER, FACEBOOK_FRIENDS and TWITTER_USER environment variables. These are set per test
 * and cleared in Dispose so none carries into the next test. Server answers are served as files,
 * and posts are checked through Player.log lines.
 */
using System;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	private static readonly string[] settings = { "FACEBOOK_USER", "FACEBOOK_FRIENDS", "TWITTER_USER" };

	public override void Dispose()
	{
		// Setting a variable to null deletes it for the process.
		foreach (string s in settings) Environment.SetEnvironmentVariable(s, null);
		base.Dispose();
	}

	private void startSns(string user)
	{
		// A null user removes FACEBOOK_USER, which is the not-signed-in case.
		Environment.SetEnvironmentVariable("FACEBOOK_USER", user);
		// Friends are id:name:flag triples; flag 0 friends are offered invites and flag 1 friends
		// messages.
		Environment.SetEnvironmentVariable("FACEBOOK_FRIENDS", "201:Ann:0,202:Bob:0,203:Cid:1,204:Dee:1,205:Eve:1");
		// A server is started only if the test has none, so a test can serve files first.
		if (server == null) startServer();
		start("SceneSns");
	}

	private static void tap(string path)
	{
		Player.tap(path);
		// One frame after each tap makes its result visible.
		Player.runFrames(1);
	}

	private static bool countIs(string label, string n)
	{
		// countIs("Label(InviteNum)", "5") holds once that label reads "Today 5 Person".
		return text("Facebook/" + label) == "Today " + n + " Person";
	}

	[Fact]
	public void theFriendsScreenSendsInvitesAndCloses()
	{
		startServer();
		// The file name carries facebook_ids=201, so it answers the invite to friend 201 with
		// invite_num 4.
		serverFile("game/invite/savefacebookinvite@facebook_ids=201.json", "{\"connection_result\":\"1\",\"result_type\":\"1\",\"invite_num\":\"4\",\"delete_list\":\"\",\"send_reward_flag\":\"0\",\"invite_hide\":\"0\"}");
		startSns("1001,s1001");

		// The screen starts with five invites and three messages left.
		Assert.True(Player.runUntil(() => countIs("Label(InviteNum)", "5"), 300));
		Assert.Equal("Today 3 Person", text("Facebook/Label(MessageNum)"));
		Assert.Equal("Invite", text("Button(FacebookInvite)/Label"));
		Assert.Equal("CommonButtonBlue", GameObject.Find("Button(FacebookMessage)/Background").GetComponent<UISprite>().spriteName);

		// Invites go to friends who don't play; the count comes back from the server.
		tap("Button(FacebookInvite)");
		Assert.NotNull(GameObject.Find("FriendList/Friend(202)"));
		Assert.Null(GameObject.Find("FriendList/Friend(203)"));
		tap("FriendList/Friend(201)");
		tap("FriendList/Button(Send)");
		// After sending, the count comes from the server's invite_num, and the list closes.
		Assert.True(Player.runUntil(() => countIs("Label(InviteNum)", "4"), 300));
		Assert.Null(GameObject.Find("FriendList"));

		// The invited friend is left out next time; messages go to friends who play.
		tap("Button(FacebookInvite)");
		// Friend 201 is left out of the next invite list.
		Assert.Null(GameObject.Find("FriendList/Friend(201)"));
		tap("Button(FacebookMessage)");
		Assert.NotNull(GameObject.Find("FriendList/Friend(203)"));
		Assert.Null(GameObject.Find("FriendList/Friend(202)"));

		tap("Anchor(Bottom)/Button(Close)");
		// The scene is gone two frames after Close.
		Player.runFrames(2);
		Assert.Null(GameObject.Find("SceneSns(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void theButtonsFollowTheServerAndTheSignIn()
	{
		// User 2002 may no longer invite, and lists and picks fewer friends.
		startSns("2002");
		Assert.True(Player.runUntil(() => countIs("Label(MessageNum)", "1"), 300));
		Assert.Equal("Sent", text("Button(FacebookInvite)/Label"));
		// The invite button is gray and labelled Sent, and tapping it opens no list.
		Assert.Equal("CommonButtonGray", GameObject.Find("Button(FacebookInvite)/Background").GetComponent<UISprite>().spriteName);
		tap("Button(FacebookInvite)");
		Assert.Null(GameObject.Find("FriendList"));
		tap("Button(FacebookMessage)");
		// The message list has four children, the Send button among them.
		Assert.Equal(4, GameObject.Find("FriendList").transform.childCount);
		tap("FriendList/Friend(203)");
		tap("FriendList/Friend(204)");
		Assert.Equal("[v] Cid", text("FriendList/Friend(203)"));
		// With 204 picked after 203, only 203 shows the [v] mark.
		Assert.Equal("Dee", text("FriendList/Friend(204)"));
		tap("FriendList/Button(Send)");
		Assert.True(Player.runUntil(() => countIs("Label(MessageNum)", "0"), 300));
		Assert.Equal("Sent", text("Button(FacebookMessage)/Label"));

		// Nobody signed in: nothing is asked and both stay grey.
		Player.reset();
		// persistentDataPath is set again after the reset, from the test's dataPath.
		Player.persistentDataPath = dataPath;
		startSns(null);
		Player.runFrames(30);
		// No getfacebookinvitenum request is logged without a user.
		Assert.DoesNotContain(Player.log, l => l.Contains("getfacebookinvitenum"));
		Assert.Equal("CommonButtonGray", GameObject.Find("Button(FacebookMessage)/Background").GetComponent<UISprite>().spriteName);
		tap("Button(FacebookMessage)");
		Assert.Null(GameObject.Find("FriendList"));
		Assert.Empty(Player.errors);
	}

	// The share widget as LayerBorn makes it; a debug level has started no scene before it.
	private void shareWidget(int type, bool fromTitle = true)
	{
		if (server == null) startServer();
		// With fromTitle false, no scene is started before the widget.
		if (fromTitle) start("SceneTitle");
		// The widget prefab is loaded, named as the tests look it up, and given an SNManager of
		// the requested type.
		GameObject ui = UnityEngine.Object.Instantiate(Resources.Load("prefabs/Common/socialNetworkingUI")) as GameObject;
		ui.name = "socialNetworkingUI";
		ui.AddComponent<SNManager>().type = type;
		// Waits up to 300 frames for layer connections to end; the result is not asserted.
		Player.runUntil(() => !SceneManager.Instance.hasLayerConnection(), 300);
	}

	[Fact]
	public void theShareWidgetOnTheBornScreenPostsToTwitterAndShowsTheReward()
	{
		Environment.SetEnvironmentVariable("TWITTER_USER", "ann");
		startServer();
		start("SceneBorn");
		Player.runUntil(() => GameObject.Find("CommonComment(Clone)") != null, 300);
		Player.runFrames(10);
		tap("bgButton");
		Player.runFrames(10);
		tap("bgButton");
		Player.runUntil(() => GameObject.Find("BornInput(Clone)") != null, 30);
		Player.runFrames(2);
		Player.type("Input", "Comet");
		tap("BornInput(Clone)/Button(OK)");
		Player.runFrames(10);
		// The birth flow: the comment, two background taps, the name Comet, OK, then the dialog's
		// OK.
		tap("CommonDialog(Clone)/Panel/Button(OK)");
		Assert.True(Player.runUntil(() => GameObject.Find("layerBorn(Clone)/Anchor(Bottom)/socialNetworkingUI/buttonTwitter") != null, 300));
		Player.runUntil(() => !SceneManager.Instance.hasLayerConnection(), 300);
		// The server's post message is empty: the default one.
		Assert.Equal(Localiz.str[727], GameObject.Find("socialNetworkingUI").GetComponent<SNManager>().postMessage);

		// Not signed in: the login signs in, then the confirmation shows the message and link.
		tap("buttonTwitter");
		// The expected text joins localized strings 226, 227 and 228 around the owner and horse
		// names, then a space and the link.
		string message = Localiz.str[226] + GameObject.Find("layerBorn(Clone)").GetComponent<LayerBorn>().ownerName + Localiz.str[227] + "Comet" + Localiz.str[228] + " www.horse-game.example";
		Assert.Equal(message, text("confirmationPanel/Label"));
		tap("confirmationPanel/Button(OK)");
		// The post is logged under the Twitter user before the message.
		Assert.Contains("TwitterAndroid.postStatusUpdate @ann: " + message, Player.log);
		Assert.True(Player.runUntil(() => GameObject.Find("socialNetworkingUI/socialNetworkingAfterPostMessage(Clone)") != null, 300));
		tap("socialNetworkingAfterPostMessage(Clone)/Button(Close)");
		Assert.Null(GameObject.Find("socialNetworkingAfterPostMessage(Clone)"));

		// Signed in now: straight to the confirmation; the second post earns nothing.
		tap("buttonTwitter");
		tap("confirmationPanel/Button(OK)");
		// Waits for the second sns/post request.
		Player.runUntil(() => Player.log.FindAll(l => l.Contains("sns/post")).Count == 2, 300);
		Player.runFrames(5);
		Assert.Null(GameObject.Find("socialNetworkingAfterPostMessage(Clone)"));
		// The login dialog appeared only once, at the first post.
		Assert.Single(Player.log.FindAll(l => l.Contains("showLoginDialog")));
		Assert.Empty(Player.errors);
	}

	// With no SceneAwake, the session's key pair is made at the widget's first request.
	[Fact]
	public void theShareWidgetOnADeviceThatNeverRanSceneAwakeGetsItsCodeAndTheReward()
	{
		Environment.SetEnvironmentVariable("TWITTER_USER", "ann");
		shareWidget(SNManager.SN_CAMPAIGN, false);
		// The widget holds the invitation code it received.
		Assert.Equal("K7Q2M9", GameObject.Find("socialNetworkingUI").GetComponent<SNManager>().invitationCode);
		tap("buttonTwitter");
		tap("confirmationPanel/Button(OK)");
		Assert.True(Player.runUntil(() => GameObject.Find("socialNetworkingAfterPostMessage(Clone)") != null, 300));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void theShareWidgetNeedsASignInAndTakesTheServersMessage()
	{
		startServer();
		// The code is empty and the message is set; the Facebook post uses this message plus
		// localized string 220.
		serverFile("game/invite/getinvitationcode.json", "{\"invitation_code\":\"\",\"post_message\":\"Come race\"}");
		shareWidget(SNManager.SN_CAMPAIGN);

		// No account given: the logins fail and nothing is shown or posted.
		tap("buttonTwitter");
		tap("buttonFaceBook");
		// Without an account neither login shows a confirmation panel.
		Assert.Null(GameObject.Find("confirmationPanel"));

		Player.reset();
		Player.persistentDataPath = dataPath;
		Environment.SetEnvironmentVariable("FACEBOOK_USER", "1001");
		shareWidget(SNManager.SN_CAMPAIGN);
		tap("buttonFaceBook");
		Assert.Equal("Come race" + Localiz.str[220], text("confirmationPanel/Label"));
		tap("confirmationPanel/Button(OK)");
		// The feed post is logged under user 1001.
		Assert.Contains("FacebookAccessor.postFeed @1001: Come race" + Localiz.str[220], Player.log);
		Assert.True(Player.runUntil(() => GameObject.Find("socialNetworkingAfterPostMessage(Clone)") != null, 300));
		Assert.Empty(Player.errors);
	}
}
