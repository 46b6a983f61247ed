using UnityEngine;

/// <summary>
/// The "touch the screen" prompt of prefabs/Common/CommonTouchScreen.
/// </summary>
public class TouchScreen : MonoBehaviour
{
	public bool countStart;
}
