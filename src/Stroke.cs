/*
 * Detects a drag inside a screen rectangle and sends cbFuncName to cbTarget at most once per
 * touch. Update does nothing while DataManager's touchGuardCount is positive. A touch must start
 * strictly inside the bounds. Each later frame inside the bounds adds the distance moved and the
 * frame time. When both reach their thresholds, the message is sent and the rest of that touch is
 * ignored until release clears touchFlag.
 */
using UnityEngine;


public class Stroke : MonoBehaviour {
	
	#region //field
	/// <summary>
	/// Example: moves of 0.6 and 0.5 over two frames of 0.016 s give distance 1.1 and time 0.032,
	/// so the message fires on the second frame.
	/// </summary>
	private const float JUDGE_TIME = 0.02f;
	private const float JUDGE_DISTANCE = 1.0f;

	private bool touchFlag;
	private float time;
	private float distance;
	private Vector2 lastPos;
	private bool strokeFlag;

	public float		touchLimmitUp;
	public float		touchLimmitBottom = 960;
	public float		touchLimmitLeft;
	public float		touchLimmitRight = 640;
	public GameObject	cbTarget;
	public string		cbFuncName = string.Empty;

	#endregion

	#region //method
	// Use this for initialization
	private void Start ()
	{
	}
			
	// Update is called once per frame
	private void Update ()
	{
		if(DataManager.Instance.touchGuardCount>0){
			return;
		}
		if( !touchFlag  )
		{
			if( ResolutionSupport.checkTouch( ) )
			{
				Vector2 touchPos = ResolutionSupport.getTouchPos( );
				if( touchLimmitLeft < touchPos.x && touchPos.x < touchLimmitRight
					&& touchLimmitUp < touchPos.y && touchPos.y < touchLimmitBottom )
				{
					this.time = 0;
					this.distance = 0;
					
					this.lastPos = ResolutionSupport.getTouchPos( );
					touchFlag = true;
					this.strokeFlag = false;
				}
			}
		}
		else
		{
			if( ResolutionSupport.checkTouch( ) )
			{
				if( !this.strokeFlag )
				{
					Vector2 touchPos = ResolutionSupport.getTouchPos( );
					// Frames outside the bounds add no time or distance and leave lastPos
					// unchanged.
					if( touchLimmitLeft < touchPos.x && touchPos.x < touchLimmitRight
						&& touchLimmitUp < touchPos.y && touchPos.y < touchLimmitBottom )
					{
						double len = System.Math.Sqrt( ( ( lastPos.x - touchPos.x ) * ( lastPos.x - touchPos.x ) ) + ( ( lastPos.y - touchPos.y ) * ( lastPos.y - touchPos.y ) ) );
						distance += (float)len;
						time += Time.deltaTime;
						this.lastPos = touchPos;
						
						if( time >= JUDGE_TIME && distance >= JUDGE_DISTANCE )
						{
							cbTarget.SendMessage( cbFuncName );
							// Blocks further messages until the touch ends and a new one starts.
							this.strokeFlag = true;
						}
					}
				}
			}
			else
			{
				touchFlag = false;
			}
		}
	}
	#endregion
}
