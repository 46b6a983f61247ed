using UnityEngine;

/// <summary>
/// Base for each phase layer; the controller sets layerOnlineRaceMain right after pushing it.
/// </summary>
public class LayerOnlineRaceSceneBase : LayerBase
{
	LayerOnlineRaceMain _layerOnlineRaceMain;
	bool _phaseInitFlg;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public LayerOnlineRaceMain layerOnlineRaceMain {
		get { return this._layerOnlineRaceMain; }
		set { this._layerOnlineRaceMain = value; }
	}
	
	protected bool phaseInitFlg {
		get { return this._phaseInitFlg; }
		set { this._phaseInitFlg = value; }
	}
}
