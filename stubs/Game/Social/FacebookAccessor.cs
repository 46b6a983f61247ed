// Stand-in for the Facebook sign-in and friend-request service behind the friends screen and the
// share button. The signed-in user comes from the setting FACEBOOK_USER ("facebookId" or
// "facebookId,scopedId"; none: nobody is signed in), the friends from FACEBOOK_FRIENDS
// ("id:name:plays,...", plays 1 for a friend who uses the app). The friend selector is a plain list
// of buttons; a send saves the request through the game server. Nothing goes outside.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookAccessor : MonoBehaviour
{
	// Instance members: layerSns reads them through an instance.
	public int BUTTON_TYPE_INVITE = 0;
	public int BUTTON_TYPE_MESSAGE = 1;

	public int pushButtonNum;
	public int facebookInviteNum;
	public int facebookMessageNum;
	public int facebookInviteHide;
	public int facebookMessageHide;
	public int facebookSearchLimit;
	public int facebookSendLimit;
	public int facebookExcludeLimit;
	// "0" means nobody is signed in.
	public string myFacebookId = "0";
	public string myScopedId = "0";

	private List<string[]> friends = new List<string[]>();
	// Friends already invited: left out of the invite list until the server deletes their invite.
	private List<string> invited = new List<string>();
	private List<string> selected = new List<string>();
	private List<string> sending = new List<string>();
	private GameObject friendList;

	void Awake()
	{
		string[] user = setting("FACEBOOK_USER");
		if (user.Length > 0) {
			myFacebookId = user[0];
			myScopedId = user[user.Length - 1];
		}
	}

	private static string[] setting(string name)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? new string[0] : value.Split(',');
	}

	public void deleteInviteList(string list)
	{
		foreach (string id in list.Split(',')) invited.Remove(id);
	}

	public void getFacebookFriendList()
	{
		friends.Clear();
		foreach (string friend in setting("FACEBOOK_FRIENDS")) friends.Add(friend.Split(':'));
	}

	// "app_users" lists the friends who play, "app_non_users" the others not yet invited; at most
	// facebookSearchLimit of them.
	public void showFriendList(string filter)
	{
		pushClose();
		selected.Clear();
		friendList = new GameObject("FriendList");
		friendList.transform.parent = transform;
		foreach (string[] f in friends) {
			if ((f[2] == "1") == (filter == "app_users") && !invited.Contains(f[0]) && friendList.transform.childCount < facebookSearchLimit) {
				addButton("Friend(" + f[0] + ")", f[1], "pushFriend");
			}
		}
		addButton("Button(Send)", Localiz.str[pushButtonNum == BUTTON_TYPE_INVITE ? 816 : 833], "pushSend");
		addButton("Button(Cancel)", "Cancel", "pushClose");
	}

	private void addButton(string name, string text, string functionName)
	{
		GameObject button = new GameObject(name);
		button.transform.parent = friendList.transform;
		button.AddComponent<UILabel>().text = text;
		button.AddComponent<BoxCollider>();
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = gameObject;
		message.functionName = functionName;
	}

	// A tap picks a friend or drops the pick; at most facebookSendLimit are picked.
	private void pushFriend(GameObject button)
	{
		string id = button.name.Substring(7, button.name.Length - 8);
		UILabel label = button.GetComponent<UILabel>();
		if (selected.Remove(id)) {
			label.text = label.text.Substring(4);
		} else if (selected.Count < facebookSendLimit) {
			selected.Add(id);
			label.text = "[v] " + label.text;
		}
	}

	private void pushSend()
	{
		if (selected.Count == 0) return;
		sending = new List<string>(selected);
		string ids = string.Join(",", selected.ToArray());
		string requestId = Guid.NewGuid().ToString("N");
		if (pushButtonNum == BUTTON_TYPE_INVITE) {
			HttpConnectionScriptSendFacebookInviteData script = new HttpConnectionScriptSendFacebookInviteData();
			script.initSendData(myFacebookId, ids, requestId);
			LayerConnection.ConnectionStart(script, recievedInvite);
		} else {
			HttpConnectionScriptSendFacebookMessageData script = new HttpConnectionScriptSendFacebookMessageData();
			script.initSendData(myFacebookId, ids, requestId);
			LayerConnection.ConnectionStart(script, recievedMessage);
		}
		pushClose();
	}

	private void pushClose()
	{
		if (friendList != null) Destroy(friendList);
	}

	private void recievedInvite(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptSendFacebookInviteData reply = (HttpConnectionScriptSendFacebookInviteData)script;
		invited.AddRange(sending);
		facebookInviteNum = reply.inviteNum;
		facebookInviteHide = reply.inviteHide;
		deleteInviteList(reply.deleteList);
	}

	private void recievedMessage(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptSendFacebookMessageData reply = (HttpConnectionScriptSendFacebookMessageData)script;
		facebookMessageNum = reply.messageNum;
		facebookMessageHide = reply.messageHide;
		deleteInviteList(reply.deleteList);
	}

	// The share button's post to the user's feed.
	public void postFeed(string message)
	{
		Debug.Log("FacebookAccessor.postFeed @" + myFacebookId + ": " + message);
	}
}
