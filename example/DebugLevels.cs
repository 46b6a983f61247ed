using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The debug levels, each started by its level name instead of the main scene: only that level's
/// objects, with the Inspector's values (name=value arguments set the level script's int fields;
/// course=NAME names DebugTrackMain's course object). The gacha shows' levels are named as their
/// scenes.
/// </summary>
public static class DebugLevels
{
	public static bool build(string level, Dictionary<string, string> values)
	{
		switch (level) {
		case "DebugTrackMain":
			string course;
			new GameObject(values.TryGetValue("course", out course) ? course : "courseTokyo");
			GameObject main = new GameObject("DebugTrackMain");
			main.AddComponent<RaceAllManager>();
			DebugTrackMain script = main.AddComponent<DebugTrackMain>();
			foreach (KeyValuePair<string, string> v in values) {
				FieldInfo f = typeof(DebugTrackMain).GetField(v.Key);
				if (f != null) f.SetValue(script, int.Parse(v.Value));
			}
			break;
		case "DebugCourseLength":
			GameObject camera = new GameObject("Camera(3D)");
			camera.AddComponent<Camera>();
			camera.AddComponent<SuperCamera>();
			// Happy Valley: the main loop, and the 2400 chute that joins it at its waypoint 1
			path("happyvalleyGrassMain", 0, 0, 400, 0, 500, 100, 400, 200, 0, 200, -100, 100);
			path("happyvalleyGrass2400", -200, -40, 300, -10);
			GameObject horse = new GameObject("raceHorse");
			GameObject model = new GameObject("model");
			model.transform.parent = horse.transform;
			horse.AddComponent<RaceHorse>().modelHorse = model;
			new GameObject("DebugCourseLength").AddComponent<DebugCourseLength>();
			break;
		case "SceneGachaReceipt":
		case "SceneGachaMerge":
			// the show's scene over the 3D camera it drives, on its default horses
			GameObject camera3D = new GameObject("Camera(3D)");
			camera3D.AddComponent<Camera>();
			camera3D.AddComponent<SuperCamera>();
			camera3D.AddComponent<AudioListener>();
			camera3D.AddComponent<UICamera>();
			Player.loadedLevelName = level;
			SceneManager.Instance.push(level);
			break;
		case "test":
			// the scene's lightmap array, whose far maps the viewer replaces
			LightmapSettings.lightmaps = new LightmapData[] { new LightmapData(), new LightmapData(), new LightmapData(), new LightmapData() };
			new GameObject("pivot").AddComponent<test>();
			break;
		case "AnimationHokanGuide":
			animated(level, "walkAbareGuide", "walkGuide", "walkKaroyakaGuide", "walkKubiJougeGuide", "walkKubiSitaGuide");
			break;
		case "AnimationHokanHorseBaby":
			animated(level, "hidariMukiBaby", "kubiBuruburuBaby", "kubiNobasiBaby", "kubiSukosiBaby", "kusaBaby",
				"migiAsiAgeBaby", "sleepBaby", "standbyBaby", "tailHappyBaby", "tailWhipBaby");
			break;
		case "RandomTexHorse":
			// a race horse's mesh three levels under raceHorse3, with its number, body and helmet materials
			Transform parent = new GameObject("raceHorse3").transform;
			foreach (string name in new string[] { "horseJockey", "HorseSkeleton", "mesh" }) {
				GameObject child = new GameObject(name);
				child.transform.parent = parent;
				parent = child.transform;
			}
			parent.gameObject.AddComponent<SkinnedMeshRenderer>().materials = new Material[] { new Material(), new Material(), new Material() };
			parent.gameObject.AddComponent<RandomTexHorse>();
			break;
		default:
			return false;
		}
		Player.loadedLevelName = level;
		return true;
	}

	// A model whose Animation holds the clips, and the level's script.
	private static void animated(string level, params string[] clips)
	{
		GameObject go = new GameObject("model");
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips) {
			AnimationClip c = new AnimationClip();
			c.name = clip;
			animation.AddClip(c, clip);
		}
		go.AddComponent(level);
	}

	// A VectorCourse whose children are the waypoints (x, z pairs).
	private static void path(string name, params float[] xz)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<VectorCourse>();
		for (int i = 0; i < xz.Length; i += 2) {
			GameObject point = new GameObject("point" + i / 2);
			point.transform.parent = go.transform;
			point.transform.position = new Vector3(xz[i], 0f, xz[i + 1]);
		}
	}
}
