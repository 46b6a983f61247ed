/*
 * Shows ten buttons, and each one cross-fades this object's Animation component to the clip with
 * the same name as the button label.
 */
using UnityEngine;

public class AnimationHokanHorseBaby : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The 0.3-second cross-fade expects a clip with exactly this name on the Animation component.
	/// </summary>
	void change(string anim) {
		gameObject.animation.CrossFade(anim, 0.3F);
			
		//最終フレームで停止
		gameObject.animation.wrapMode = WrapMode.ClampForever;
	}
	
	/// <summary>
	/// Buttons sit 30 pixels apart, from y = 70 down to y = 340. GUI.Button returns true only in
	/// the event pass where the click happens, so change runs once per click.
	/// </summary>
	void OnGUI() {
		
		if (GUI.Button(new Rect(200, 70, 200, 30), "hidariMukiBaby")) {
			change("hidariMukiBaby");
		}
		
		if (GUI.Button(new Rect(200, 100, 200, 30), "kubiBuruburuBaby")) {
			change("kubiBuruburuBaby");
		}
		
		if (GUI.Button(new Rect(200, 130, 200, 30), "kubiNobasiBaby")) {
			change("kubiNobasiBaby");
		}
		
		if (GUI.Button(new Rect(200, 160, 200, 30), "kubiSukosiBaby")) {
			change("kubiSukosiBaby");
		}
		
		if (GUI.Button(new Rect(200, 190, 200, 30), "kusaBaby")) {
			change("kusaBaby");
		}

		if (GUI.Button(new Rect(200, 220, 200, 30), "migiAsiAgeBaby")) {
			change("migiAsiAgeBaby");
		}

		if (GUI.Button(new Rect(200, 250, 200, 30), "sleepBaby")) {
			change("sleepBaby");
		}

		if (GUI.Button(new Rect(200, 280, 200, 30), "standbyBaby")) {
			change("standbyBaby");
		}

		if (GUI.Button(new Rect(200, 310, 200, 30), "tailHappyBaby")) {
			change("tailHappyBaby");
		}

		if (GUI.Button(new Rect(200, 340, 200, 30), "tailWhipBaby")) {
			change("tailWhipBaby");
		}
	}
}
