/*
 * Race screen that pushes the race layer and enables tablet support. On destroy it removes the
 * World/race object, if present, and stops every effect through EffectManager.
 */
using UnityEngine;
using PreviewLabs;

public class SceneRaceMain : SceneBase {
    void Start () {
        this.pushLayer ("layerRace/layerRaceMain", true, 0.0f);

		ResolutionSupport.Instance ().tabletSupport = true;
    }

    void OnDestroy () {
		GameObject obj = GameObject.Find("World/race");
		if (obj != null) {
			Destroy(obj);
		}
		EffectManager.Instance.allStopEffect();
	}

    public override void SceneActivated () {

    }

    public override void SceneInterrupted () {

    }
}
