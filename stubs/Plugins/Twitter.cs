// Stand-in for the Twitter plugin (a sign-in and posting service): nobody is signed in and
// nothing is posted outside; calls are logged.
using System;
using UnityEngine;

public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("TwitterAndroid.init");
	}

	public static bool isLoggedIn()
	{
		return false;
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("TwitterAndroid.postStatusUpdate: " + status);
	}

	public static void showLoginDialog()
	{
		Debug.Log("TwitterAndroid.showLoginDialog");
	}
}

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<bool> tweetSheetCompletedEvent;
}
