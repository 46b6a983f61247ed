// Stand-in for the training screen's growth gauge: only the members the scripts call.
using UnityEngine;

public class TrainingSelectGrowthGadge : MonoBehaviour
{
	public int minMonth;
	public int maxMonth;
	public bool reset;

	public void setProposedGrowth(int month, int percent)
	{
	}
}
