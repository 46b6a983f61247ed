using UnityEngine;

/// <summary>
/// The analytics tracker the scenes log to: the start object's GoogleAnalyticsV4, which the
/// plugin keeps from its Awake, since the start object goes when the first scene is up.
/// </summary>
public static class GA_base
{
	private static GoogleAnalyticsV4 _googleAnalytics;

	public static GoogleAnalyticsV4 googleAnalytics
	{
		get
		{
			if ((object)_googleAnalytics == null)
			{
				_googleAnalytics = GoogleAnalyticsV4.instance;
			}
			return _googleAnalytics;
		}
	}
}
