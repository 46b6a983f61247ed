// Stand-in for a running horse of the race simulation: only the members the scripts call.
using UnityEngine;

public class RaceHorse : MonoBehaviour
{
	public bool isPlayer;
	public GameObject self;
	public GameObject modelHorse;
	public float[,] course;
	public float[,] courseExtension;
	public uint courseEntryIndex;
	public uint tailIndex;
	public int horseNumber;
	public float maxSpeed;
	public float distanceTravelled;

	public void reset()
	{
	}

	public void move(int n)
	{
	}
}
