// Stand-in for the training screen's growth gauge: marks the horse's month between its first and
// its peak month, with its growth.
using UnityEngine;

public class TrainingSelectGrowthGadge : MonoBehaviour
{
	public int minMonth;
	public int maxMonth;
	public bool reset;
	// 0 at minMonth, 1 at maxMonth
	public float position;
	public int percent;

	public void setProposedGrowth(int month, int percent)
	{
		position = maxMonth > minMonth ? Mathf.Clamp01((float)(month - minMonth) / (maxMonth - minMonth)) : 0f;
		this.percent = percent;
	}
}
