// Stand-in for the training screen's layer: only the members the scripts call.
using UnityEngine;

public class LayerTraining : MonoBehaviour
{
	public void setMyHorseId(HorseBase.STATUS status)
	{
	}

	public GameObject getSelectionScreen()
	{
		return null;
	}
}
