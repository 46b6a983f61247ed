using UnityEngine;

/// <summary>
/// The sky around a 3D scene: Awake makes the object "Sky" under this one, setupWeather sets its weather.
/// </summary>
public class Sky : MonoBehaviour
{
	public GameObject sky;

	void Awake()
	{
		sky = new GameObject();
		sky.name = "Sky";
		sky.transform.parent = transform;
	}

	public void setupWeather(int weather, bool b)
	{
	}
}
