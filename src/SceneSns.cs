/*
 * SNS screen that keeps tablet support off while open and sets it back to true when destroyed; the
 * layer is pushed in Start.
 */
using UnityEngine;
using PreviewLabs;

public class SceneSns : SceneBase
{
	void Awake ()
	{
		//SnsはTabletをOFFにする
		ResolutionSupport.Instance ().tabletSupport = false;
	}
			
	void Start ()
	{
		this.pushLayer ("layerSns", true, 0.0f);
	}
	
	void Update ()
	{
        
	}
	
	void OnDestroy ()
	{
		//抜けるときにTabletを戻す
		ResolutionSupport.Instance ().tabletSupport = true;
	}
}
