using UnityEngine;

/// <summary>
/// The Facebook post button, sibling of SNTwitter: after the confirmation it posts the screen's
/// message through the Facebook sign-in service and asks for the reward through SNTwitter.
/// </summary>
public class SNFaceBook : MonoBehaviour
{
	public int type;
	public string invitationCode = "-1";
	public string postMessage = string.Empty;

	private FacebookAccessor facebook;
	private string message = string.Empty;

	void Awake()
	{
		facebook = gameObject.AddComponent<FacebookAccessor>();
	}

	void OnClick()
	{
		// "0": nobody is signed in, so nothing can be posted.
		if (facebook.myFacebookId.CompareTo("0") == 0) {
			Debug.Log("(SNFaceBook) not logged in");
			return;
		}
		message = getMessage();
		if (GameObject.Find("confirmationPanel") == null) {
			GameObject confirmation = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingConfirmation"));
			confirmation.name = "confirmationPanel";
			confirmation.transform.parent = transform.parent;
			confirmation.transform.localPosition = new Vector3(0, 10, -100);
			SNConfirmation script = confirmation.GetComponent<SNConfirmation>();
			script.message = message;
			script.OK_PRESS_EVENT += post;
		}
	}

	private void post()
	{
		facebook.postFeed(message);
		transform.parent.FindChild("buttonTwitter").GetComponent<SNTwitter>().rewardUser();
	}

	// The texts of SNTwitter without the hashtag.
	private string getMessage()
	{
		switch (type) {
		case SNManager.SN_WINNERS_CIRCLE:
			RaceWinnersCircleCommon wcScript = GameObject.Find("resultWinnersCircle").GetComponent<RaceWinnersCircleCommon>();
			return Localiz.str[213] + wcScript.snsHash["ownerName"] + Localiz.str[214] + wcScript.snsHash["horseName"] + Localiz.str[215] + wcScript.snsHash["raceName"] + Localiz.str[216];
		case SNManager.SN_NEW_BORN:
			LayerBorn script = GameObject.Find("layerBorn(Clone)").GetComponent<LayerBorn>();
			return Localiz.str[217] + script.ownerName + Localiz.str[218] + script.horseName + Localiz.str[219];
		}
		// SN_CAMPAIGN: "-1" is the code held until the server answers.
		return postMessage + (invitationCode != "-1" ? Localiz.str[220] + invitationCode : Localiz.str[221]);
	}
}
