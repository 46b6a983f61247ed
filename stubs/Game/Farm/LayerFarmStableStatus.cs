// Stand-in for the farm's stable-status layer script, which is not in src: it hears SceneFarm's
// messages and keeps whether the farm is the scene on top.
using UnityEngine;

public class LayerFarmStableStatus : MonoBehaviour
{
	public bool interrupted;

	void sceneActivated()
	{
		interrupted = false;
	}

	void sceneInterrupted()
	{
		interrupted = true;
	}
}
