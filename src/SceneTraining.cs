/*
 * Training screen that pushes the training layer in Awake, turns tablet support off, and relays
 * the chosen horse and the tutorial flag to components on that layer. On destroy it restores
 * tablet support, removes the training world and power-up effect objects, and stops all effects.
 */
using UnityEngine;
using PreviewLabs;

public class SceneTraining : SceneBase {
    private GameObject layerTraining;
    public HorseBase.STATUS horseStatus;

    // Use this for initialization
    void Awake () {
        this.layerTraining = this.pushLayer ("layerTraining", true, 0.0f);
        this.layerTraining.name = "layerTraining";
        ResolutionSupport.Instance ().tabletSupport = false;
    }
	
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Both setters rely on Awake having stored the layer, and the layer must carry a LayerTraining
    /// component.
    /// </summary>
    public void setMyHorseId (HorseBase.STATUS status) {
        this.horseStatus = status;
        this.layerTraining.GetComponent<LayerTraining>().setMyHorseId(status);
    }

    /// <summary>
    /// Called with no argument, this turns the tutorial on; the selection screen must have a
    /// TrainingSelect component.
    /// </summary>
    public void setTutorialFlag (bool flag = true) {
        GameObject selectionScreen = this.layerTraining.GetComponent<LayerTraining>().getSelectionScreen();
	selectionScreen.GetComponent<TrainingSelect>().tutorialFlag = flag;
    }

    void OnDestroy () {
        ResolutionSupport.Instance ().tabletSupport = true;

        GameObject train = GameObject.Find ("World/training");
        if (train != null) {
            Destroy(train);
        }
        GameObject effect = GameObject.Find ("Camera(2D)/Anchor(Up)/trainingPowerUpEffect(Clone)");
        if (effect) {
            Destroy(effect);
        }
	EffectManager.Instance.allStopEffect();
    }
}
