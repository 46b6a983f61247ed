using UnityEngine;
using System.Collections;

/// <summary>
/// Asks for the newborn foal: its parents, owner and crown name, and the foal itself in
/// "horse", an array of objects each turned into a Hashtable of its string values.
/// </summary>
public class HttpConnectionScriptGetPonyInfo : HttpConnectionScriptBase {

	public string motherName;
	public string eponym;
	public int eponymPos;
	public string fatherName;
	public string ownerName;
	public string extensionFlag;
	public ArrayList horse;

	public HttpConnectionScriptGetPonyInfo() : base () {
	}

	public bool initSendData() {

		setUrl(UtilityFunction.makeURL(
			"game",
			"pony/getponyinfo"
		));

		setFormData(new Hashtable());

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		motherName		= ((JSONObject)reciveData["mother_name"]).str;
		eponym			= ((JSONObject)reciveData["eponym"]).str;
		eponymPos		= int.Parse(((JSONObject)reciveData["eponym_pos"]).str);
		fatherName		= ((JSONObject)reciveData["father_name"]).str;
		ownerName		= ((JSONObject)reciveData["owner_name"]).str;
		extensionFlag	= ((JSONObject)reciveData["extension_flag"]).str;

		horse = new ArrayList();
		foreach (JSONObject one in ((JSONObject)reciveData["horse"]).list) {
			Hashtable hash = new Hashtable();
			for (int i = 0; i < one.list.Count; i++) {
				hash[(string)one.keys[i]] = ((JSONObject)one.list[i]).str;
			}
			horse.Add(hash);
		}

		return true;
	}

}
