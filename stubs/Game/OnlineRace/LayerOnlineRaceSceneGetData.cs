// Stand-in for the online race's data-loading phase screen: the setters the controller calls; the black cover stays up until it goes on.
using UnityEngine;

public class LayerOnlineRaceSceneGetData : LayerOnlineRaceSceneBase
{
	void Start()
	{
		layerOnlineRaceMain.createLayerBlack();
	}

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
		layerOnlineRaceMain.deleteLayerBlack();
		layerOnlineRaceMain.changePhaseInformation(true);
	}
}
