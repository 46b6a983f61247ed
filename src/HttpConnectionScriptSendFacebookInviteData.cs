/*
 * Posts an invite record to the game server and keeps the reply. initSendData stores the URL and
 * three form fields. When the reply arrives, reciveResultData copies its values into the public
 * fields.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptSendFacebookInviteData : HttpConnectionScriptBase {

	public int connectionResult;
	public int resultType;
	public int inviteNum;
	public string deleteList;
	public int sendRewardFlag;
	public int inviteHide;

	public HttpConnectionScriptSendFacebookInviteData() : base () {
	}

	public bool initSendData(string senderFacebookId, string facebookIds, string requestId) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"invite/savefacebookinvite"
		));

		//送信データの作成
		Hashtable form = new Hashtable();
		form.Add("facebook_ids", facebookIds);
		form.Add("request_id", requestId);
		form.Add("sender_facebook_id", senderFacebookId);
		
		setFormData(form);

		// Returns true in every case. Nothing is sent here; the URL and form are only stored on
		// the script.
		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		// Each value comes from the reply JSONObject's string. A missing key throws
		// NullReferenceException and non-numeric text throws FormatException; fields assigned
		// before the failure keep their new values.
		connectionResult	= (int.Parse(((JSONObject)reciveData["connection_result"]).str));
		resultType			= (int.Parse(((JSONObject)reciveData["result_type"]).str));
		inviteNum			= (int.Parse(((JSONObject)reciveData["invite_num"]).str));
		deleteList			= (((JSONObject)reciveData["delete_list"]).str);
		sendRewardFlag		= (int.Parse(((JSONObject)reciveData["send_reward_flag"]).str));
		inviteHide			= (int.Parse(((JSONObject)reciveData["invite_hide"]).str));

		return true;
	}

}
