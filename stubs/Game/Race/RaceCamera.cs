// Stand-in for the race camera director on Camera(3D): only the members the scripts call. It puts
// the camera where each camera set says and keeps the set; after the goal it looks at the player.
using UnityEngine;
using System.Collections;

public class RaceCamera : MonoBehaviour
{
	public const int TARGET_PLAYER = 2;

	public RaceHorse leadingHorse;
	public Hashtable skipCameraSettings;
	public Hashtable replayCameraSettings;
	public Vector3 skipCamJumpPoint;
	public int targetType;
	public bool didSkipAfterGoal;
	public Hashtable settings;

	public void updateAutoCamera(Hashtable settings, bool b)
	{
		this.settings = settings;
		transform.localPosition = (Vector3)settings["position"];
		transform.localEulerAngles = (Vector3)settings["rotation"];
	}

	// Aims the camera at the horse its target type names: the player's, else the leader.
	public void automaticView()
	{
		RaceHorse target = leadingHorse;
		if (targetType == TARGET_PLAYER) {
			foreach (RaceHorse horse in GameObject.Find("horses").GetComponentsInChildren<RaceHorse>()) {
				if (horse.isPlayer) target = horse;
			}
		}
		if (target != null) {
			GetComponent<SuperCamera>().targetObject = target.modelHorse.transform;
		}
	}
}
