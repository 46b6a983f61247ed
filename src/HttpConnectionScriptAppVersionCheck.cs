using UnityEngine;
using System.Collections;

/// <summary>
/// Checks the app version; the reply gives the result type, the update URL and the resource domain.
/// </summary>
public class HttpConnectionScriptAppVersionCheck : HttpConnectionScriptBase {

	public int result_type;
	public string url;
	public string resourceUrl;

	public HttpConnectionScriptAppVersionCheck() : base () {
	}

	public bool initSendData(string platformId, string appVersion) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"app/versioncheck"
		));

		Hashtable form = new Hashtable();
		form.Add("platform_id", platformId);
		form.Add("app_version", appVersion);

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		result_type		= int.Parse(((JSONObject)reciveData["result_type"]).str);
		url				= ((JSONObject)reciveData["url"]).str;
		resourceUrl		= ((JSONObject)reciveData["resourceUrl"]).str;

		return true;
	}

}
