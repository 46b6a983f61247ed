// Stand-in for the race simulation's manager on the "horses" object: only the members the scripts
// call. Each frame it runs every horse a step until it has covered courseLength and tells the race
// camera which horse leads; the replay runs the race again, and its end opens the result board.
using UnityEngine;

public class RaceManager : MonoBehaviour
{
	// phase: 1 running, 3 goal (set by RaceSensor), 4 replay, 5 result board
	public const int PHASE_RACE = 1;
	public const int PHASE_REPLAY = 4;
	public const int PHASE_RESULT = 5;

	public OneRaceData raceData;
	public int courseLength;
	public bool playSlowMotion;
	public bool playerInSlowMotion;
	public int phase;

	private RaceCamera raceCamera;
	private bool replaying;

	void Start()
	{
		raceCamera = GameObject.Find("Camera(3D)").GetComponent<RaceCamera>();
	}

	void Update()
	{
		RaceHorse leader = null;
		bool running = false;
		foreach (Transform t in transform) {
			RaceHorse horse = t.GetComponent<RaceHorse>();
			if (horse.distanceTravelled < courseLength) {
				horse.move(1);
				running = true;
			}
			if (leader == null || horse.distanceTravelled > leader.distanceTravelled) {
				leader = horse;
			}
		}
		raceCamera.leadingHorse = leader;
		if (replaying && !running && phase != PHASE_RESULT) {
			beginResultBoard();
		}
	}

	// Runs the race again from the gate under the course's replay camera.
	public void beginReplay()
	{
		Debug.Log("RaceManager: replay");
		phase = PHASE_REPLAY;
		replaying = true;
		foreach (Transform t in transform) {
			t.GetComponent<RaceHorse>().reset();
		}
		if (raceCamera.replayCameraSettings != null) {
			raceCamera.updateAutoCamera(raceCamera.replayCameraSettings, false);
		}
	}

	// The race's end: the result board (the winners circle) opens from here.
	public void beginResultBoard()
	{
		Debug.Log("RaceManager: result board");
		phase = PHASE_RESULT;
	}
}
