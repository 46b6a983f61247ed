/*
 * Screen that shows the maintenance layer, pushed in Start rather than Awake.
 */
using UnityEngine;

public class SceneMaintenance : SceneBase
{
	void Start ()
	{
		this.pushLayer ("layerMaintenance", true, 0.0f);
	}
}
