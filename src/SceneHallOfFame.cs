/*
 * Screen that renames itself and pushes the hall of fame layer, renaming that layer too.
 */
using UnityEngine;

public class SceneHallOfFame : SceneBase
{
	private GameObject layerHallOfFame;

	void Awake ()
	{
		this.name = "sceneHallOfFame";
		this.layerHallOfFame = this.pushLayer ("layerHallOfFame", true, 0.0f);
		this.layerHallOfFame.name = "layerHallOfFame";
	}
	
	void OnDestroy ()
	{
	}
}
