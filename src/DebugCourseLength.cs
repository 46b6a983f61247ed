using UnityEngine;

/// <summary>
/// Debug course length.
/// 
/// HOW TO USE THIS SCRIPT:
/// Attach to an empty object in scene, and press "go" button, 
/// the raceHorse should move, and the goal position will be shown as a red sphere.
/// 
/// WARNING: ONLY USE WHEN YOU HAVE SCENE LIKE THIS:
/// Directional light
/// Camera (with SuperCam attached to it)
/// VectorTrace_xx (VectorCourse attached to it)
/// HorseManagement_Controller (HorseManager, HorseRaceController attached to it)
/// raceHorse (RaceHorse attached to it along with Blend script)
/// </summary>
public class DebugCourseLength : MonoBehaviour {
	/// <summary>
	/// The horse stops once distanceTravelled reaches this value; the gizmo marks where that
	/// happens.
	/// </summary>
	private const float LENGTH = 2400; // length of the race in meters
	private const string COURSE = "happyvalleyGrassMain"; // gameobject name of position path
	private const string EXT = "happyvalleyGrass2400";	// gameobject name of extension path
	private const float MAXSPEED = 0.6f; // max speed, normally is 0.6f
	/// <summary>
	/// Passed unchanged to horse.tailIndex on each reset.
	/// </summary>
	private const uint TAILINDEX = 0;
	
	private float[,] course;
    private float[,] courseExtension;
    private RaceHorse horse;
	private bool goalNotSet = true;
    public bool go = false;
    private Vector3 goal;
    private SuperCamera cam;
    private int courseEntryIndex = 1;
    private int resetCount = 0;
    private bool stopAll = false;

    // Use this for initialization
    void Start() {
        // print course name
		Debug.Log(COURSE);

        // Find SuperCam object, cam is SuperCam
        cam = GameObject.Find("Camera(3D)").GetComponent<SuperCamera>();

        // Find course object, "course" is VectorCourse object
        GameObject c = GameObject.Find(COURSE);
		// With no course object, horse stays null, Update logs once and sets stopAll, and the
		// gizmo draws nothing.
		if (c != null) {
			// Retrieve course (horse course)
			course = c.GetComponent<VectorCourse>().retrievePath();
			// print its name
			Debug.Log(c.name);

			// Retrive ext, "ext" is VectorCourse object
			GameObject ext = GameObject.Find(EXT);
			if (ext != null) {
				// Retrieve extension (extend horse course) 
				courseExtension = ext.GetComponent<VectorCourse>().retrievePath();
				// print its name
				Debug.Log(ext.name);
			}

			// Find raceHorse object, and get its script (RaceHorse)
			horse = GameObject.Find("raceHorse").GetComponent<RaceHorse>();
			
			// Cam => raceHorse
			cam.targetObject = horse.modelHorse.transform;
			
			// The camera follows the horse
			cam.stickToObject = true;
			cam.strictMode = true;
			cam.stickyOrbit = 75;
			cam.stickyDistance = 5;
			cam.lookOffset.y = 1;
			
			// Reset raceHorse position
			resetPosition();
		}
        else {
            Debug.Log("NO COURSE:" + COURSE);
        }
	}

    private void resetPosition() {
        // A reset function in RaceHorse class
        horse.course = course;
        horse.courseExtension = courseExtension;
        // Called again by the reset button, so the same course, entry index and max speed are
        // applied each time.
        horse.courseEntryIndex = (uint)courseEntryIndex;
        horse.tailIndex = TAILINDEX;
        horse.horseNumber = 0;
        horse.maxSpeed = MAXSPEED;

        // Reset raceHorse position
        horse.reset();

        // Counts resets for the log only.
        resetCount++;
        Debug.Log("Called " + resetCount + " time(s)");
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 65, 50), "reset") && horse != null)
        {
            resetPosition();
        }

        if (GUI.Button(new Rect(70, 10, 65, 50), "go")){
            go = true;

            // After go, the camera pulls back to a wider orbit behind the horse than the one set
            // in Start.
            cam.stickyOrbit = -150;
            cam.stickyDistance = 20f;
            cam.stickyHeight = 7;

        }

    }
	
	// Update is called once per frame
	void Update () {
        if (stopAll)
            return;

	    if (horse != null) {
            // Keep calling horse.move() while horse.distanceTravelled is less than LENGTH,
            // horse.move() will increase horse.distanceTravelled
            // maxSpeed=0.6f

            // The go variable keeps the horse still until the "go" button is pressed
            if (horse.distanceTravelled < LENGTH && go) {
                // Reapplied every frame in case move changes maxSpeed.
                horse.maxSpeed = MAXSPEED;
                // Runs one move step per frame, so the race time depends on the frame rate.
                horse.move(1);
            }
        }
        else {
            Debug.Log("NO HORSE" + horse);
            stopAll = true;
        }
	}
	
	void OnDrawGizmos(){
		if (horse != null) {
			if (goalNotSet){
				// Keep calling horse.move() while horse.distanceTravelled is less than LENGTH,
	            // horse.move() will increase horse.distanceTravelled
				while(horse.distanceTravelled < LENGTH) {
                    horse.move(1);
                }

            }

            // Set goalNotSet = false and goal to horse transform position,
            // then set gizmos color to red and draw a sphere with radius of 0.2f
			if (horse.distanceTravelled >= LENGTH && goalNotSet){
				// The goal is taken only once; later resets do not move the sphere. The horse then
				// goes back to the start for the race.
				goalNotSet = false;
                goal = horse.transform.position;
                resetPosition();
            }
            
            if (!goalNotSet) {
				Gizmos.color = Color.red;
                Gizmos.DrawSphere(goal, 0.2f);
            }
		}
	}

    // Determine distance between two points
	private float determineDistance(Vector3 a, Vector3 b){
		// Nothing in the class calls this.
		float d = Vector3.Distance(a,b);
		return d;
	}
}
