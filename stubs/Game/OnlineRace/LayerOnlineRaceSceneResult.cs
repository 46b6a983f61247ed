// Stand-in for the online race's result phase screen: it goes back to the top.
using UnityEngine;

public class LayerOnlineRaceSceneResult : LayerOnlineRaceSceneBase
{
	void pushNext()
	{
		layerOnlineRaceMain.changePhaseTopScene(true);
	}
}
