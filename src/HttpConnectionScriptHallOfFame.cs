/*
 * Builds the hall-of-fame request for one horse and unpacks the reply. initSendData sets the URL
 * and the escaped horse id. reciveResultData then turns horse_data and each race_list entry into a
 * Hashtable of strings through toHashtable.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Asks for one retired horse: its data, its jockey and its races, each value a string.
/// </summary>
public class HttpConnectionScriptHallOfFame : HttpConnectionScriptBase {

	public Hashtable horseData;
	public string jockeyName;
	public Hashtable[] raceListData;

	public HttpConnectionScriptHallOfFame() : base () {
	}

	public bool initSendData(string horseId) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"halloffame/gethorsedata"
		));

		Hashtable form = new Hashtable();
		form.Add("horse_id", WWW.EscapeURL(horseId));

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		horseData		= toHashtable((JSONObject)reciveData["horse_data"]);
		jockeyName		= ((JSONObject)reciveData["jockey_name"]).str;

		ArrayList races = ((JSONObject)reciveData["race_list"]).list;
		raceListData = new Hashtable[races.Count];
		for (int i = 0; i < races.Count; i++) {
			raceListData[i] = toHashtable((JSONObject)races[i]);
		}

		return true;
	}

	/// <summary>
	/// Pairs keys[i] with list[i], so the two lists must line up. Each value is stored as that
	/// element's str.
	/// </summary>
	private static Hashtable toHashtable(JSONObject json) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < json.list.Count; i++) {
			hash[(string)json.keys[i]] = ((JSONObject)json.list[i]).str;
		}
		return hash;
	}

}
