/*
 * Draws a full-screen texture over the GUI, tinted black or white, and moves its alpha toward 0 or
 * toward maxLimit while playing. play runs one leg. playAndReturn reverses direction at the end of
 * the first leg and runs a second. When the last leg ends, FADE_END_EVENT fires and, if
 * selfDestruct is set, the component removes itself.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {
	public const int FADE_DIREACTION_IN = 0;
	public const int FADE_DIREACTION_OUT = 1;
	private const string TEXTURE_PATH = "textures/effects/";
	private const string TEXTURE_NAME = "WhiteOut";
	
	public float _duration=1;
	public int _baseColour=0;
	public float _currentFade=1;
	public int _direction=FADE_DIREACTION_OUT;
	public float _maxLimit=1;
	
	public bool _selfDestruct = false;

    public delegate void EventHandler();
    public event EventHandler FADE_END_EVENT = null;	

	public bool isPlaying = false;
	Texture2D texture;
	
	
	private bool returnFade = false;
	
	void Awake () {
		texture = (Texture2D)Resources.Load(TEXTURE_PATH+TEXTURE_NAME);
		if (texture == null) {
			Debug.LogWarning("(FlashEffect) : Texture not found");
		}	
	}
	
	void OnGUI(){
		
		// Without a texture nothing is drawn and the fade never advances, so the end event never
		// fires.
		if (!texture) return;

		if (currentFade>maxLimit) currentFade=maxLimit;
		if (currentFade<0) currentFade=0;
		
		// baseColour is an int, so after clamping the tint can only be black at 0 or white at 1.
		if (baseColour>1) baseColour=1;
		if (baseColour<0) baseColour=0;
		
		// OnGUI runs for several events a frame; only the repaint, once a frame, steps the fade.
		if (isPlaying && Event.current.type == EventType.Repaint){
			// Direction 0 fades to transparent and 1 fades up to maxLimit. Any other value holds
			// still. Each step, for example duration 1 with deltaTime 0.02, adds 0.02.
			if (direction == FADE_DIREACTION_IN) {
				if(currentFade>0){
					// Clamp01 caps one step at 1, so a duration of 0 completes the fade in a
					// single repaint. A step can overshoot past 0. The clamp above resets it on
					// the next repaint, and only then does the else branch end the leg.
					currentFade-=Mathf.Clamp01(Time.deltaTime/duration);
				}
				else{
					currentFade=0;
					checkEnd();
					
				}
			}
			
			if (direction == FADE_DIREACTION_OUT) {
				if(currentFade<maxLimit){
					currentFade+=Mathf.Clamp01(Time.deltaTime/duration);
				}
				else{
					currentFade=maxLimit;
					checkEnd();
				}					
			}
		}

		
       	GUI.color = new Color((float)baseColour,(float)baseColour,(float)baseColour,currentFade);       	
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);		
	}
	
	public void play(){
		isPlaying=true;
		
	}
	public void playAndReturn(){
		returnFade=true;
		isPlaying=true;
	}
	/// <summary>
	/// With returnFade set, the end of the first leg flips direction and keeps playing. The flag is
	/// cleared so that the second leg ends normally.
	/// </summary>
	private void checkEnd(){
		

		isPlaying=false;
		if (returnFade){
			
			if (direction==FADE_DIREACTION_IN) direction=FADE_DIREACTION_OUT;
			else direction=FADE_DIREACTION_IN;
			returnFade=false;
			isPlaying=true;
		}
		else{
			if (FADE_END_EVENT != null) {
				FADE_END_EVENT();
			}
			
			// Destroy(this) removes only this component, not its GameObject.
			if (selfDestruct) Destroy(this);
			
		}
		
	}
	
	
	
	
	public float duration{
		get { return _duration; }
		set { _duration = value; }
	}		
	public int baseColour{
		get { return _baseColour; }
		set { _baseColour = value; }
	}	
	public float currentFade{
		get { return _currentFade; }
		set { _currentFade = value; }
	}	
	public int direction{
		get { return _direction; }
		set { _direction = value; }
	}	
	public float maxLimit{
		get { return _maxLimit; }
		set { _maxLimit = value; }
	}	
	public bool selfDestruct{
		get { return _selfDestruct; }
		set { _selfDestruct = value; }
	}
}
