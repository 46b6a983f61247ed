// Stand-in for the Facebook sign-in and friend-list service: only the members the scripts call.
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

	public void deleteInviteList(string list)
	{
	}

	public void getFacebookFriendList()
	{
	}

	public void showFriendList(string filter)
	{
	}
}
