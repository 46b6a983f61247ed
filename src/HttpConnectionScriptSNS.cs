using UnityEngine;
using System.Collections;

/// <summary>
/// Tells the server the player posted to a social network; reward "1" means a reward was given.
/// </summary>
public class HttpConnectionScriptSNS : HttpConnectionScriptBase {

	public string reward;

	public HttpConnectionScriptSNS() : base () {
	}

	public bool initSendData() {

		setUrl(UtilityFunction.makeURL(
			"game",
			"sns/post"
		));

		setFormData(new Hashtable());

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		reward			= ((JSONObject)reciveData["reward"]).str;

		return true;
	}

}
