using UnityEngine;

/// <summary>
/// The analytics tracker the scenes log to: the start object's GoogleAnalyticsV4, kept once
/// found, since the start object goes when the first scene is up.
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
				_googleAnalytics = (GoogleAnalyticsV4)Object.FindObjectOfType(typeof(GoogleAnalyticsV4));
				// A launch scene that pushes its first layer in Start comes after the start object is gone.
				if (_googleAnalytics == null)
				{
					_googleAnalytics = new GameObject("singleton GoogleAnalyticsV4").AddComponent<GoogleAnalyticsV4>();
					Object.DontDestroyOnLoad(_googleAnalytics.gameObject);
				}
			}
			return _googleAnalytics;
		}
	}
}
