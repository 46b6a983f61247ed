// Stand-in for the online race's data-loading phase screen: only the members the scripts call.
using UnityEngine;

public class LayerOnlineRaceSceneGetData : LayerOnlineRaceSceneBase
{
	public void setOpenId(int id)
	{
	}

	public void setRaceUniqueId(int id)
	{
	}

	public void setOnlineRaceType(int t)
	{
	}
}
