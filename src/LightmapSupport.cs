using UnityEngine;

public class LightmapSupport
{
	/// <summary>
	/// Puts lightmaps/name/LightmapFar-0 … count-1 in the scene's lightmaps; a missing one stays null.
	/// </summary>
	public static void changeLightmap(string name, int count)
	{
		LightmapData[] lightmaps = new LightmapData[count];
		for (int i = 0; i < count; i++)
		{
			lightmaps[i] = new LightmapData();
			lightmaps[i].lightmapFar = Resources.Load("lightmaps/" + name + "/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;
		}
		LightmapSettings.lightmaps = lightmaps;
	}
}
