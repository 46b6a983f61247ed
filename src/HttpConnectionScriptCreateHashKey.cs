using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the client's public key; the reply is the session's hash key encrypted with it.
/// </summary>
public class HttpConnectionScriptCreateHashKey : HttpConnectionScriptBase {

	public string _resultString;

	public HttpConnectionScriptCreateHashKey() : base () {
	}

	public bool initSendData(string publicKey) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"session/createhashkey"
		));

		Hashtable form = new Hashtable();
		form.Add("public_key", publicKey);

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		_resultString = ((JSONObject)reciveData["hash_key"]).str;

		return true;
	}

}
