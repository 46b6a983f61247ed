using UnityEngine;
using System.Collections;

/// <summary>
/// Asks for the player's crown name (eponym) and where it goes in a horse name.
/// </summary>
public class HttpConnectionScriptGetEponymName : HttpConnectionScriptBase {

	public string eponym;
	public int eponymPos;

	public HttpConnectionScriptGetEponymName() : base () {
	}

	public bool initSendData() {

		setUrl(UtilityFunction.makeURL(
			"game",
			"pony/geteponymname"
		));

		setFormData(new Hashtable());

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		eponym			= ((JSONObject)reciveData["eponym"]).str;
		eponymPos		= int.Parse(((JSONObject)reciveData["eponym_pos"]).str);

		return true;
	}

}
