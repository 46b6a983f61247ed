// Stand-in for the online race's race information phase screen: it goes on to the race.
using UnityEngine;

public class LayerOnlineRaceSceneInformation : LayerOnlineRaceSceneBase
{
	void pushNext()
	{
		layerOnlineRaceMain.changePhaseRace(true);
	}
}
