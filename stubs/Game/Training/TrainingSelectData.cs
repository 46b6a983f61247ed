// Stand-in for the training screen's data: the horse in training and the training table
// (text/trainingTable: one row a choice of the three slots, "a_b_c" then its parameters).
using UnityEngine;
using System.Collections;

public class TrainingSelectData : MonoBehaviour
{
	public HorseBase.STATUS status;
	public bool attenuationFlag;
	public Hashtable trainingDataArray = new Hashtable();
	private ArrayList rows = new ArrayList();

	void Awake()
	{
		TextAsset table = (TextAsset)Resources.Load("text/trainingTable");
		foreach (string line in table.text.Split('\n')) {
			string[] cells = line.Trim().Split(',');
			if (cells.Length < 2 || cells[0].StartsWith("#")) continue;
			int[] row = new int[cells.Length - 1];
			for (int i = 1; i < cells.Length; i++) {
				row[i - 1] = int.Parse(cells[i]);
			}
			trainingDataArray[cells[0]] = rows.Count;
			rows.Add(row);
		}
	}

	/// <summary>
	/// Parameter param of row index: 0-6 the abilities' gains (tenths of a growth percent), 7 the
	/// mentality change, 8 the weight change, 9 the fatigue (tenths of a percent). Attenuated, the
	/// gains are halved.
	/// </summary>
	public int getParamArray(int index, int param, bool attenuationFlag)
	{
		int v = ((int[])rows[index])[param];
		return attenuationFlag && param < 7 ? v / 2 : v;
	}
}
