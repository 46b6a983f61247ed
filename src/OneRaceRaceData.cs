using UnityEngine;

/// <summary>
/// The race part of OneRaceData, named as the server's fields.
/// </summary>
public class OneRaceRaceData
{
	public int racetrack_id;
	public int ground;
	public int inout;
	public int distance;
	public int race_type;
	public int weather;
	public int open_id;
	public int race_id;
	public int date;
	public int number;
	public string name;
	public int rank;
	public int age_lower;
	public int age_apper;
	public int special_condition;
	public int dirt_condition;
	public int grass_condition;
	public int money;
	public int online_race_type;
}
