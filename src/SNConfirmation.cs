using UnityEngine;

/// <summary>
/// The confirmation panel before a post (prefabs/Common/socialNetworkingConfirmation).
/// </summary>
public class SNConfirmation : MonoBehaviour
{
	public delegate void EventHandler();

	public event EventHandler OK_PRESS_EVENT;

	public string message;
}
