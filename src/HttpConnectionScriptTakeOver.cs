using UnityEngine;
using System.Collections;

/// <summary>
/// Reply of the take-over; no code sends this request (the take-over goes through the web view).
/// </summary>
public class HttpConnectionScriptTakeOver : HttpConnectionScriptBase {

	public int successCode;

	public HttpConnectionScriptTakeOver() : base () {
	}

	override public bool reciveResultData(Hashtable reciveData) {

		successCode		= int.Parse(((JSONObject)reciveData["success_code"]).str);

		return true;
	}

}
