// Stand-in for the race builder that makes a race's objects: only the members the scripts call.
// createRaceObj makes World/race (or race) holding the "horses" (RaceManager and a RaceHorse a
// runner, on a straight course of the race's distance from the gate), the gate and the camera
// sensor, and puts the race camera on Camera(3D).
using UnityEngine;

public class RaceAllManager : MonoBehaviour
{
	public void createRaceObj(OneRaceData data, object a, object b, object c, bool d)
	{
		Debug.Log("createRaceObj: course " + data.raceData.racetrack_id + ", " + data.raceData.distance + "m, " + data.horseDataList.Count + " horses");
		GameObject race = new GameObject("race");
		GameObject world = GameObject.Find("World");
		if (world != null) {
			race.transform.parent = world.transform;
		}

		GameObject horses = new GameObject("horses");
		horses.transform.parent = race.transform;
		RaceManager manager = horses.AddComponent<RaceManager>();
		manager.raceData = data;
		manager.courseLength = data.raceData.distance;
		manager.phase = RaceManager.PHASE_RACE;

		// the course runs on 100 units past the goal
		float[,] course = { { 0f, 0f }, { 0f, data.raceData.distance + 100f } };
		foreach (OneRaceHorseData horseData in data.horseDataList) {
			GameObject go = new GameObject("raceHorse" + horseData.number);
			go.transform.parent = horses.transform;
			RaceHorse horse = go.AddComponent<RaceHorse>();
			horse.self = go;
			horse.modelHorse = go;
			horse.isPlayer = horseData.mine_flg;
			horse.horseNumber = horseData.number;
			horse.maxSpeed = 0.5f + horseData.speed / 200f;
			horse.course = course;
			horse.reset();
			GameObject number = new GameObject("number");
			number.transform.parent = go.transform;
			number.AddComponent<TextMesh>().text = (horseData.number + 1).ToString();
		}

		GameObject cam = GameObject.Find("Camera(3D)");
		if (cam == null) {
			cam = new GameObject("Camera(3D)");
			cam.AddComponent<Camera>();
			cam.AddComponent<SuperCamera>();
		}
		if (cam.GetComponent<RaceCamera>() == null) {
			cam.AddComponent<RaceCamera>();
		}

		new GameObject("gate").AddComponent<RaceGate>().transform.parent = race.transform;
		new GameObject("sensor").AddComponent<RaceSensor>().transform.parent = race.transform;
	}

	// Shows or hides the horses' numbers.
	public static void showMeshFlag(bool flag, int racetrackId)
	{
		foreach (RaceHorse horse in GameObject.Find("horses").GetComponentsInChildren<RaceHorse>()) {
			horse.transform.FindChild("number").gameObject.SetActive(flag);
		}
	}
}
