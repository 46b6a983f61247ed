// Stand-in for the online race's data-loading phase screen: the same setters as the entry phase;
// the black cover stays up until it goes on.
using UnityEngine;

public class LayerOnlineRaceSceneGetData : LayerOnlineRaceSceneEntry
{
	void Start()
	{
		layerOnlineRaceMain.createLayerBlack();
	}

	void pushNext()
	{
		layerOnlineRaceMain.deleteLayerBlack();
		layerOnlineRaceMain.changePhaseInformation(true);
	}
}
