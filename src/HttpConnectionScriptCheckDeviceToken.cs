/*
 * Builds the takeover/checkdevicetoken request from a device token and platform id. After
 * HttpConnection has read a successful reply, reciveResultData copies the account's details from
 * that reply into the public fields.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Asks which account this device token belongs to; successCode 1 means one was found.
/// </summary>
public class HttpConnectionScriptCheckDeviceToken : HttpConnectionScriptBase {

	public int successCode;
	public string inviteId;
	public string name;
	public string date;
	public string lastPlayDate;

	public HttpConnectionScriptCheckDeviceToken() : base () {
	}

	public bool initSendData(string deviceToken, string platformId) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"takeover/checkdevicetoken"
		));

		Hashtable form = new Hashtable();
		// The device token is URL-escaped before it goes into the form; the platform id is sent as
		// given.
		form.Add("device_token", WWW.EscapeURL(deviceToken));
		form.Add("platform_id", platformId);

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		// success_code is parsed to an integer; the other four fields keep the reply's string
		// values.
		successCode		= int.Parse(((JSONObject)reciveData["success_code"]).str);
		inviteId		= ((JSONObject)reciveData["invite_id"]).str;
		name			= ((JSONObject)reciveData["name"]).str;
		date			= ((JSONObject)reciveData["date"]).str;
		lastPlayDate	= ((JSONObject)reciveData["last_play_date"]).str;

		return true;
	}

}
