// Stand-in for the Twitter plugin (a sign-in and posting service): the login dialog signs in the
// account the setting TWITTER_USER gives and keeps it in the device's data folder, as the plugin
// keeps its token; with none the login fails. A post is logged; nothing goes outside.
using System;
using System.IO;
using UnityEngine;

public static class TwitterAndroid
{
	private static string accountFile
	{
		get { return Path.Combine(Application.persistentDataPath, "twitter_account.txt"); }
	}

	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("TwitterAndroid.init");
	}

	public static bool isLoggedIn()
	{
		return File.Exists(accountFile);
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("TwitterAndroid.postStatusUpdate @" + File.ReadAllText(accountFile) + ": " + status);
	}

	public static void showLoginDialog()
	{
		string user = Environment.GetEnvironmentVariable("TWITTER_USER");
		Debug.Log("TwitterAndroid.showLoginDialog: " + user);
		if (string.IsNullOrEmpty(user)) {
			TwitterManager.raise(false, "no account");
			return;
		}
		File.WriteAllText(accountFile, user);
		TwitterManager.raise(true, user);
	}
}

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void raise(bool succeeded, string arg)
	{
		Action<string> e = succeeded ? loginSucceededEvent : loginFailedEvent;
		if (e == null) return;
		foreach (Action<string> handler in e.GetInvocationList()) {
			// Handlers of objects a player reset forgot (their OnDestroy never ran) are skipped.
			if (handler.Target is UnityEngine.Object && (UnityEngine.Object)handler.Target == null) continue;
			handler(arg);
		}
	}
}
