using UnityEngine;

/// <summary>
/// What RaceWinnersCircle shows of the winner.
/// </summary>
public class WinnersCircleData
{
	public string horseName;
	public string ownerName;
	public string jockeyName;
	public int sex;
	public int age;
	public int winCount;
	public int raceTotalCount;
	public int money;
}
