// Stand-in for the online race's entry phase screen: the setters the controller calls; it goes back to the top.
using UnityEngine;

public class LayerOnlineRaceSceneEntry : LayerOnlineRaceSceneBase
{
	public void setOpenId(int id)
	{
		transform.FindChild("openId").GetComponent<UILabel>().text = "" + id;
	}

	public void setRaceUniqueId(int id)
	{
		transform.FindChild("raceUniqueId").GetComponent<UILabel>().text = "" + id;
	}

	public void setOnlineRaceType(int t)
	{
		transform.FindChild("onlineRaceType").GetComponent<UILabel>().text = "" + t;
	}

	void pushNext()
	{
		layerOnlineRaceMain.changePhaseTopScene(true);
	}
}
