/*
 * Screen that pushes the gacha receipt layer at once and gives it a plain name without the clone
 * suffix.
 */
using UnityEngine;

public class SceneGachaReceipt : SceneBase {
    private GameObject layerGachaReceipt;

    void Awake () {
        this.layerGachaReceipt = this.pushLayer ("layerGachaReceipt", true, 0.0f);
        this.layerGachaReceipt.name = "layerGachaReceipt";
    }

    void OnDestroy () {
    }
}
