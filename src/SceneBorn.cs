/*
 * Screen that shows the born layer at once and, when activated, sends that layer a sceneActivated
 * message, finding it by its clone name.
 */
using UnityEngine;

public class SceneBorn : SceneBase {
    void Awake() {
        this.pushLayer("layerBorn/layerBorn", true, 0.0f);

	}

    public override void SceneActivated() {
        Transform child = this.gameObject.transform.FindChild("layerBorn(Clone)");
        if (child != null) {
            child.gameObject.SendMessage ("sceneActivated");
        }
    }

    public override void SceneInterrupted() {
    }
}
