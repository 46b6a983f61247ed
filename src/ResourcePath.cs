using UnityEngine;

public class ResourcePath
{
	/// <summary>
	/// StreamingAssets sits inside the apk on Android and under Raw in the iOS bundle.
	/// </summary>
	public static string getStreamingAssetsPath()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				return "jar:file://" + Application.dataPath + "!/assets";
			case RuntimePlatform.IPhonePlayer:
				return Application.dataPath + "/Raw";
			default:
				return Application.streamingAssetsPath;
		}
	}
}
