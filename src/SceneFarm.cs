/*
 * Screen that opens the farm stable status layer at once and turns tablet support on. Activation
 * and interruption are passed to that layer as messages, finding it by the name Unity gives
 * instantiated objects, with "(Clone)" appended.
 */
using UnityEngine;
using PreviewLabs;

public class SceneFarm : SceneBase
{
	void Awake ()
	{
		this.pushLayer ("layerFarm/layerFarmStableStatus", true, 0.0f);
		ResolutionSupport.Instance ().tabletSupport = true;
	}

	public override void SceneActivated ()
	{
		Transform child = this.gameObject.transform.FindChild ("layerFarmStableStatus(Clone)");
		if (child != null) {
			child.gameObject.SendMessage ("sceneActivated");
		}
	}

	public override void SceneInterrupted ()
	{
		Transform child = this.gameObject.transform.FindChild ("layerFarmStableStatus(Clone)");
		if (child != null) {
			child.gameObject.SendMessage ("sceneInterrupted");
		}
	}
}
