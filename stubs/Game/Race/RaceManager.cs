// Stand-in for the race simulation's manager on the "horses" object: only the members the scripts call.
using UnityEngine;

public class RaceManager : MonoBehaviour
{
	public OneRaceData raceData;
	public int courseLength;
	public bool playSlowMotion;
	public bool playerInSlowMotion;
	public int phase;

	public void beginReplay()
	{
	}

	public void beginResultBoard()
	{
	}
}
