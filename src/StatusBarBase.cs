/*
 * On start, registers the "Anchor(Up)" child with ResolutionSupport, places a stretched copy of a
 * dummy prefab under it and tints the copy's sprite opaque black to form the bar background.
 * OnDestroy unregisters the same anchor.
 */
using UnityEngine;

public class StatusBarBase : MonoBehaviour {

	#region //field
	private GameObject panelAnchorUp;
	#endregion

	// Use this for initialization
	private void Start ()
	{
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		ResolutionSupport.entryAnchorUp( panelAnchorUp );

		GameObject objBg = ( GameObject ) Instantiate(
			Resources.Load( "prefabs/layers/layerFarm/parts/FarmDummy" ) );
		// Parented to the anchor first, so the scale and position below are relative to it.
		objBg.transform.parent = panelAnchorUp.transform;
		objBg.transform.localScale = new Vector3( 90.0f, 6.0f, 1.0f );
		objBg.transform.localPosition = new Vector3( 0.0f, 500.0f, -1000 );
		
		GameObject spriteBg = objBg.transform.FindChild("Sprite (CommonDummy)").gameObject;
		NGUISupport.changeSpriteColor( spriteBg, new Color( 0.0f, 0.0f, 0.0f, 1.0f ) );
	}
	// Update is called once per frame
	private void Update ()
	{
	}

	private void OnDestroy()
	{
		ResolutionSupport.clearAnchorUp( panelAnchorUp );
	}
}
