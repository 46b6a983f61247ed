using UnityEngine;

/// <summary>
/// The confirmation panel before a post (prefabs/Common/socialNetworkingConfirmation), also the
/// message after a rewarded post. OK tells the listeners and closes; Close only closes.
/// </summary>
public class SNConfirmation : MonoBehaviour
{
	public delegate void EventHandler();

	public event EventHandler OK_PRESS_EVENT;

	public string message;

	void Start()
	{
		// Without a message the view's own text stays.
		if (message != null) {
			transform.FindChild("Label").GetComponent<UILabel>().text = message;
		}
	}

	void pushButtonOK()
	{
		SoundManager.playSe(SoundManager.SE.OK);
		if (OK_PRESS_EVENT != null) {
			OK_PRESS_EVENT();
		}
		Destroy(gameObject);
	}

	void pushButtonClose()
	{
		SoundManager.playSe(SoundManager.SE.CLOSE);
		Destroy(gameObject);
	}
}
