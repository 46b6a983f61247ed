/*
 * Drives an automatic race camera through an ordered list of camera setups by moving one trigger
 * point along the track. At Start it finds the horses and the camera, builds a course key (name,
 * terrain, length) from the race data, reads the comma-separated cameraSet ids for that key from
 * the cameraLists resource, and applies the first set from cameraData. Each time the leading horse
 * comes within areaRadius of the point, Update disarms it and parse applies the next set. Once a
 * finish-line tracker has been added, it is the player's horse that must come within range
 * instead. Applying a set sends camera settings to RaceCamera, moves this object to that set's
 * sensor position and re-arms it. xmlIndex is the shared cursor into the list; as it reaches the
 * last and past-the-end positions, detectIfLastNode adds the player's finish-line tracker, applies
 * goal conditions and schedules the replay.
 */
using System;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class RaceSensor : MonoBehaviour
{
	/// <summary>
	/// Arms the trigger: Update clears it on a hit, and parse sets it again after moving the object
	/// to the next set's sensor position, so this one object serves as every sensor along the
	/// track.
	/// </summary>
	public bool isActive = true;
	/// <summary>
	/// Set to the leading horse's transform when a leader-mode hit happens; nothing in this class
	/// reads it back.
	/// </summary>
	public Transform target;
	/// <summary>
	/// Filled in Start from the first RaceUtility.HORSE_AMOUNT children of the 'horses' object;
	/// addFinishLineTracker searches it for the player.
	/// </summary>
	public Transform[] horses;
	public RaceManager raceManager;
	/// <summary>
	/// Set by addFinishLineTracker to the first horse flagged isPlayer; player-mode hit tests and
	/// removeFinishLineTracker use it.
	/// </summary>
	public RaceHorse playerHorse;
	private RaceCamera raceCamera;
	private string cameraDataString;
	/// <summary>
	/// Parsed cameraData resource; while it is null, parse and the skip and replay parsers return
	/// empty tables and log an error.
	/// </summary>
	private XMLStringParser cameraDataXML;
	private XmlNodeList cameraSettingsList;
	private XmlNodeList sensorSettingsList;
	/// <summary>
	/// Cursor into findCameraSetList naming the next cameraSet to apply; parse increments it after
	/// each set, so it equals the list length once the last set has been used.
	/// </summary>
	public int xmlIndex;
	/// <summary>
	/// Set inside waitTillReplay before its first wait, so detectIfLastNode starts the replay
	/// countdown only once.
	/// </summary>
	private bool replayAlreadySet = false;
	/// <summary>
	/// Trigger distance, compared against the full 3D distance between local positions in
	/// hitTestCircle and drawn as a square of side 2 x areaRadius in the editor.
	/// </summary>
	private int areaRadius = 5;
	/// <summary>
	/// Index from which every applied set also destroys the gate and hides the horse number meshes;
	/// replaced by the list's removeGate attribute when the list is read.
	/// </summary>
	private int gateRemovalIndex = 1;
	/// <summary>
	/// Keys 'name', 'terrain' and 'length' that select the camera list node; stays null if no
	/// camera with a RaceCamera was found in Start, and then readXMLSettingsFiles only logs a
	/// warning.
	/// </summary>
	private Hashtable courseSpecifics;
	/// <summary>
	/// Trimmed cameraSet ids, in the order the camera visits them.
	/// </summary>
	private string[] findCameraSetList;
	/// <summary>
	/// Set by addFinishLineTracker; afterwards a hit only counts when the player's horse is near,
	/// and that hit also applies the goal conditions.
	/// </summary>
	private bool reactToPlayerOnly = false;
	/// <summary>
	/// Keeps detectIfLastNode from adding a second tracker in the normal route.
	/// </summary>
	private bool addedTrackerOnce = false;
	/// <summary>
	/// Course id passed on to RaceAllManager.showMeshFlag.
	/// </summary>
	private int racetrackId;
	
	/// <summary>
	/// Order matters: raceManager must be set before initializeWithCourseData reads the race data,
	/// and that must run before readXMLSettingsFiles, which needs courseSpecifics and the camera.
	/// </summary>
	void Start()
	{
		// The same 'horses' object supplies both the RaceManager and the horse transforms.
		raceManager = GameObject.Find("horses").GetComponent<RaceManager>();

		// gather horse data
		Transform goHorses = GameObject.Find("horses").transform;
		if(goHorses != null)
		{
			horses = new Transform[RaceUtility.HORSE_AMOUNT];
			for(int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
			{
				horses[i] = goHorses.GetChild(i);
			}
		}
		else
		{
			Debug.LogWarning("(Sensor.cs : Awake() +"+gameObject.name+") The 'horses' prefab could not be found");
		}

		// gather camera script
		GameObject goCamera = null;
		goCamera = GameObject.Find("Camera(3D)");
		
		if(goCamera != null)
		{
			raceCamera = goCamera.GetComponent<RaceCamera>();
			if(raceCamera != null)
			{	
				// Course data is only built when a RaceCamera exists; otherwise courseSpecifics
				// stays null and no camera list is loaded.
				initializeWithCourseData();
			}
		}
		else
		{
			Debug.LogWarning("No object called 'Camera3D' found");
		}
		// Also applies the first camera set, so the sensor sits at its first position before the
		// first Update.
		readXMLSettingsFiles();
	}
	
	/// <summary>
	/// The hit disarms the sensor before updateCamera, so if the list is already exhausted it stays
	/// disarmed, while a successful parse re-arms it at the new spot.
	/// </summary>
	void Update()
	{
		// listen for target(s) entering sensor area
		if(isActive)
		{
			if(hitTestCircle())
			{
				isActive = false;
				updateCamera();
			}
		}
	}


	/// <summary>
	/// On a space key event, logs this sensor's local position in the same x/y/z element form that
	/// parse reads from a cameraSet's sensor node.
	/// </summary>
	void OnGUI()
	{
		// recording point of camera in sensors :: <x>-10.27234</x> <y>3.181047</y> <z>-387.8041</z>
		Event e = Event.current;
		if(e.isKey && e.Equals( Event.KeyboardEvent("space")))
		{
			Debug.Log("\n" + gameObject.name);
			StringBuilder builder = new StringBuilder();
			builder.Append("<x>" + gameObject.transform.localPosition.x + "</x>\n");
			builder.Append("<y>" + gameObject.transform.localPosition.y + "</y>\n");
			builder.Append("<z>" + gameObject.transform.localPosition.z + "</z>");
			Debug.Log(builder.ToString());
		}
	}

	/// <summary>
	/// Editor gizmo showing the trigger area around the sensor's current position.
	/// </summary>
	void OnDrawGizmos()
	{
		drawAreaGizmo();
	}

	/// <summary>
	/// Builds courseSpecifics from raceManager's race data. Example: racetrack id 4, courseLength
	/// 1600, ground 0 and inout 1 give name 'courseTokyo', terrain 'grass' and length key
	/// 'track1600o'.
	/// </summary>
	public void initializeWithCourseData()
	{
		string courseDataName = string.Empty;
		string courseDataTerrain = string.Empty;

		int course = raceManager.raceData.raceData.racetrack_id;
		int courseLength = raceManager.courseLength;
		int dirtOrGrass = raceManager.raceData.raceData.ground;
		int inOut = raceManager.raceData.raceData.inout;

		racetrackId = course;

		// Several ids share one name (14 and 15, 16 and 17, 20 and 23, 21 and 24, 22 and 25, 29
		// and 30). Id 10 and any id outside 0 to 30 leave the name empty, so the later lookup path
		// becomes '/root/'.
		switch(course)
		{
		case 0 :
			courseDataName = "courseSapporo";
			break;
		
		case 1 :
			courseDataName = "courseHakodate";
			break;

		case 2 :
			courseDataName = "courseFukushima";
			break;

		case 3 :
			courseDataName = "courseNiigata";
			break;

		case 4 :
			courseDataName = "courseTokyo";
			break;
		
		case 5 :
			courseDataName = "courseNakayama";
			break;

		case 6 :
			courseDataName = "courseChukyo";
			break;
		
		case 7 :
			courseDataName = "courseKyoto";
			break;

		case 8 :
			courseDataName = "courseHanshin";
			break;

		case 9 :
			courseDataName = "courseKokura";
			break;

		case 10 :
			Debug.LogError("No course @ 10");
			break;

		case 11 :
			courseDataName = "courseMeydan";
			break;

		case 12 :
			courseDataName = "courseLongChamp";
			break;

		case 13 :
			courseDataName = "courseFunabashi";
			break;

		case 14 :
			courseDataName = "courseOi";
			break;

		case 15 :
			courseDataName = "courseOi";
			break;

		case 16 :
			courseDataName = "courseKawasaki";
			break;
		
		case 17 :
			courseDataName = "courseKawasaki";
			break;

		case 18 :
			courseDataName = "courseMorioka";
			break;

		case 19 :
			courseDataName = "courseUrawa";
			break;

		case 20 :
			courseDataName = "courseSeoul";
			break;
		
		case 21 :
			courseDataName = "coursePusan";
			break;

		case 22 :
			courseDataName = "courseJeju";
			break;

		case 23 :
			courseDataName = "courseSeoul";
			break;
		
		case 24 :
			courseDataName = "coursePusan";
			break;

		case 25 :
			courseDataName = "courseJeju";
			break;

		case 26 :
			courseDataName = "courseSantaanita";
			break;

		case 27 :
			courseDataName = "courseShatin";
			break;

		case 28 :
			courseDataName = "courseAscot";
			break;

		case 29 :
			courseDataName = "courseHappyvalley";
			break;
		
		case 30 :
			courseDataName = "courseHappyvalley";
			break;
		}

		StringBuilder lengthKey = new StringBuilder();
		lengthKey.Append("track" + courseLength.ToString());

		// Only inout value 1 adds the 'o' suffix; any other value keeps the plain key.
		if(inOut == 1)
		{
			lengthKey.Append("o");
		}

		// Ground 0 is grass; every other value maps to dirt.
		if(dirtOrGrass == 0)
		{
			courseDataTerrain = "grass";
		}
		else
		{
			courseDataTerrain = "dirt";
		}

		courseSpecifics = new Hashtable();
		courseSpecifics["name"] = courseDataName;
		courseSpecifics["terrain"] = courseDataTerrain;
		courseSpecifics["length"] = lengthKey.ToString();
	}

	/// <summary>
	/// Moves the cursor to the final set without applying it. In the normal route detectIfLastNode
	/// then adds the player's tracker once, so the final sensor waits for the player; in the
	/// slow-motion route nothing happens until that set is applied. findCameraSetList must already
	/// be loaded.
	/// </summary>
	public void setIndexToLast()
	{
		xmlIndex = findCameraSetList.Length-1;
		detectIfLastNode();
	}

	// things that send new values to the camera script
	private void updateCamera()
	{
		// Stops once xmlIndex reaches the list length. Example: with five ids, the fifth hit
		// applies index 4 and leaves xmlIndex at 5; any later hit logs here and returns without
		// re-arming the sensor.
		if(xmlIndex > findCameraSetList.Length-1) // if I exceed length of list
		{
			Debug.Log("Exceeded bounds - race reached the end of the cameraSet list");
			return;
		}

		// get all new settings
		Hashtable settings = parse();

		if(settings != null)
		{
			if(raceCamera != null)
			{
				raceCamera.updateAutoCamera(settings, true);
			}
			else
			{	
				Debug.LogWarning("(Sensor) raceCamera was not set to an instance of an object");
			}
		}
		else
		{
			Debug.LogWarning("(Sensor) Could not load from camera settings file");
		}
	}

	// things that detect the player/leader approaching sensor
	private bool hitTestCircle()
	{
		// Player mode measures the player's horse, otherwise whichever horse the camera reports as
		// leading; both modes need raceCamera.leadingHorse to be non-null before measuring.
		if(raceCamera == null)
		{
			Debug.LogWarning("(Sensor) raceCamera is null");
		}
		else if(reactToPlayerOnly) // if this camera sensor is for spectating when player is near
		{
			if(raceCamera.leadingHorse != null)
			{
				// Compares local positions, which only match world distance when both share the
				// same parent frame; height differences count toward the distance too.
				float tempDis = Vector3.Distance(playerHorse.self.transform.localPosition, this.transform.localPosition);
				if(tempDis < areaRadius)
				{
					// setup for after player has crossed the goal line
					setAfterGoalConditions();
					return true;
				}
			}
		}
		else // if spectating leader, and follow the leader
		{
			if(raceCamera.leadingHorse != null)
			{
				float tempDis = Vector3.Distance(raceCamera.leadingHorse.self.transform.localPosition, this.transform.localPosition);
				if(tempDis < areaRadius)
				{
					// assign new camera target -- because target changes hands, focus shifts to whoever is within range of sensor
					target = raceCamera.leadingHorse.self.transform;
					return true;
				}
			}
		}
		return false;
	}

	// things that handle drawGizmo for visual purposes
	private void drawAreaGizmo()
	{
		// Whatever the corner names say, the four points are the corners of an axis-aligned square
		// centred on the sensor in x and z, drawn at height 0.5. With the sensor at x 0, z 0 and
		// radius 5 the corners are (+-5, 0.5, +-5), enclosing the trigger's circular footprint.
		float[] top, bottom, left, right;
		top = new float[] {transform.localPosition.x + areaRadius, transform.localPosition.z + areaRadius};
		bottom = new float[] {transform.localPosition.x - areaRadius, transform.localPosition.z - areaRadius};
		left = new float[] {transform.localPosition.x - areaRadius, transform.localPosition.z + areaRadius};
		right = new float[] {transform.localPosition.x + areaRadius, transform.localPosition.z - areaRadius};

		Vector3 vTop= new Vector3( top[0], 0.5f, top[1]);
		Vector3 vLeft = new Vector3( left[0], 0.5f, left[1]);
		Vector3 vBottom = new Vector3( bottom[0], 0.5f, bottom[1]);
		Vector3 vRight = new Vector3( right[0], 0.5f, right[1]);
		
		// White while armed, black after a hit until parse re-arms it.
		if(isActive)
		{
			Gizmos.color = Color.white;
		}
		else
		{
			Gizmos.color = Color.black;
		}

		Gizmos.DrawLine(vBottom, vRight);
		Gizmos.DrawLine(vBottom, vLeft);
		Gizmos.DrawLine(vLeft, vTop);
		Gizmos.DrawLine(vRight, vTop);
	}

	// things that handles parsing
	private Hashtable parse()
	{
		// Applies the cameraSet at xmlIndex: builds the settings table for RaceCamera, relocates
		// this sensor, then advances xmlIndex. If cameraDataXML is null it returns an empty table
		// but still runs detectIfLastNode.
		Hashtable settings = new Hashtable();

		if(cameraDataXML != null)
		{
			// XPath lookup by the id attribute; the id must exist in cameraData, since the
			// returned node is used without a null check.
			XmlNode node = cameraDataXML.nodeFromPath("/root/cameraSet[@id='"+findCameraSetList[xmlIndex]+"']");
			Debug.Log("Find: " + findCameraSetList[xmlIndex]);
			XmlElement camera = node["camera"];

			// get info for CAMERA
			settings["position"] = new Vector3( 
				float.Parse(camera["position"]["x"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["position"]["y"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["position"]["z"].InnerText, CultureInfo.InvariantCulture)
				);
			settings["rotation"] = new Vector3(
				float.Parse(camera["rotation"]["x"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["rotation"]["y"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["rotation"]["z"].InnerText, CultureInfo.InvariantCulture)
				);

			// get info for ZOOM 
			settings["autoZoom"] = bool.Parse(camera["zoom"]["auto"].InnerText);
			settings["start"] = float.Parse(camera["zoom"]["start"].InnerText, CultureInfo.InvariantCulture);
			settings["end"] = float.Parse(camera["zoom"]["end"].InnerText, CultureInfo.InvariantCulture);
			settings["time"] = float.Parse(camera["zoom"]["time"].InnerText, CultureInfo.InvariantCulture);
			settings["delay"] = float.Parse(camera["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture);
			
			// get info for ZOOM - manual zoom settings
			if(!(bool)settings["autoZoom"])
			{
				// Reads set0, set1 and so on, stopping at the first missing index, so set0, set1,
				// set3 yields only set0 and set1; each entry is a nested table of end, time and
				// delay read from attributes.
				for(int i = 0; camera["zoom"]["set" + i] != null; i++)
				{
					settings["set"+i] = new Hashtable();
					((Hashtable)settings["set"+i])["end"] = float.Parse(camera["zoom"]["set" + i].Attributes["end"].Value, CultureInfo.InvariantCulture);
					((Hashtable)settings["set"+i])["time"] = float.Parse(camera["zoom"]["set" + i].Attributes["time"].Value, CultureInfo.InvariantCulture);
					((Hashtable)settings["set"+i])["delay"] = float.Parse(camera["zoom"]["set" + i].Attributes["delay"].Value, CultureInfo.InvariantCulture);
				}
			}

			// get info for MOVE options
			settings["move"] = bool.Parse(camera["move"]["sticky"].InnerText);
			settings["stickyDistance"] = float.Parse(camera["move"]["stickyDistance"].InnerText, CultureInfo.InvariantCulture);
			settings["stickyHeight"] = float.Parse(camera["move"]["stickyHeight"].InnerText, CultureInfo.InvariantCulture);
			settings["stickyOrbit"] = float.Parse(camera["move"]["stickyOrbit"].InnerText, CultureInfo.InvariantCulture);

			// get info for LOOK
			settings["look"] = bool.Parse(camera["look"]["auto"].InnerText);
			settings["target"] = float.Parse(camera["look"]["target"].InnerText, CultureInfo.InvariantCulture);
			settings["endY"] = float.Parse(camera["look"]["endY"].InnerText, CultureInfo.InvariantCulture);

			// get info for camera offset when watching target
			settings["offsetX"] = float.Parse(camera["look"]["offset"]["x"].InnerText, CultureInfo.InvariantCulture);
			settings["offsetY"] = float.Parse(camera["look"]["offset"]["y"].InnerText, CultureInfo.InvariantCulture);
			settings["offsetZ"] = float.Parse(camera["look"]["offset"]["z"].InnerText, CultureInfo.InvariantCulture);


			// Alter where the sensor exists
			XmlElement sensor = node["sensor"];

			// Moves this object to the set's sensor position; the next hit test happens there.
			this.gameObject.transform.localPosition = new Vector3(
					float.Parse(sensor["x"].InnerText, CultureInfo.InvariantCulture),
					float.Parse(sensor["y"].InnerText, CultureInfo.InvariantCulture),
					float.Parse(sensor["z"].InnerText, CultureInfo.InvariantCulture)
				);
			

			// Example: removeGate 2 leaves the gate for sets 0 and 1; applying set 2 and every
			// later set destroys the gate if it still exists and hides the number meshes again.
			if(xmlIndex >= gateRemovalIndex)
			{
				// this sensor has the privilege of destroying the gate/initiating shader to paced mode
				GameObject gateGo = GameObject.Find("gate");
				if(gateGo != null)
				{
					RaceGate tempGateScript =  gateGo.GetComponent<RaceGate>();
					tempGateScript.destroyGate();
				}

				// this sensor makes the horse numbers invisible
				RaceAllManager.showMeshFlag(false, racetrackId);
			}

			// so it reactives itself
			isActive = true;

			// increase after use for next iter
			xmlIndex++;

			// When the set just applied was the last one, its look target is overridden with 0.
			if(xmlIndex == findCameraSetList.Length)
				settings["target"] = 0.0f;
		}
		else
		{
			Debug.LogError("(Sensor) camera settings data was null");
		}

		// Runs after the increment, so detectIfLastNode sees the index of the next set, not the
		// one just applied.
		detectIfLastNode();

		return settings;
	}

	private Hashtable parseSkipCameraSettings(string skipCameraSettingsString)
	{
		// Reads the same camera fields as parse, without manual zoom sets, plus the set's sensor
		// position under 'sensorPosition'; it changes neither xmlIndex nor this object's position.
		Hashtable settings = new Hashtable();

		if(cameraDataXML != null)
		{
			XmlNode node = cameraDataXML.nodeFromPath("/root/cameraSet[@id='"+skipCameraSettingsString+"']");
			XmlElement camera = node["camera"];

			// get info for CAMERA
			settings["position"] = new Vector3( 
				float.Parse(camera["position"]["x"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["position"]["y"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["position"]["z"].InnerText, CultureInfo.InvariantCulture)
				);
			settings["rotation"] = new Vector3(
				float.Parse(camera["rotation"]["x"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["rotation"]["y"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["rotation"]["z"].InnerText, CultureInfo.InvariantCulture)
				);

			// get info for ZOOM 
			settings["autoZoom"] = bool.Parse(camera["zoom"]["auto"].InnerText);
			settings["start"] = float.Parse(camera["zoom"]["start"].InnerText, CultureInfo.InvariantCulture);
			settings["end"] = float.Parse(camera["zoom"]["end"].InnerText, CultureInfo.InvariantCulture);
			settings["time"] = float.Parse(camera["zoom"]["time"].InnerText, CultureInfo.InvariantCulture);
			settings["delay"] = float.Parse(camera["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture);

			// get info for MOVE options
			settings["move"] = bool.Parse(camera["move"]["sticky"].InnerText);
			settings["stickyDistance"] = float.Parse(camera["move"]["stickyDistance"].InnerText, CultureInfo.InvariantCulture);
			settings["stickyHeight"] = float.Parse(camera["move"]["stickyHeight"].InnerText, CultureInfo.InvariantCulture);
			settings["stickyOrbit"] = float.Parse(camera["move"]["stickyOrbit"].InnerText, CultureInfo.InvariantCulture);

			// get info for LOOK
			settings["look"] = bool.Parse(camera["look"]["auto"].InnerText);
			settings["target"] = float.Parse(camera["look"]["target"].InnerText, CultureInfo.InvariantCulture);
			settings["endY"] = float.Parse(camera["look"]["endY"].InnerText, CultureInfo.InvariantCulture);

			// get info for camera offset when watching target
			settings["offsetX"] = float.Parse(camera["look"]["offset"]["x"].InnerText, CultureInfo.InvariantCulture);
			settings["offsetY"] = float.Parse(camera["look"]["offset"]["y"].InnerText, CultureInfo.InvariantCulture);
			settings["offsetZ"] = float.Parse(camera["look"]["offset"]["z"].InnerText, CultureInfo.InvariantCulture);

			XmlElement sensor = node["sensor"];
			settings["sensorPosition"] = new Vector3(
					float.Parse(sensor["x"].InnerText, CultureInfo.InvariantCulture),
					float.Parse(sensor["y"].InnerText, CultureInfo.InvariantCulture),
					float.Parse(sensor["z"].InnerText, CultureInfo.InvariantCulture)
				);
		}
		else
		{
			Debug.LogError("(Sensor) skip camera settings data was null for " + skipCameraSettingsString);
		}
		return settings;
	}

	private Hashtable parseReplayCameraSettings(string replayCameraSettingsString)
	{
		// Like parseSkipCameraSettings but with no sensor position; its table becomes
		// RaceCamera.replayCameraSettings.
		Hashtable settings = new Hashtable();
		if(cameraDataXML != null)
		{
			XmlNode node = cameraDataXML.nodeFromPath("/root/cameraSet[@id='"+replayCameraSettingsString+"']");
			XmlElement camera = node["camera"];

			// get info for CAMERA
			settings["position"] = new Vector3( 
				float.Parse(camera["position"]["x"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["position"]["y"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["position"]["z"].InnerText, CultureInfo.InvariantCulture)
				);
			settings["rotation"] = new Vector3(
				float.Parse(camera["rotation"]["x"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["rotation"]["y"].InnerText, CultureInfo.InvariantCulture), 
				float.Parse(camera["rotation"]["z"].InnerText, CultureInfo.InvariantCulture)
				);

			// get info for ZOOM 
			settings["autoZoom"] = bool.Parse(camera["zoom"]["auto"].InnerText);
			settings["start"] = float.Parse(camera["zoom"]["start"].InnerText, CultureInfo.InvariantCulture);
			settings["end"] = float.Parse(camera["zoom"]["end"].InnerText, CultureInfo.InvariantCulture);
			settings["time"] = float.Parse(camera["zoom"]["time"].InnerText, CultureInfo.InvariantCulture);
			settings["delay"] = float.Parse(camera["zoom"]["delay"].InnerText, CultureInfo.InvariantCulture);

			// get info for MOVE options
			settings["move"] = bool.Parse(camera["move"]["sticky"].InnerText);
			settings["stickyDistance"] = float.Parse(camera["move"]["stickyDistance"].InnerText, CultureInfo.InvariantCulture);
			settings["stickyHeight"] = float.Parse(camera["move"]["stickyHeight"].InnerText, CultureInfo.InvariantCulture);
			settings["stickyOrbit"] = float.Parse(camera["move"]["stickyOrbit"].InnerText, CultureInfo.InvariantCulture);

			// get info for LOOK
			settings["look"] = bool.Parse(camera["look"]["auto"].InnerText);
			settings["target"] = float.Parse(camera["look"]["target"].InnerText, CultureInfo.InvariantCulture);
			settings["endY"] = float.Parse(camera["look"]["endY"].InnerText, CultureInfo.InvariantCulture);

			// get info for camera offset when watching target
			settings["offsetX"] = float.Parse(camera["look"]["offset"]["x"].InnerText, CultureInfo.InvariantCulture);
			settings["offsetY"] = float.Parse(camera["look"]["offset"]["y"].InnerText, CultureInfo.InvariantCulture);
			settings["offsetZ"] = float.Parse(camera["look"]["offset"]["z"].InnerText, CultureInfo.InvariantCulture);
		}
		else
		{
			Debug.LogError("(Sensor) replay camera settings data was null for " + replayCameraSettingsString);
		}
		return settings;
	}

	/// <summary>
	/// Loads the camera list for courseSpecifics and the camera data, then applies the first set
	/// and gives RaceCamera its skip settings, replay settings and skip jump point. cameraLists
	/// must hold /root/name/terrain/length with removeGate, skip and replay attributes, and
	/// cameraData a cameraSet for each listed, skip and replay id.
	/// </summary>
	private void readXMLSettingsFiles()
	{
		if(courseSpecifics != null)
		{

			TextAsset cameraListData = (TextAsset) Resources.Load ("text/cameraLists");
			
			// CAMERA LIST DATA
			if(cameraListData != null)
			{
				Debug.Log(courseSpecifics["name"]);
				// CRLF line endings become LF before the text is parsed.
				string cameraListString = Regex.Replace(cameraListData.text, @"\r\n", "\n");
				XMLStringParser cameraListXML = new XMLStringParser(cameraListString);

				Debug.Log("/root/"+courseSpecifics["name"]);
				XmlNode node = cameraListXML.nodeFromPath("/root/"+courseSpecifics["name"]);
				XmlElement cameraList = node[(string)courseSpecifics["terrain"]][(string)courseSpecifics["length"]];

				// get array of string names for node to find
				string findCameraSetString = cameraList.InnerText;
				
				// An empty list turns the sensor off and returns early, before findCameraSetList is
				// assigned. It stays null, and a later setIndexToLast would then dereference null.
				if(findCameraSetString.Trim().Length <= 0)
				{
					Debug.LogWarning("(Sensor) no contents to parse for " + courseSpecifics["name"] + " : " + courseSpecifics["terrain"] + " : " + courseSpecifics["length"]);
					isActive = false;
					return;
				}

				// removeGate is read only for a non-empty list and must be an integer.
				gateRemovalIndex = int.Parse(cameraList.Attributes["removeGate"].Value);

				// split string -> array
				findCameraSetList = findCameraSetString.Split(new char[] {','});
				
				// Example: list 'a, b, c, d' with skip 'c' gives skipIndex 1, so the jump point
				// comes from b's sensor. A skip id at index 0 or absent from the list leaves
				// skipIndex at 0; repeated matches keep the last. The skip attribute itself is not
				// trimmed.
				int skipIndex = 0;
				for(int i = 0; i < findCameraSetList.Length; i++)
				{
					findCameraSetList[i] = findCameraSetList[i].Trim();
					
					// parse skip node manually
					if(findCameraSetList[i].Trim() == cameraList.Attributes["skip"].Value.ToString())
					{
						if(i >= 1)
						{
							skipIndex = i-1;
						}
					}
				}

				if(findCameraSetList != null && findCameraSetList.Length > 0)
				{
					// CAMERA DATA
					// load file for readin
					TextAsset cameraData = (TextAsset) Resources.Load ("text/cameraData");
					if(cameraData != null)
					{
						cameraDataString = Regex.Replace(cameraData.text, @"\r\n", "\n");
						cameraDataXML = new XMLStringParser(cameraDataString);

						// Applies the set at xmlIndex and advances it before the skip and replay
						// sets are read; those parsers touch neither the cursor nor the sensor
						// position.
						updateCamera();

						// get skip settings
						Hashtable skip = parseSkipCameraSettings(cameraList.Attributes["skip"].Value.ToString());
						Hashtable replay = parseReplayCameraSettings(cameraList.Attributes["replay"].Value.ToString());
						

						if(skip != null)
						{
							raceCamera.skipCameraSettings = skip;
						}
						if(replay != null)
						{
							raceCamera.replayCameraSettings = replay;
						}
						
						// The jump point is the sensor position of the set listed just before the
						// skip set.
						XmlNode skipNode = cameraDataXML.nodeFromPath("/root/cameraSet[@id='"+findCameraSetList[skipIndex]+"']/sensor");
						raceCamera.skipCamJumpPoint = new Vector3(
							float.Parse(skipNode["x"].InnerText, CultureInfo.InvariantCulture),
							float.Parse(skipNode["y"].InnerText, CultureInfo.InvariantCulture),
							float.Parse(skipNode["z"].InnerText, CultureInfo.InvariantCulture)
                			);
					}
					else
					{
						Debug.LogWarning("(Sensor) 'cameraData' file could not be read - CHECK THE FILE NAME, LOCATION AND VADILITY");
					}
				}
				else
				{
					Debug.LogWarning("(Sensor) 'cameraLists' file was not parsed correctly - CHECK THE CONTENT VADILITY");
				}
			}
			else
			{
				Debug.LogWarning("(Sensor) 'cameraLists' file could not be read - CHECK THE FILE NAME, LOCATION AND VADILITY");
			}
		}
		else
		{
			Debug.LogWarning("(Sensor) courseSpecifics was not set. Pass course data using the '<sensorInstance>.initializeWithCourseData( <int:courseID>, <int:courseLength>, <int:dirtGrass>, <int:inOut> )' method");
		}
	}
	
	/// <summary>
	/// Creates the 'sensor(zoomable)' object with a RaceCameraZoomAssist only if none exists yet,
	/// so a later call with another node name changes nothing.
	/// </summary>
	private void addZoomableAssist(string str)
	{
		GameObject go = GameObject.Find("sensor(zoomable)");
		if(go == null)
		{
			GameObject sensorGo = new GameObject();
			sensorGo.name = "sensor(zoomable)";
			RaceCameraZoomAssist script = sensorGo.AddComponent<RaceCameraZoomAssist>();
			script.nodeName = str;
			script.updateCameraZoom();
		}
	}

	// things that detech nodes
	private void detectIfLastNode()
	{
		// Called after every parse and from setIndexToLast and switchIndexAndSettings. In the
		// slow-motion route only the past-the-end index matters: it applies goal conditions at
		// once and starts the replay countdown.
		if(raceManager.playSlowMotion && raceManager.playerInSlowMotion) // if slow motion race route - need a replay route
		{
			// if it is last node, have a replay start, set camera to player begin replay is 6 now
			if(xmlIndex == findCameraSetList.Length && replayAlreadySet == false)
			{
				setAfterGoalConditions();
				Debug.LogWarning("Last node - add track in 6 seconds #1");
				StartCoroutine("waitTillReplay");
			}
		}
		else  // if normal race route
		{
			// add tracker once a certain point of the race has been reached
			if(xmlIndex == findCameraSetList.Length - 1)
			{
				if(!addedTrackerOnce)
				{
					addFinishLineTracker();
					Debug.LogWarning("Tracker added #2");
					addedTrackerOnce = true;
				}
			}
			else if(xmlIndex == findCameraSetList.Length)  // if it is last node, have a replay start, set camera to player begin replay is 6 now
			{
				removeFinishLineTracker();
				if(replayAlreadySet == false)
				{
					Debug.LogWarning("Last node - add track in 6 seconds #2");
					// StartCoroutine by name runs waitTillReplay up to its first yield at once,
					// setting replayAlreadySet, so a repeated check in the same frame starts no
					// second countdown.
					StartCoroutine("waitTillReplay");
				}
			}
		}
	}

	// things that setup finish line trackers
	public void addFinishLineTracker()
	{	
		// Adds a RaceFinishLineTracker to the first horse flagged isPlayer and records it as
		// playerHorse; each call adds a new component, since the once-only guard lives in
		// detectIfLastNode. If no horse is the player, nothing changes and reactToPlayerOnly stays
		// false.
		RaceHorse script = null;
		for(int i = 0; i < horses.Length; i++)
		{
			// Every horse needs a RaceHorse component, as isPlayer is read without a null check.
			script = horses[i].GetComponent<RaceHorse>();
			if(script.isPlayer)
			{
				playerHorse = script;
				RaceFinishLineTracker tracker = horses[i].gameObject.AddComponent<RaceFinishLineTracker>();
				if(raceManager.playSlowMotion && raceManager.playerInSlowMotion)
				{
					tracker.timed = true;
					tracker.DEATH_EVENT += endReplay;
				}
				
				reactToPlayerOnly = true; // change it to be that this sensor will be the last one when player is leading the pack

				break;
			}
		}
	}

	// things that handle removal after player is out of sensor zone
	public void removeFinishLineTracker()
	{
		// Does nothing until addFinishLineTracker has set playerHorse; otherwise asks the player's
		// first tracker to fade out instead of removing it here.
		if(playerHorse != null)
		{
			RaceFinishLineTracker playerTempTracker = playerHorse.GetComponent<RaceFinishLineTracker>();
			if(playerTempTracker != null)
			{
				playerTempTracker.fadeOutAndDie();
			}
		}
	}

	// things that handle race completion tasks
	private void setAfterGoalConditions()
	{
		// camera handler
		if(raceCamera != null)
		{
			// so the camera stops moving arownd the player
			raceCamera.targetType = 2;
			// Reached from a player-mode hit and from the slow-motion end-of-list check, so it may
			// run more than once; each run resets the camera target type, destroys any
			// 'cameraControls' object and sets the race phase to 3.
			raceCamera.automaticView();
			Debug.Log("Switched to TARGET_PLAYER");
		}

		// remove the camera controls from missing due to playback alterations #5
		Destroy(GameObject.Find("cameraControls"));

		// set the phase to goal (so gate google isn't visisble)
		if(raceManager != null)
		{
			raceManager.phase = 3;
		}
	}

	// things that launch the replay after a certain amount of time has passed
	private IEnumerator waitTillReplay() {
		// The flag is set before the wait so detectIfLastNode starts no second countdown during
		// the six seconds, which are measured in scaled game time.
		Debug.LogWarning("Begin replay in 6 seconds...");
		replayAlreadySet = true; // activates replay check flag
		yield return new WaitForSeconds(6.0f);
		// If the camera has already skipped after the goal, the replay is not started again from
		// here.
		if(raceCamera.didSkipAfterGoal == false)
		{
			Debug.Log("switch to replay mode");

			if(raceManager.playSlowMotion && raceManager.playerInSlowMotion)
			{
				Debug.LogWarning("Tracker added #1");
				// In the slow-motion route the tracker is added only now, just before the replay,
				// timed and with its DEATH_EVENT wired to endReplay.
				addFinishLineTracker();
			}
			raceManager.beginReplay();

		}
		else
		{
			Debug.Log("already in replay mode");
		}
	}
	
	// things that launch the end of the replay and racetrack setting screen
	private void endReplay()
	{
		// Runs when the timed tracker's DEATH_EVENT fires; only the scene named 'SceneMain' moves
		// on to the result board, other scenes just log.
		if(Application.loadedLevelName == "SceneMain")
		{
			Debug.LogWarning("end replay, show result board");
			raceManager.beginResultBoard();
		}
		else
		{
			Debug.Log("END REPLAY!");
		}
	}
	
	/// <summary>
	/// Jumps to the set at index, applies it at once and advances the cursor like a sensor hit.
	/// index must lie within the list, as parse indexes findCameraSetList without updateCamera's
	/// bounds check. parse already runs detectIfLastNode; the repeat relies on addedTrackerOnce and
	/// replayAlreadySet to avoid a second tracker or countdown.
	/// </summary>
	public void switchIndexAndSettings(int index)
	{
		xmlIndex = index;
		raceCamera.updateAutoCamera(parse(), true);
		detectIfLastNode();
	}
}
