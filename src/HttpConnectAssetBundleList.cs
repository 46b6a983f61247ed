using UnityEngine;
using System.Collections;

/// <summary>
/// Asks for the asset bundle list; the reply's rows are joined by a literal "\n".
/// </summary>
public class HttpConnectAssetBundleList : HttpConnectionScriptBase {

	public string listString;

	public HttpConnectAssetBundleList() : base () {
	}

	public bool initSendData(string version) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"assetbundle/list"
		));

		Hashtable form = new Hashtable();
		form.Add("version", version);

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		listString = ((JSONObject)reciveData["list"]).str;

		return true;
	}

}
