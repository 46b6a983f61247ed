using UnityEngine;

/// <summary>
/// The information window of prefabs/Common/CommonInfoWindow.
/// </summary>
public class InfoWindow : MonoBehaviour
{
	public void setText(string text)
	{
	}
}
