using UnityEngine;

/// <summary>
/// The information window of prefabs/Common/CommonInfoWindow: one line of text on its label.
/// </summary>
public class InfoWindow : MonoBehaviour
{
	public void setText(string text)
	{
		transform.FindChild("Label").GetComponent<UILabel>().text = text;
	}
}
