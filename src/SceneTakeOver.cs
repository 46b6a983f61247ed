/*
 * Screen that pushes the take-over layer in Start; its Update does nothing.
 */
using UnityEngine;
using PreviewLabs;

public class SceneTakeOver : SceneBase {

    void Start () {
        this.pushLayer ("layerTakeOver", true, 0.0f);
    }

    void Update () {
    }
}
