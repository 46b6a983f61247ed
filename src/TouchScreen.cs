using UnityEngine;

/// <summary>
/// The full-screen "touch the screen" catcher of prefabs/Common/CommonTouchScreen: once
/// countStart is set and waitTime has passed, a tap tells the parent pushNext.
/// </summary>
public class TouchScreen : MonoBehaviour
{
	public bool countStart;
	// タップを受け付けるまでの秒数
	public float waitTime = 1.0f;
	private float count;

	void Update()
	{
		if (countStart)
		{
			count += Time.deltaTime;
		}
	}

	void OnClick()
	{
		if (countStart && count >= waitTime)
		{
			transform.parent.SendMessage("pushNext", SendMessageOptions.DontRequireReceiver);
		}
	}
}
