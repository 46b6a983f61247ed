using UnityEngine;

/// <summary>
/// The horse's name bar of prefabs/Common/CommonHorseNameBar.
/// </summary>
public class HorseNameBar : MonoBehaviour
{
	public void setStatus(HorseBase.STATUS status)
	{
	}
}
