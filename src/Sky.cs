using UnityEngine;

/// <summary>
/// The sky dome around a 3D scene: Awake makes it (prefabs/effects/sky/sky) as the object "Sky"
/// under this one; setupWeather gives it the weather's texture and tint.
/// </summary>
public class Sky : MonoBehaviour
{
	private static readonly string[] weatherNames = { "clear", "cloudy", "rain" };
	private static readonly Color[] weatherTints = { Color.white, new Color(0.7f, 0.7f, 0.7f), new Color(0.45f, 0.45f, 0.5f) };

	public GameObject sky;

	void Awake()
	{
		sky = (GameObject)Instantiate(Resources.Load("prefabs/effects/sky/sky"));
		sky.name = "Sky";
		sky.transform.parent = transform;
	}

	/// <summary>
	/// weather: 0 clear, 1 cloudy, 2 rain (as a race's weather); night darkens the tint.
	/// </summary>
	public void setupWeather(int weather, bool night)
	{
		Material material = sky.renderer.material;
		material.mainTexture = Resources.Load("textures/sky/sky_" + weatherNames[weather]) as Texture;
		material.color = night ? weatherTints[weather] * new Color(0.3f, 0.3f, 0.4f) : weatherTints[weather];
	}
}
