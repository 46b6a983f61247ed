// Stand-in for the online race's top phase screen: only the members the scripts call.
using UnityEngine;

public class LayerOnlineRaceSceneTop : LayerOnlineRaceSceneBase
{
	public void setMessageId(int id)
	{
	}
}
