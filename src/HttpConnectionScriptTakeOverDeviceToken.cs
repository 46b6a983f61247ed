/*
 * Sends the take-over request and reads its reply. initSendData sets the URL and a four-field
 * form. reciveResultData then reads success_code into successCode.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the account found by HttpConnectionScriptCheckDeviceToken to this device.
/// </summary>
public class HttpConnectionScriptTakeOverDeviceToken : HttpConnectionScriptBase {

	public int successCode;

	public HttpConnectionScriptTakeOverDeviceToken() : base () {
	}

	public bool initSendData(string inviteId, string deviceToken, string platformId, string uiid) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"takeover/takeoverdevicetoken"
		));

		Hashtable form = new Hashtable();
		form.Add("invite_id", WWW.EscapeURL(inviteId));
		form.Add("device_token", WWW.EscapeURL(deviceToken));
		// platform_id goes into the form unescaped, unlike the other three fields.
		form.Add("platform_id", platformId);
		form.Add("uiid", WWW.EscapeURL(uiid));

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		// int.Parse throws if success_code's string is not an integer.
		successCode		= int.Parse(((JSONObject)reciveData["success_code"]).str);

		return true;
	}

}
