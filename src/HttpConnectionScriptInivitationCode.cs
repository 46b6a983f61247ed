using UnityEngine;
using System.Collections;

/// <summary>
/// Asks for the player's invitation code and the message to post with it (may be empty).
/// </summary>
public class HttpConnectionScriptInivitationCode : HttpConnectionScriptBase {

	public string invitationCode;
	public string postMessage;

	public HttpConnectionScriptInivitationCode() : base () {
	}

	public bool initSendData() {

		setUrl(UtilityFunction.makeURL(
			"game",
			"invite/getinvitationcode"
		));

		setFormData(new Hashtable());

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		invitationCode	= ((JSONObject)reciveData["invitation_code"]).str;
		postMessage		= ((JSONObject)reciveData["post_message"]).str;

		return true;
	}

}
