/*
 * Screen that pushes the gacha merge layer and renames it without the clone suffix.
 */
using UnityEngine;

public class SceneGachaMerge : SceneBase {
    private GameObject layerGachaMerge;

    void Awake () {
        this.layerGachaMerge = this.pushLayer ("layerGachaMerge", true, 0.0f);
        this.layerGachaMerge.name = "layerGachaMerge";
    }

    void OnDestroy () {
    }
}
