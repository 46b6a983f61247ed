using UnityEngine;

public class RaceUtility
{
	// Horses in a race: the debug race builds this many and the race's "horses" object holds
	// this many children.
	public const int HORSE_AMOUNT = 12;
}
