using UnityEngine;

/// <summary>
/// The objects of the main scene "SceneMain" that the scripts find by name, as the Unity scene
/// holds them, with the start object last.
/// </summary>
public static class MainScene
{
	public static GameObject build(string launchScene)
	{
		Player.loadedLevelName = "SceneMain";
		new GameObject("Managers");

		GameObject camera3D = new GameObject("Camera(3D)");
		camera3D.AddComponent<Camera>();
		camera3D.AddComponent<SuperCamera>();
		camera3D.AddComponent<AudioListener>();
		camera3D.AddComponent<UICamera>();

		GameObject camera2D = new GameObject("Camera(2D)");
		camera2D.AddComponent<Camera>().orthographic = true;
		camera2D.AddComponent<UICamera>();
		new GameObject("Anchor(Up)").transform.parent = camera2D.transform;

		GameObject cameraGUI = new GameObject("Camera(GUI)");
		cameraGUI.AddComponent<Camera>().orthographic = true;

		new GameObject("World");

		// The Inspector's values are in place before Awake, so the object wakes once they are set.
		GameObject start = new GameObject("SceneAwake");
		start.SetActive(false);
		SceneAwake awake = start.AddComponent<SceneAwake>();
		awake.googleAnalytics = start.AddComponent<GoogleAnalyticsV4>();
		awake.launchScene = launchScene;
		awake.romDate = "2014-10-01";
		start.SetActive(true);
		return start;
	}
}
