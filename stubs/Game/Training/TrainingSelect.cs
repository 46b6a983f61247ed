// Stand-in for the training screen's menu selection: only the members the scripts call.
using UnityEngine;

public class TrainingSelect : MonoBehaviour
{
	// One of the three menu slots; value is its chosen item.
	public class Slot
	{
		public int value;
	}

	public bool tutorialFlag;
	public Slot slot1 = new Slot();
	public Slot slot2 = new Slot();
	public Slot slot3 = new Slot();

	public float calcValueToBeAddedTotal(float f)
	{
		return 0f;
	}

	public float calcValueToBeAddedPercent()
	{
		return 0f;
	}
}
