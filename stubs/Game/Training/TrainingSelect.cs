// Stand-in for the training screen's menu selection: three slots, each tapped on to the next menu
// (not in the tutorial), and the growth the chosen trainings add.
using UnityEngine;

public class TrainingSelect : MonoBehaviour
{
	// One of the three menu slots; value is its chosen menu.
	public class Slot
	{
		public int value = 1;
	}

	public bool tutorialFlag;
	public int menus = 2;
	public Slot slot1 = new Slot();
	public Slot slot2 = new Slot();
	public Slot slot3 = new Slot();

	/// <summary>
	/// The added growth in tenths of a percent times rate, over 100 (the pane multiplies by 100).
	/// </summary>
	public float calcValueToBeAddedTotal(float rate)
	{
		return calcValueToBeAddedPercent() * rate / 100f;
	}

	/// <summary>
	/// The added growth in tenths of a percent: the abilities' gains of the chosen row.
	/// </summary>
	public float calcValueToBeAddedPercent()
	{
		TrainingSelectData data = GetComponent<TrainingSelectData>();
		int index = (int)data.trainingDataArray[slot1.value + "_" + slot2.value + "_" + slot3.value];
		int sum = 0;
		for (int i = 0; i < 7; i++) {
			sum += data.getParamArray(index, i, data.attenuationFlag);
		}
		return sum;
	}

	// A slot button (named slot1-3) moves its slot to the next menu and shows it on its label.
	void pushSlot(GameObject button)
	{
		if (tutorialFlag) {
			return;
		}
		Slot slot = button.name == "slot1" ? slot1 : button.name == "slot2" ? slot2 : slot3;
		slot.value = slot.value % menus + 1;
		button.GetComponentInChildren<UILabel>().text = slot.value.ToString();
	}
}
