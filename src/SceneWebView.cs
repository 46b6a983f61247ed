/*
 * Web view screen that pushes its layer at once and renames it layerWebView, the exact name the
 * activation and interruption handlers use to find that layer and send it messages.
 */
using UnityEngine;
using PreviewLabs;

public class SceneWebView : SceneBase {
    void Awake () {
        this.pushLayer ("layerWebView/layerWebView", true, 0.0f);

        // Renaming right after the immediate push works because the layer just pushed is the top
        // of the stack.
        this.getPeekLayer().name = "layerWebView";
    }

    public override void SceneActivated () {
        Transform child = this.gameObject.transform.FindChild("layerWebView");
        if (child != null) {
            child.gameObject.SendMessage ("sceneActivated");
        }
    }

    public override void SceneInterrupted () {
        Transform child = this.gameObject.transform.FindChild("layerWebView");
        if (child != null) {
            child.gameObject.SendMessage ("sceneInterrupted");
        }
    }
}
