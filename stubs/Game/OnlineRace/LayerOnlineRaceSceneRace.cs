// Stand-in for the online race's race phase screen: the setter the controller calls; it goes on to the result.
using UnityEngine;

public class LayerOnlineRaceSceneRace : LayerOnlineRaceSceneBase
{
	public void setInitioLookFlg(bool f)
	{
		transform.FindChild("initioLook").GetComponent<UILabel>().text = "" + f;
	}

	void pushNext()
	{
		layerOnlineRaceMain.changePhaseResult(true);
	}
}
