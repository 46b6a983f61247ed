/*
 * Integration tests for the race levels and scenes, each driven frame by frame through Player and
 * checked through camera sets, horses, phases and the error list. Most tests go through debugRace,
 * which builds DebugTrackMain from key=value strings and returns the RaceManager on the horses
 * object. setsApplied reads the applied camera sets back from Player.log in order. Dispose
 * restores the invariant culture, because the first test swaps in a comma-decimal culture. Tests
 * end by asserting Player.errors is empty, except where an error is the expected result.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	// Starts the DebugTrackMain level as the example does, with the given Inspector values.
	private static RaceManager debugRace(params string[] values)
	{
		// Each value is split on '=', with part 0 as the key and part 1 as the value, so "inout=1"
		// becomes inout → 1. A value with no '=' fails at p[1], and a repeated key makes
		// ToDictionary throw.
		DebugLevels.build("DebugTrackMain", values.Select(v => v.Split('=')).ToDictionary(p => p[0], p => p[1]));
		// The caller sees the level after two frames; by then the first test expects set T0 to be
		// applied already.
		Player.runFrames(2);
		return GameObject.Find("horses").GetComponent<RaceManager>();
	}

	// The camera sets RaceSensor has applied, in order.
	private static List<string> setsApplied()
	{
		// Substring(6) strips the six-character "Find: " prefix, so "Find: T0" gives "T0". The
		// list keeps log order, so its Count is how many sets have been applied so far.
		return Player.log.Where(l => l.StartsWith("Find: ")).Select(l => l.Substring(6)).ToList();
	}

	private static RaceCamera raceCamera()
	{
		return GameObject.Find("Camera(3D)").GetComponent<RaceCamera>();
	}

	public override void Dispose()
	{
		// Puts back '.' decimals for later tests before the base class tears down.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		base.Dispose();
	}

	[Fact]
	public void debugRaceRunsTheCameraSetsThenTheReplayAndTheResult()
	{
		// On a phone whose language writes 4,5 for 4.5, the camera data reads the same.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		// Clone gives a writable copy, because InvariantCulture itself is read-only and setting
		// its separators would throw.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		// This is set before debugRace, so the whole level build runs under this culture; the 4.5f
		// y coordinate asserted below shows the decimal survived.
		CultureInfo.CurrentCulture = comma;
		RaceManager race = debugRace();
		Assert.Equal(4, race.raceData.raceData.racetrack_id);
		Assert.Equal("racejockey", AssetBundleManager.Instance.getFileName("raceJockey"));
		RaceHorse[] horses = race.GetComponentsInChildren<RaceHorse>();
		Assert.Equal(RaceUtility.HORSE_AMOUNT, horses.Length);
		// Comparing with a one-element array checks that horse 0 is the player and that no other
		// horse is flagged.
		Assert.Equal(new[] { horses[0] }, horses.Where(h => h.isPlayer));
		OneRaceHorseData mine = (OneRaceHorseData)race.raceData.horseDataList[0];
		Assert.Equal(new[] { 1, 0 }, new[] { mine.clockwise, mine.anti_clockwise });

		// Set 0 is applied at once; the gate stays until the set at removeGate (2).
		Assert.Equal(new[] { "T0" }, setsApplied());
		Assert.Equal(new Vector3(-8, 4.5f, -12), raceCamera().transform.position);
		// The condition is polled as frames run, and Assert.True fails if it never holds; each
		// wait here is for one more applied set.
		Assert.True(Player.runUntil(() => setsApplied().Count == 2));
		// Unity destroys objects at the end of a frame, so one more frame runs before the gate's
		// presence is checked.
		Player.runFrames(1);
		Assert.NotNull(GameObject.Find("gate"));
		Assert.True(Player.runUntil(() => setsApplied().Count == 3));
		Player.runFrames(1);
		Assert.Null(GameObject.Find("gate"));
		// The player horse's number object is gone at the same set as the gate.
		Assert.Null(GameObject.Find("raceHorse0/number"));

		// The set before the last adds the player's tracker; the player reaching the last sensor
		// applies the last set and, six seconds on, the replay starts under the replay camera.
		Assert.True(Player.runUntil(() => setsApplied().Count == 4));
		// The tracker is a component on horse 0, present once the fourth set (T3) has applied.
		Assert.NotNull(horses[0].GetComponent<RaceFinishLineTracker>());
		Assert.True(Player.runUntil(() => race.phase == RaceManager.PHASE_REPLAY));
		// By the replay phase the five sets have applied once each, in order.
		Assert.Equal(new[] { "T0", "T1", "T2", "T3", "T4" }, setsApplied());
		Assert.Null(horses[0].GetComponent<RaceFinishLineTracker>());
		Assert.Equal(new Vector3(25, 10, 1950), raceCamera().transform.position);
		Assert.True(Player.runUntil(() => race.phase == RaceManager.PHASE_RESULT));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void cameraListIsFoundByCourseGroundLengthAndInout()
	{
		debugRace("course=courseNakayama", "grassdirt=1", "inout=1", "courseLength=1800");
		Assert.Equal(new[] { "N0" }, setsApplied());
		RaceCamera cam = raceCamera();
		// The settings are dictionaries of objects, so the stored position is cast back to Vector3
		// before comparing.
		Assert.Equal(new Vector3(-15, 6, 1500), (Vector3)cam.skipCameraSettings["position"]);
		Assert.Equal(new Vector3(0, 0, 900), cam.skipCamJumpPoint);
		Assert.Equal(new Vector3(25, 10, 1950), (Vector3)cam.replayCameraSettings["position"]);
		// On this course the gate is already gone after the second set, one set earlier than on
		// the default track.
		Assert.True(Player.runUntil(() => setsApplied().Count == 2));
		Player.runFrames(1);
		Assert.Null(GameObject.Find("gate"));
		Assert.Empty(Player.errors);

		// Without inout the key is track1800, which this course has not.
		Player.reset();
		// The same values without inout, built directly.
		DebugLevels.build("DebugTrackMain", new Dictionary<string, string> { { "course", "courseNakayama" }, { "grassdirt", "1" }, { "courseLength", "1800" } });
		Player.runFrames(2);
		Assert.Empty(setsApplied());
		Assert.Contains(Player.log, l => l == "/root/courseNakayama");
		// Only the first error is checked; its text names RaceSensor.Start.
		Assert.Contains("RaceSensor.Start", Player.errors[0]);
	}

	[Fact]
	public void courseIsDetectedByTheCourseObjectsName()
	{
		DebugTrackMain main = new GameObject("main").AddComponent<DebugTrackMain>();
		GameObject kyoto = new GameObject("courseKyoto");
		// With only courseKyoto present the result is 7.
		Assert.Equal(7, main.dynamicRetrieval());
		GameObject chukyo = new GameObject("courseChukyo");
		// With both course objects active the result is 6.
		Assert.Equal(6, main.dynamicRetrieval());
		kyoto.SetActive(false);
		chukyo.SetActive(false);
		// Once both are deactivated neither counts: the result is -1, and exactly one error is
		// logged.
		Assert.Equal(-1, main.dynamicRetrieval());
		Assert.Single(Player.errors);
	}

	[Fact]
	public void courseLengthRunsTheHorseAlongTheCourseTo2400()
	{
		// With an empty dictionary the level keeps its default Inspector values.
		DebugLevels.build("DebugCourseLength", new Dictionary<string, string>());
		Player.runFrames(2);
		RaceHorse horse = GameObject.Find("raceHorse").GetComponent<RaceHorse>();
		// Row 2 of the course table holds the point (500, 100).
		Assert.Equal(new[] { 500f, 100f }, new[] { horse.course[2, 0], horse.course[2, 1] });
		Assert.Null(GameObject.Find("happyvalleyGrassMain"));
		Assert.Equal(new Vector3(-200, 0, -40), horse.transform.position);
		Player.runFrames(10);
		// Before "go" the horse stays at the start, and ten idle frames leave its distance at 0.
		Assert.Equal(0f, horse.distanceTravelled);

		// The chute, then the loop from its waypoint 1 round once and on to 2400.
		Player.pressGuiButton("go");
		// The run is allowed up to 5000 frames to cover the 2400 units.
		Assert.True(Player.runUntil(() => horse.distanceTravelled >= 2400, 5000));
		Player.runFrames(5);
		// Five more frames after reaching 2400 add at most 0.6, so the horse stops at the target
		// instead of running on.
		Assert.InRange(horse.distanceTravelled, 2400f, 2400.6f);
		Assert.InRange(horse.transform.position.x, 249f, 251f);
		Assert.Equal(200f, horse.transform.position.z, 3);
		Transform cam = GameObject.Find("Camera(3D)").transform;
		// The camera is parented to the horse model and stays 21 to 21.5 units from the horse.
		Assert.Equal(horse.modelHorse.transform, cam.parent);
		Assert.InRange(Vector3.Distance(cam.position, horse.transform.position), 21f, 21.5f);

		Player.pressGuiButton("reset");
		Player.runFrames(1);
		// Reset puts the horse back within 1 unit of its start position.
		Assert.True(Vector3.Distance(new Vector3(-200, 0, -40), horse.transform.position) < 1f);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void trackViewerStepsThroughEveryTrack()
	{
		DebugLevels.build("test", new Dictionary<string, string>());
		Player.runFrames(1);
		// The viewer component is the class named test on the pivot object.
		test viewer = GameObject.Find("pivot").GetComponent<test>();
		Assert.Equal("trackChukyokeiba(Clone)", viewer.trackObj.name);
		Assert.Equal("LightmapFar-3", LightmapSettings.lightmaps[3].lightmapFar.name);

		Player.pressGuiButton("next");
		Player.runFrames(1);
		// One frame after "next", the old track is gone and trackObj is null; the new track is
		// loaded within five more frames.
		Assert.Null(viewer.trackObj);
		Player.runFrames(5);
		Assert.Equal("trackFukushima(Clone)", viewer.trackObj.name);
		Assert.Null(GameObject.Find("trackChukyokeiba(Clone)"));

		Player.pressGuiButton("skip");
		Player.runFrames(1);
		Player.pressGuiButton("next");
		Player.runFrames(6);
		// With skip pressed before next, six frames later the track is Hanshin.
		Assert.Equal("trackHanshin(Clone)", viewer.trackObj.name);
		Player.pressGuiButton("clear");
		Player.runFrames(1);
		Assert.Null(viewer.trackObj);

		// The last ids are reached before the wrap to 0.
		viewer.trackId = 28;
		Player.pressGuiButton("next");
		Player.runFrames(6);
		Assert.Equal("trackHappyvalleyNight(Clone)", viewer.trackObj.name);
		Player.pressGuiButton("next");
		Player.runFrames(6);
		Assert.Equal("trackChukyokeiba(Clone)", viewer.trackObj.name);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void raceSceneRemovesTheRaceWorldWhenItGoes()
	{
		MainScene.build("SceneRaceMain");
		// the tracker is found while the start object lives (scenes that push in Start need it)
		Assert.NotNull(GA_base.googleAnalytics);
		Player.runFrames(3);
		Assert.NotNull(GameObject.Find("SceneRaceMain(Clone)/layerRaceMain(Clone)"));
		// An object named race is put under World so the test can check that it goes with the
		// scene.
		new GameObject("race").transform.parent = GameObject.Find("World").transform;

		SceneManager.Instance.pop();
		Player.runFrames(2);
		Assert.Null(GameObject.Find("SceneRaceMain(Clone)"));
		// After the pop and two frames, both the scene clone and World/race are gone.
		Assert.Null(GameObject.Find("World/race"));
		Assert.Empty(Player.errors);
	}
}
