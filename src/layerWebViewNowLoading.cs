/*
 * Animates a sprite across a loading screen. It cycles five frames, moves 10 units left each
 * frame, and jumps back to its start position once x reaches -260. Start registers the up anchor
 * with ResolutionSupport and OnDestroy removes it. It also keeps a counter that other code raises
 * and lowers.
 */
using UnityEngine;

public class layerWebViewNowLoading : MonoBehaviour
{
	private int count;
	private UISprite sprite;
	private int drawNumber;
	private int drawWaitCount;
	private Vector3 basePos;
	
	private GameObject panelAnchorUp;

	void Start ()
	{
		//レゾリューション対策
		panelAnchorUp = transform.FindChild( "Anchor(Up)" ).gameObject;
		ResolutionSupport.entryAnchorUp( panelAnchorUp );		
		
		
		sprite = GameObject.Find ("HorseWebAnimartion").GetComponent<UISprite> ();
		drawNumber = 0;
		drawWaitCount = 1;
		sprite.spriteName = "CommonWebNowloading0" + (drawNumber + 1);
		Vector3 pos = sprite.transform.localPosition;
		basePos = new Vector3 (pos.x, pos.y, pos.z);
	}

	void Update ()
	{
		//2フレームに1回コマを進める
		drawWaitCount = ( drawWaitCount + 1 ) % 2;
	// drawWaitCount starts at 1, so the first Update makes it 0 and advances the frame. After that
	// the frame changes every second Update, cycling sprite names 01 to 05.
	if (drawWaitCount == 0) {
			drawNumber = (drawNumber + 1) % 5;
			sprite.spriteName = "CommonWebNowloading0" + (drawNumber + 1);
		}
		
		//馬の走行スピード
		float speed = 10f;
		Vector3 pos = sprite.transform.localPosition;
		sprite.transform.localPosition = new Vector3 (pos.x - speed, pos.y, pos.z);
		
		//画面外に飛び出たらループ
		if (pos.x - speed <= -260f ) {
			sprite.transform.localPosition = new Vector3 (basePos.x, basePos.y, basePos.z);
		}
	}
	void OnDestroy() {
		//レゾリューション対策
		ResolutionSupport.clearAnchorUp( panelAnchorUp );
	}
	public void  addCount(){
		count++;
	}
	public void removeCount(){
		count--;
	}
	public int getCount(){
		return count;
	}
}
