using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the device's details encrypted with the hash key; the reply is "success" or "no_data".
/// </summary>
public class HttpConnectionScriptSessionAuth : HttpConnectionScriptBase {

	public string _resultString;

	public HttpConnectionScriptSessionAuth() : base () {
	}

	public bool initSendData(string auth) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"session/auth"
		));

		Hashtable form = new Hashtable();
		form.Add("auth", auth);

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		_resultString = ((JSONObject)reciveData["result"]).str;

		return true;
	}

}
