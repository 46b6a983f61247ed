// Stand-in for the Google Analytics V4 plugin (an analytics service): it logs what it is given.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession()
	{
		Debug.Log("GoogleAnalyticsV4.StartSession");
	}

	public void LogScreen(string title)
	{
		Debug.Log("GoogleAnalyticsV4.LogScreen: " + title);
	}
}
