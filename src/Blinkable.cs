/*
 * Toggles every direct child on or off each time the per-frame counter passes BLINK_SPEED, so the
 * children blink together.
 */
using UnityEngine;

public class Blinkable : MonoBehaviour {

	private const int BLINK_SPEED = 20;	// point.速度調整用定数
	public int count;
	private bool displayable = true;

	// Update is called once per frame
	void Update () {
		++count;

		if (count > BLINK_SPEED) {
			count = 0;
			displayable = !displayable;
			
			foreach (Transform child in transform) {
				child.gameObject.SetActive(displayable);
			}
		}
	}
}
