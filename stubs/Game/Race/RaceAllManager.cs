// Stand-in for the race builder that makes a race's objects: only the members the scripts call.
using UnityEngine;

public class RaceAllManager : MonoBehaviour
{
	public void createRaceObj(OneRaceData data, object a, object b, object c, bool d)
	{
	}

	public static void showMeshFlag(bool flag, int racetrackId)
	{
	}
}
