// Stand-in for the race camera's zoom helper on a sensor: only the members the scripts call.
using UnityEngine;

public class RaceCameraZoomAssist : MonoBehaviour
{
	public string nodeName;

	public void updateCameraZoom()
	{
	}
}
