// Stand-in for the online race's entry phase screen: only the members the scripts call.
using UnityEngine;

public class LayerOnlineRaceSceneEntry : LayerOnlineRaceSceneBase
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
