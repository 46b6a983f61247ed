using UnityEngine;
using System.Collections;

/// <summary>
/// One race: the race itself and its runners (OneRaceHorseData, in gate order).
/// </summary>
public class OneRaceData
{
	public OneRaceRaceData raceData;
	public ArrayList horseDataList;

	public OneRaceData()
	{
	}
}
