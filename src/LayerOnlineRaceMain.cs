/*
 * Runs the online race flow as a stack of phase layers. Each phase change can pop the current
 * layer, then pushes the prefab for the requested phase and gives it a reference back to this
 * object. The public changePhase helpers pass phase-specific arguments, such as open and race IDs,
 * to the new layer. This object also holds state the phase layers share: the selected race data,
 * its race type and the last watched finished race, plus an optional full-screen black overlay.
 */
using UnityEngine;

public class LayerOnlineRaceMain : LayerBase
{
	int online_race_type;
	public enum PHASE {
		TOP,
		GETSCENE,
		GETDATA,
		STAND,
		INFORMATION,
		RACE,
		RESULT,
		ENTRY,
		ENTRYSELECT		
	}

	private OneRaceData _oneRaceData;
	private int _lastWatchFinishRaceOpenId;
	private GameObject layerBlack;

	public void createLayerBlack() {
		// Creates the overlay only once; repeated calls do nothing while it exists, and
		// deleteLayerBlack clears the reference so it can be created again.
		if( layerBlack == null ) {
			var prefabName = "prefabs/layers/layerBlack";
			layerBlack = Instantiate(Resources.Load(prefabName)) as GameObject;
			layerBlack.transform.localPosition = new Vector3 (0, 0, -849);
		}
	}

	
	public void deleteLayerBlack() {
		if (layerBlack != null) {
			DestroyObject (layerBlack);
			layerBlack = null;
		}
	}
	
	// online_race_type gets
	// レースのタイプを取得する
	public int getOnlineRaceType()
	{
		return online_race_type;
	}
	
	// レースのタイプを入力する
	public void setOnlineRaceType(int onlineRaceType)
	{
		online_race_type = onlineRaceType;
	}

	// Use this for initialization
	void Start ()
	{
		changePhaseTopScene( false );
		// The race type is read from DataManager after the top phase is pushed; setOneRaceData
		// later replaces it with the type stored in the race data.
		online_race_type = DataManager.Instance.online_race_type;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void setOneRaceData(OneRaceData data) {
		_oneRaceData = data;
		setOnlineRaceType(_oneRaceData.raceData.online_race_type);
	}

	public OneRaceData getOneRaceData() {
		return _oneRaceData;
	}

	public void setLastWatchFinishRaceOpenId(int open_id) {
		_lastWatchFinishRaceOpenId = open_id;
	}
	public int getLastWatchFinishRaceOpenId() {
		return _lastWatchFinishRaceOpenId;
	}
	
	public void changePhaseTopScene(bool popLayer=false, int messageId=0) {
		// LayerOnlineRaceSceneTop
		var layer = changePhase (PHASE.TOP, popLayer);
		// When no layer comes back from changePhase, the message id is not set.
		if (layer) {
			LayerOnlineRaceSceneTop layerOnlineRaceSceneTop = layer.GetComponent<LayerOnlineRaceSceneTop>();
			layerOnlineRaceSceneTop.setMessageId (messageId);
		}
	}
	
	public void changePhaseGetData(bool popLayer=false, int open_id = 0, int race_unique_id = 0, int online_race_type = 0) {
		// LayerOnlineRaceSceneGetData
		var layer = changePhase (PHASE.GETDATA, popLayer);
		if (layer) {
			LayerOnlineRaceSceneGetData layerOnlineRaceSceneGetData = layer.GetComponent<LayerOnlineRaceSceneGetData>();
			layerOnlineRaceSceneGetData.setOpenId (open_id);
			layerOnlineRaceSceneGetData.setRaceUniqueId (race_unique_id);
			layerOnlineRaceSceneGetData.setOnlineRaceType (online_race_type);
		}
	}
	
	public void changePhaseInformation(bool popLayer=false) {
		// LayerOnlineRaceSceneInformation
		changePhase (PHASE.INFORMATION, popLayer);
	}

	public void changePhaseRace(bool popLayer=false, bool initioLookFlg=false) {
		// LayerOnlineRaceSceneRace
		var layer = changePhase (PHASE.RACE, popLayer);
		if (layer) {
			LayerOnlineRaceSceneRace layerOnlineRaceSceneRace = layer.GetComponent<LayerOnlineRaceSceneRace>();
			layerOnlineRaceSceneRace.setInitioLookFlg (initioLookFlg);
		}
	}

	public void changePhaseResult (bool popLayer=false) {
		// LayerOnlineRaceSceneResult
		changePhase (PHASE.RESULT, popLayer);
	}

	public void changePhaseEntry(bool popLayer, int open_id, int race_unique_id, int online_race_type) {
		// LayerOnlineRaceSceneEntry
		var layer = changePhase (PHASE.ENTRY, popLayer);
		if (layer) {
			LayerOnlineRaceSceneEntry layerOnlineRaceSceneEntry = layer.GetComponent<LayerOnlineRaceSceneEntry>();
			layerOnlineRaceSceneEntry.setOpenId (open_id);
			layerOnlineRaceSceneEntry.setRaceUniqueId (race_unique_id);
			layerOnlineRaceSceneEntry.setOnlineRaceType (online_race_type);
		}
	}
	
	public void changePhaseEntrySelect(bool popLayer=false) {
		// LayerOnlineRaceSceneEntrySelect
		changePhase (PHASE.ENTRYSELECT, popLayer);
	}

	private GameObject changePhase (PHASE phase, bool popLayer=false) {
		// With popLayer true, the current layer is removed before the new one is pushed, so the
		// stack depth stays the same; otherwise the stack grows by one.
		if (popLayer) {
			this.popLayer();
		}
		Debug.Log ("changePhase=========================" + phase);

		GameObject layer = null;

		// PHASE.GETSCENE and PHASE.ENTRYSELECT match no case, so for them nothing is pushed and
		// null is returned.
		switch (phase) {
		case PHASE.TOP:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneTop");
			break;
		case PHASE.GETDATA:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneGetData");
			break;
		case PHASE.INFORMATION:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneInformation");
			break;
		case PHASE.RACE:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneRace");
			break;
		case PHASE.RESULT:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneResult");
			break;
		case PHASE.STAND:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneStand");
			break;
		case PHASE.ENTRY:
			layer = pushLayer ("layerOnlineRace/layerOnlineRaceSceneEntry");
			break;
		}
		// Each pushed prefab needs a LayerOnlineRaceSceneBase component; without one, GetComponent
		// returns null and the assignment throws.
		if( layer ){
			var layerOnlineRaceSceneBase = layer.GetComponent<LayerOnlineRaceSceneBase>();
			layerOnlineRaceSceneBase.layerOnlineRaceMain = this;
		}
		return layer;
	}

	/// <summary>
	/// Static exit path that needs no instance: pops the current scene from SceneManager, then
	/// re-enables SceneManager.
	/// </summary>
	public static void gotoFarm() {
		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  gotoFarm  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		SceneManager.Instance.pop ();
		SceneManager.Instance.enable ();
	}
}
