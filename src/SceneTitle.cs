/*
 * Title screen that pushes the title layer immediately and enables tablet support.
 */
using UnityEngine;
using PreviewLabs;

public class SceneTitle : SceneBase
{
	void Awake ()
	{
		this.pushLayer ("layerTitle/layerTitle", true, 0.0f);
		ResolutionSupport.Instance ().tabletSupport = true;
	}
}
