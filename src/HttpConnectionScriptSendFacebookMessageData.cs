/*
 * Has the same request shape as the invite sender, but it posts to invite/savefacebookmessage.
 * From the reply it reads message_num and message_hide instead of the invite counts.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptSendFacebookMessageData : HttpConnectionScriptBase {

	public int connectionResult;
	public int resultType;
	public int messageNum;
	public string deleteList;
	public int sendRewardFlag;
	public int messageHide;

	public HttpConnectionScriptSendFacebookMessageData() : base () {
	}

	public bool initSendData(string senderFacebookId, string facebookIds, string requestId) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"invite/savefacebookmessage"
		));

		//送信データの作成
		Hashtable form = new Hashtable();
		form.Add("facebook_ids", facebookIds);
		form.Add("request_id", requestId);
		form.Add("sender_facebook_id", senderFacebookId);
		
		setFormData(form);

		// Returns true in every case. The URL and form are only stored here for the connection
		// code to send later.
		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		// A missing key throws NullReferenceException and non-numeric text throws FormatException,
		// partway through filling the fields.
		connectionResult	= (int.Parse(((JSONObject)reciveData["connection_result"]).str));
		resultType			= (int.Parse(((JSONObject)reciveData["result_type"]).str));
		messageNum			= (int.Parse(((JSONObject)reciveData["message_num"]).str));
		// delete_list is kept as raw text and is not parsed.
		deleteList			= (((JSONObject)reciveData["delete_list"]).str);
		sendRewardFlag		= (int.Parse(((JSONObject)reciveData["send_reward_flag"]).str));
		messageHide			= (int.Parse(((JSONObject)reciveData["message_hide"]).str));

		return true;
	}

}
