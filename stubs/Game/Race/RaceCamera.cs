// Stand-in for the race camera director on Camera(3D): only the members the scripts call.
using UnityEngine;
using System.Collections;

public class RaceCamera : MonoBehaviour
{
	public RaceHorse leadingHorse;
	public Hashtable skipCameraSettings;
	public Hashtable replayCameraSettings;
	public Vector3 skipCamJumpPoint;
	public int targetType;
	public bool didSkipAfterGoal;

	public void updateAutoCamera(Hashtable settings, bool b)
	{
	}

	public void automaticView()
	{
	}
}
