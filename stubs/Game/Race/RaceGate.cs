// Stand-in for the starting gate of a race: only the members the scripts call.
using UnityEngine;

public class RaceGate : MonoBehaviour
{
	public void destroyGate()
	{
		Debug.Log("RaceGate: gate removed");
		Destroy(gameObject);
	}
}
