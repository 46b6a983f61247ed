// Stand-in for the training screen's data: only the members the scripts call.
using UnityEngine;
using System.Collections;

public class TrainingSelectData : MonoBehaviour
{
	public HorseBase.STATUS status;
	public bool attenuationFlag;
	public Hashtable trainingDataArray = new Hashtable();

	public int getParamArray(int index, int param, bool attenuationFlag)
	{
		return 0;
	}
}
