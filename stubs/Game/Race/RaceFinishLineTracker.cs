// Stand-in for the player's finish-line tracker in a race: only the members the scripts call.
using UnityEngine;

public class RaceFinishLineTracker : MonoBehaviour
{
	public bool timed;

	public event System.Action DEATH_EVENT;

	public void fadeOutAndDie()
	{
	}
}
