// Stand-in for the training screen's horse panel: only the members the scripts call.
using UnityEngine;

public class HorseInfo : MonoBehaviour
{
	public void setHorseName(HorseBase.STATUS status)
	{
	}
}
