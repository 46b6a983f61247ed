/*
 * Finds the Facebook and Twitter buttons under this object and requests an invitation code from
 * the server as soon as it wakes. It then copies the code, the post message and the post type into
 * both buttons' components.
 */
using UnityEngine;

public class SNManager : MonoBehaviour
{
	public const int SN_CAMPAIGN = 0;
		
	public const int SN_WINNERS_CIRCLE = 1;
		
	public const int SN_NEW_BORN = 2;
		
	public int _type;
	public GameObject buttonFacebook = null;
		
	public GameObject buttonTwitter = null;
	/// <summary>
	/// Holds "-1" until the server reply arrives; SNTwitter checks for this value to choose its
	/// campaign message.
	/// </summary>
	public string invitationCode = "-1";
	public string postMessage = string.Empty;

	void Awake()
	{
		buttonFacebook = transform.FindChild("buttonFaceBook").gameObject;
		buttonTwitter = transform.FindChild("buttonTwitter").gameObject;
		getInvitationCode();
	}
	
	void OnDestroy()
	{
		GameObject.Destroy(buttonFacebook);
		GameObject.Destroy(buttonTwitter);
	}
	
	public void selfDestruct()
	{
		// Only the campaign type removes the socialNetworkingCampaign object; other types do
		// nothing.
		if (type == SN_CAMPAIGN) {
			GameObject.Destroy(GameObject.Find("socialNetworkingCampaign"));
		}
	}
	
	public int type {
		get {return _type;}
		set {
			_type = value;
			// Setting type before Awake has found the buttons only stores it and logs a warning.
			if (buttonFacebook != null && buttonTwitter != null) {
				buttonFacebook.GetComponent<SNFaceBook>().type = _type;
				buttonTwitter.GetComponent<SNTwitter>().type = _type;
			} else {
				Debug.LogWarning("(SNManger : Social network UI buttons were null)");
			}			
		}
	}

	public void getInvitationCode()
	{
		HttpConnectionScriptInivitationCode script = new HttpConnectionScriptInivitationCode();

		script.initSendData();
		
		HttpConnection.CallBack callBack = this.recievedInvitationCode;

		LayerConnection.ConnectionStart(script, callBack);
	}

	/// <summary>
	/// Callback function at data is received from the server.
	/// </summary>
	private void recievedInvitationCode(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptInivitationCode topScript = (HttpConnectionScriptInivitationCode)script;
		invitationCode = topScript.invitationCode;
		postMessage = topScript.postMessage;
		buttonFacebook.GetComponent<SNFaceBook>().invitationCode = invitationCode;
		buttonTwitter.GetComponent<SNTwitter>().invitationCode = invitationCode;
		
		// When the server returns an empty message, a localized fallback from Localiz.str is used
		// instead.
		if (postMessage.Length <= 0) {
			postMessage = Localiz.str[727];
		}
		
		buttonFacebook.GetComponent<SNFaceBook>().postMessage = postMessage;
		buttonTwitter.GetComponent<SNTwitter>().postMessage = postMessage;		
		Debug.Log("(SNManager) recievedInvitationCode fired =>" + invitationCode);		
	}
}
