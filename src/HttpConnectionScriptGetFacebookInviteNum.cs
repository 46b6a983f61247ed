/*
 * Builds the invite/getfacebookinvitenum request from a Facebook id and a scoped id.
 * HttpConnection calls reciveResultData only for a reply whose error_code is "0" or absent. That
 * method then copies the reply's counts, limits and delete list into the public fields, where the
 * caller reads them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Asks for the Facebook invite and message counts, the limits and the invites to delete.
/// </summary>
public class HttpConnectionScriptGetFacebookInviteNum : HttpConnectionScriptBase {

	public int inviteNum;
	public int messageNum;
	public int inviteHide;
	public int messageHide;
	public int searchLimit;
	public int sendLimit;
	public int excludeLimit;
	public string deleteList;

	public HttpConnectionScriptGetFacebookInviteNum() : base () {
	}

	public bool initSendData(string facebookId, string scopedId) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"invite/getfacebookinvitenum"
		));

		Hashtable form = new Hashtable();
		form.Add("facebook_id", facebookId);
		form.Add("scoped_id", scopedId);

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		// Seven counts and limits arrive as strings and are parsed to integers; delete_list is
		// kept as the reply's raw string.
		inviteNum		= int.Parse(((JSONObject)reciveData["invite_num"]).str);
		messageNum		= int.Parse(((JSONObject)reciveData["message_num"]).str);
		inviteHide		= int.Parse(((JSONObject)reciveData["invite_hide"]).str);
		messageHide		= int.Parse(((JSONObject)reciveData["message_hide"]).str);
		searchLimit		= int.Parse(((JSONObject)reciveData["search_limit"]).str);
		sendLimit		= int.Parse(((JSONObject)reciveData["send_limit"]).str);
		excludeLimit	= int.Parse(((JSONObject)reciveData["exclude_limit"]).str);
		deleteList		= ((JSONObject)reciveData["delete_list"]).str;

		return true;
	}

}
