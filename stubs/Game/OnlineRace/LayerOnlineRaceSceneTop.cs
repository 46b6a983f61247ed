// Stand-in for the online race's top phase screen: the setter the controller calls, and the race it offers to watch or enter.
using UnityEngine;

public class LayerOnlineRaceSceneTop : LayerOnlineRaceSceneBase
{
	// The open race the screen offers (set in its view).
	public int openId;
	public int raceUniqueId;

	public void setMessageId(int id)
	{
		transform.FindChild("message").GetComponent<UILabel>().text = "" + id;
	}

	void pushWatch()
	{
		layerOnlineRaceMain.changePhaseGetData(true, openId, raceUniqueId, layerOnlineRaceMain.getOnlineRaceType());
	}

	void pushEntry()
	{
		layerOnlineRaceMain.changePhaseEntry(true, openId, raceUniqueId, layerOnlineRaceMain.getOnlineRaceType());
	}

	void pushFarm()
	{
		LayerOnlineRaceMain.gotoFarm();
	}
}
