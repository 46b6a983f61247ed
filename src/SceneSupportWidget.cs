/*
 * Support widget screen that keeps tablet support off while open and pushes its layer in Start. On
 * destroy, tablet support is set back to true regardless of its earlier value.
 */
using UnityEngine;
using PreviewLabs;

public class SceneSupportWidget : SceneBase {
    void Awake () {
        //SupportWidgetはTabletをOFFにする
        ResolutionSupport.Instance ().tabletSupport = false;
    }

    void Start () {
        this.pushLayer ("layerSupportWidget", true, 0.0f);
    }

    void Update () {
        
    }

    void OnDestroy () {
        //抜けるときにTabletを戻す
        ResolutionSupport.Instance ().tabletSupport = true;
    }
}
