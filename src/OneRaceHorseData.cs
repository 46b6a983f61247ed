/*
 * Holds one runner of a race as plain public fields, each named as the server's field, with no
 * behaviour of its own. Every field is an int except mine_flg, a bool, and name, a string.
 */
using UnityEngine;

/// <summary>
/// One runner of OneRaceData, named as the server's fields.
/// </summary>
public class OneRaceHorseData
{
	public bool mine_flg;
	public int number;
	public int horse_id;
	public string name;
	public int phylesis_id;
	public int sex;
	public int hair_color;
	public int head_whitespot;
	public int leg_whitespot_fl;
	public int leg_whitespot_fr;
	public int leg_whitespot_bl;
	public int leg_whitespot_br;
	public int generation;
	public int all_money;
	public int reception_money;
	public int running_style;
	public int age;
	public int g1_win_count;
	public int mentality;
	public int tired;
	/// <summary>
	/// old_weight and weight are two separate values; nothing here derives one from the other or
	/// checks either range.
	/// </summary>
	public int old_weight;
	public int weight;
	public int stamina;
	public int distance;
	public int speed;
	public int accelerate;
	public int spirit;
	public int temperament;
	public int gate;
	public int fr;
	public int stalker;
	public int sotp;
	public int offer;
	public int dirt;
	public int bad_track;
	public int small_turning_circle;
	public int anti_clockwise;
	public int clockwise;
	public int slope;
	public int best_weight;
	public int good_distance;
	public int growth_peak;
	public int growth_duration;
	public int health;
}
