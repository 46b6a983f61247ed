using UnityEngine;

/// <summary>
/// The analytics tracker the scenes log to: the start object's GoogleAnalyticsV4, kept by the
/// plugin from its Awake, since the start object goes when the first scene is up.
/// </summary>
public static class GA_base
{
	public static GoogleAnalyticsV4 googleAnalytics
	{
		get
		{
			return GoogleAnalyticsV4.instance;
		}
	}
}
