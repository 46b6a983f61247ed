/*
 * Shows a column of buttons, and each one cross-fades this object's Animation component to the
 * clip whose name is on the button.
 */
using UnityEngine;

public class AnimationHokanGuide : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The fade takes 0.3 seconds. After it starts, the component's wrap mode is set so clips clamp
	/// at the end instead of looping.
	/// </summary>
	void change(string anim) {
		gameObject.animation.CrossFade(anim, 0.3F);

		//最終フレームで停止
		gameObject.animation.wrapMode = WrapMode.ClampForever;
	}

	void OnGUI() {

		if (GUI.Button(new Rect(200, 70, 200, 30), "walkAbareGuide")) {
			change("walkAbareGuide");
		}

		if (GUI.Button(new Rect(200, 100, 200, 30), "walkGuide")) {
			change("walkGuide");
		}

		if (GUI.Button(new Rect(200, 130, 200, 30), "walkKaroyakaGuide")) {
			change("walkKaroyakaGuide");
		}

		if (GUI.Button(new Rect(200, 160, 200, 30), "walkKubiJougeGuide")) {
			change("walkKubiJougeGuide");
		}

		if (GUI.Button(new Rect(200, 190, 200, 30), "walkKubiSitaGuide")) {
			change("walkKubiSitaGuide");
		}
	}
}
