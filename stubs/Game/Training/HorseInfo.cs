// Stand-in for the training screen's horse panel: shows the horse's name.
using UnityEngine;

public class HorseInfo : MonoBehaviour
{
	public UILabel nameLabel;

	public void setHorseName(HorseBase.STATUS status)
	{
		nameLabel.text = status.Name;
	}
}
