// Stand-in for the online race's race phase screen: only the members the scripts call.
using UnityEngine;

public class LayerOnlineRaceSceneRace : LayerOnlineRaceSceneBase
{
	public void setInitioLookFlg(bool f)
	{
	}
}
