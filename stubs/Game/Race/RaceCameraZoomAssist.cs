// Stand-in for the race camera's zoom helper on a sensor: only the members the scripts call. It
// gives the race camera the zoom of the camera set nodeName (text/cameraData).
using UnityEngine;
using System.Xml;

public class RaceCameraZoomAssist : MonoBehaviour
{
	public string nodeName;

	public void updateCameraZoom()
	{
		TextAsset data = (TextAsset)Resources.Load("text/cameraData");
		XmlNode zoom = new XMLStringParser(data.text).nodeFromPath("/root/cameraSet[@id='" + nodeName + "']/camera/zoom");
		SuperCamera cam = GameObject.Find("Camera(3D)").GetComponent<SuperCamera>();
		cam.startZoom = float.Parse(zoom["start"].InnerText);
		cam.endZoom = float.Parse(zoom["end"].InnerText);
		cam.zoomTime = float.Parse(zoom["time"].InnerText);
	}
}
