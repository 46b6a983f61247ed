using UnityEngine;

/// <summary>
/// What RaceWinnersCircleCommon shows of the winner and the race.
/// </summary>
public class WinnersCircleDataCommon
{
	public int age;
	public string ownerName;
	public string raceName;
	public string horseName;
	public int jockeyID;
	public string jockeyName;
	public int sex;
	public int winCount;
	public int raceTotalCount;
	public int money;
	public int raceID;
	public int raceRank;
}
