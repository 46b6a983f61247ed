/*
 * Handles the Twitter button. A click opens the login dialog if needed, then builds a message for
 * the current type and shows a confirmation panel. On OK it posts the message plus the link and
 * asks the server for a posting reward. Start attaches SNManager to socialNetworkingUI, which
 * later writes the invitation code and post message back into this component. A successful login
 * continues into the composer flow, and a completed tweet sheet also requests the reward.
 */
using UnityEngine;

public class SNTwitter : MonoBehaviour {
	
	public int type = 0;
	public bool canUseTweetSheet = false;
	/// <summary>
	/// Lets only one reward request be in flight at a time; it is cleared when the server callback
	/// arrives.
	/// </summary>
	private bool isPosting = false;
	
	public string invitationCode = "-1";
	public string postMessage = string.Empty;
	
	private string message = string.Empty;
	private string image = string.Empty;
	private string link = "www.horse-game.example";
	
	void Start()
	{
		GameObject.Find("socialNetworkingUI").AddComponent<SNManager>();
		addEventListeners();
		Debug.Log("(SNTwitter) Attemping to initialize...");
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
	}
	
	/// <summary>
	/// Unsubscribes from the static TwitterManager events so they no longer reach this component
	/// after it is destroyed.
	/// </summary>
	void OnDestroy()
	{
		removeEventListeners();
	}
	
	void OnClick()
	{
		switch (type) {
		case SNManager.SN_WINNERS_CIRCLE:
			Debug.Log("TW SN_WINNERS_CIRCLE");	
			break;
		case SNManager.SN_NEW_BORN:
			Debug.Log("TW SN_NEW_BORN");	
			break;
		case SNManager.SN_CAMPAIGN:
			Debug.Log("TW SN_CAMPAIGN");	
			break;
		}
		
		if (TwitterAndroid.isLoggedIn()) {
			showTweetComposer();	
		} else {
			displayLogin();	
		}
	}
	
	private void displayLogin()
	{
		Debug.Log("(SNTwitter) show login dialog...");
		TwitterAndroid.showLoginDialog();
	}
	
	private void addEventListeners()
	{
	    TwitterManager.loginSucceededEvent += loginDidSucceedHandler;
	    TwitterManager.loginFailedEvent += loginDidFailHandler;
	    TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedHandler;
	}
	
	private void removeEventListeners()
	{
	    TwitterManager.loginSucceededEvent -= loginDidSucceedHandler;
	    TwitterManager.loginFailedEvent -= loginDidFailHandler;
	    TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedHandler;

	}
	
	private void showTweetComposer()
	{
		message = getMessage();
		
		Debug.Log("(SNTwitter) ADD CONFIRMATION");
		
		addConfirmation();
	}
	
	private void rewardUserForPosting()
	{
		rewardUser();
	}
	
	private void addConfirmation()
	{
		// Only one confirmation panel exists at a time, found by its name, so another click while
		// it is open does nothing.
		if (GameObject.Find("confirmationPanel") == null) {
			GameObject confirmation = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingConfirmation"));
			confirmation.name = "confirmationPanel";
			confirmation.transform.parent = gameObject.transform.parent;
			confirmation.transform.localScale = Vector3.one;
			confirmation.transform.localPosition = new Vector3(0, 10, -100);
			SNConfirmation script = confirmation.GetComponent<SNConfirmation>();
			// The panel shows the same text that confirmationOKHandler later posts.
			script.message = message + " " + link;
			script.OK_PRESS_EVENT += new SNConfirmation.EventHandler(confirmationOKHandler);
		}
	}
	
	private void confirmationOKHandler()
	{
		// Login is checked again when OK is pressed; if it fails, the login dialog opens and
		// nothing is posted or rewarded.
		if (!TwitterAndroid.isLoggedIn()) {
			Debug.Log("Not logged in");
			displayLogin();
		} else {
			Debug.Log("(SNTwitter) POST:" + message + " " + link);
			TwitterAndroid.postStatusUpdate(message + " " + link);
			// Only a post is rewarded, not the login dialog.
			rewardUser();	
		}
	}
	
	private string getMessage() 
	{
		string input = string.Empty;
		
		// Joins localized fragments around names read from the winners-circle or newborn layer
		// objects; an unknown type returns an empty string.
		switch (type) {
		case SNManager.SN_WINNERS_CIRCLE:
			Debug.Log("TW SN_WINNERS_CIRCLE");
			RaceWinnersCircleCommon wcScript = GameObject.Find("resultWinnersCircle").GetComponent<RaceWinnersCircleCommon>();
			input = Localiz.str[222] + wcScript.snsHash["ownerName"] + Localiz.str[223] + wcScript.snsHash["horseName"] + Localiz.str[224] + wcScript.snsHash["raceName"] + Localiz.str[225];
			break;
		case SNManager.SN_NEW_BORN:
			Debug.Log("TW SN_NEW_BORN");
			LayerBorn  script = GameObject.Find("layerBorn(Clone)").GetComponent<LayerBorn>();
			input = Localiz.str[226] + script.ownerName + Localiz.str[227] + script.horseName + Localiz.str[228];
			break;
		case SNManager.SN_CAMPAIGN:
			Debug.Log("TW SN_CAMPAIGN");
			// The invitation code is included only once SNManager has replaced the "-1" default.
			if (invitationCode != "-1") {
				input = postMessage + Localiz.str[229] + invitationCode;
			} else {
				input = postMessage + Localiz.str[230];
			}
			break;
		}
		return input;
	}
	
	public void rewardUser()
	{
		if (!isPosting) {
			isPosting = true;
			Debug.Log("(SNTwitter) Reward user for posting");
			HttpConnectionScriptSNS script = new HttpConnectionScriptSNS();
		
			script.initSendData();
			
			HttpConnection.CallBack callback = this.httpConnectionCallback;
				
			LayerConnection.ConnectionStart (script, callback);
		}
	}
	
	private void httpConnectionCallback(HttpConnectionScriptBase script)
	{
		Debug.Log("(SNTwitter) http connection callback fired");
		isPosting = false;
		HttpConnectionScriptSNS topScript = (HttpConnectionScriptSNS)script;
		// Only a reward value of "1" shows the after-post message panel under socialNetworkingUI.
		if (topScript.reward == "1") {
			GameObject confirmation = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingAfterPostMessage"));
			confirmation.transform.parent = GameObject.Find("socialNetworkingUI").transform;
			confirmation.transform.localScale = Vector3.one;
			confirmation.transform.localPosition = new Vector3(0, 10, -100);
			confirmation.AddComponent<SNConfirmation>();
		}
	}
	
	/// <summary>
	/// A successful login goes straight on to building the message and the confirmation panel.
	/// </summary>
	private void loginDidSucceedHandler(string username)
	{	
		Debug.Log("(SNTwitter) login success");
		showTweetComposer();
	}
	
	private void loginDidFailHandler(string e)
	{
		Debug.Log("(SNTwitter) login failed");	
	}
	
	private void twitterInitializedHandler()
	{
		Debug.Log("(SNTwitter) initialization success");	
	}
	
	private void loginSucceededHandler(string e)
	{
		showTweetComposer();
	}
	
	private void loginFailedHandler(string e)
	{
	
	}
	
	private void tweetSheetCompletedHandler(bool value)
	{
		// Only a true result requests the reward.
		if (value) {
			rewardUserForPosting();	
		}
	}
}
