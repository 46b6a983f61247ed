/*
 * Screen that pushes the online race main layer when it starts.
 */
using UnityEngine;
using PreviewLabs;

public class SceneOnlineRaceMain : SceneBase {
    void Start () {
        this.pushLayer ("layerOnlineRace/layerOnlineRaceMain", true, 0.0f);
    }
}
