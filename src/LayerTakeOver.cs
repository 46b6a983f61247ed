/*
 * Runs the account take-over screen, where the player can go back to the title, start new data, or
 * carry over existing data. There are two routes. In the first, a restore page opens in the web
 * view scene and its JSON reply comes back through sessionConnectionStart. In the second, a
 * device-token check replies to recvDeviceToken, which asks for confirmation before
 * callBackDeviceToken sends the take-over request. The invite id found by the check is kept in a
 * field between those two steps, and successful outcomes name callBackTackOver as the dialog's
 * follow-up, which moves to the farm scene.
 */
using UnityEngine;

public class LayerTakeOver : LayerBase
{
	private GameObject panelAnchorBottom;
	private GameObject panelAnchorUp;

    /// <summary>
    /// Invite id from the last successful device-token check. callBackDeviceToken sends it, so it
    /// stays empty unless recvDeviceToken has first seen success code 1.
    /// </summary>
    private string takeOverDeviceTokenInviteId = string.Empty;
	//---------------------------------------------------------------------------------------
	// Use this for initialization
	//---------------------------------------------------------------------------------------
	private void Start( )
	{
		// Get the Anchor
		this.panelAnchorBottom = this.transform.FindChild( "Anchor(Bottom)" ).gameObject;

		// Both anchors are registered with ResolutionSupport here and cleared again in OnDestroy,
		// so each registration has a matching release.
		this.panelAnchorUp = this.transform.FindChild( "Anchor(Up)" ).gameObject;

		ResolutionSupport.entryAnchorBottom( this.panelAnchorBottom );
		ResolutionSupport.entryAnchorUp(	 this.panelAnchorUp );

	}
		
	//---------------------------------------------------------------------------------------
	// Destroy
	//---------------------------------------------------------------------------------------
	private void OnDestroy( )
	{
		ResolutionSupport.clearAnchorBottom( this.panelAnchorBottom );
		ResolutionSupport.clearAnchorUp( this.panelAnchorUp );
	}
		
	//---------------------------------------------------------------------------------------
	// Update is called once per frame
	//---------------------------------------------------------------------------------------
	private void Update( )
	{
    	// On Android the back key acts like the on-screen back button and returns to the title
    	// scene.
    	if ( Application.platform == RuntimePlatform.Android
		&&   Input.GetKeyUp( KeyCode.Escape ) 
		)
		{
			this.pushButtonBack( );
		}
	}

	//---------------------------------------------------------------------------------------
	// pushButtonBack
	//---------------------------------------------------------------------------------------
	private void pushButtonBack( )
	{
		SceneManager.Instance.changeScenePopWithPush( "SceneTitle", true, true );
	}
	
	//---------------------------------------------------------------------------------------
	// pushButtonNew
	//---------------------------------------------------------------------------------------
	private void pushButtonNew( )
	{
		// Starting new data goes to the settings scene, and nothing is restored.
		SceneManager.Instance.changeScenePopWithPush( "SceneSetting", true, true );
	}

	//---------------------------------------------------------------------------------------
	// pushButtonContinue
	//---------------------------------------------------------------------------------------
	private void pushButtonContinue( )
	{
		// 引継ぎのため、DeviceTokenで検索した結果に遷移する
		
		string uiid			= PluginManager.Instance.getUIID();
		// Concatenating with an empty string turns the platform id into text for the form body.
		string platformId	= "" + UtilityProject.getPlatformId();
		// Form-encoded body. For example, uiid abc and platform 1 give uiid=abc&platform_id=1.
		string post			= string.Format("uiid={0}&platform_id={1}" , uiid, platformId );
	    
		DataManager.Instance.webView.titlName 	= LocalizEn.str[ 28 ];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page       = "jmb/restore";
		// The restore page's reply string is handed to sessionConnectionStart.
		DataManager.Instance.webView.callBack	= this.sessionConnectionStart;
		DataManager.Instance.webView.postData	= post;
		DataManager.Instance.webView.buttonClose= true;
		DataManager.Instance.webView.buttonBack = true;
		// The web view settings are filled in first; then this scene is disabled and the web view
		// scene is pushed on top.
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");

	}

	private void pushButtonDeviceToken( )
	{
		string platformId 	= "" + UtilityProject.getPlatformId();
		string deviceToken 	= DataManager.Instance.appInfo.deviceToken;
		
        // Asks the server whether an account is tied to this device token. The reply goes to
        // recvDeviceToken.
        HttpConnectionScriptCheckDeviceToken connectScript	 = new HttpConnectionScriptCheckDeviceToken();
		
		connectScript.initSendData( deviceToken, platformId );
		
		HttpConnection.CallBack callBack	 = this.recvDeviceToken;		
		LayerConnection.ConnectionStart( connectScript, callBack );	
	}

	
	// 引継ぎページからのレスポンスを受け取る
	private void sessionConnectionStart( string receiveString )
	{ 
		// debug message
		Debug.Log( "sessionConnectionStart with returned receiveString: " + receiveString);

		// The reply must be JSON with a data object holding connection_result, for example
		// {"data":{"connection_result":"1"}}.
		JSONObject json = new JSONObject( receiveString );
		
		System.Collections.Hashtable result_hash = new System.Collections.Hashtable();
		for (int i = 0;i<json.list.Count;i++){
			result_hash.Add(json.keys[i], (JSONObject)json.list[i]);
		}
		
		Debug.Log("connection_result: " + json["data"]["connection_result"].ToString());
				
		// The value may arrive quoted, so quotes are removed and whitespace is trimmed. For
		// example, "1" becomes 1.
		string str_connection_result = json["data"]["connection_result"].ToString().Replace("\"", string.Empty).Trim();
		Debug.Log("string value connection_result: "+ str_connection_result);
		
		// Text that is not a whole number makes Convert.ToInt32 throw a FormatException, and then
		// no dialog is shown.
		int int_connection_result = System.Convert.ToInt32(str_connection_result);
		Debug.Log("int value connection_result: "+ int_connection_result);
		
	 	bool err_flag = false;
		
		string msg = "";
		string selectorName = null;
		
		// Codes 0 and 2 and any unknown code only show a message. Code 1 alone sets
		// callBackTackOver as the follow-up.
		switch (int_connection_result) {
			default:
				Debug.Log("case default");
				msg = Localiz.str[ 453 ];
				err_flag = true;
				break;
				
			case 0:
				//urlとuiidが無効のとき
				Debug.Log("case 0");
				msg = Localiz.str[ 454 ];
				err_flag = true;
				break;
			
			case 1:
				//引継ぎ申請に成功した場合
				Debug.Log("case 1");
				msg = Localiz.str[ 455 ];
				selectorName = "callBackTackOver";								
				break;
				
			case 2:
				//引継ぎに失敗した場合
				Debug.Log("case 2");
				msg = Localiz.str[ 456 ];
				err_flag = true;
				break;
		}

		if (err_flag == true) {
			Debug.Log("string value errorFlag: "+ err_flag);
		}
		// selectorName is still null for every case except code 1, so only the success dialog
		// carries a follow-up method name.
		Dialog.start( this.gameObject, -50.0f, Dialog.STYLE.OK, msg, selectorName, null );
	}
	
	//---------------------------------------------------------------------------------------
	// recvTakeOver
	//---------------------------------------------------------------------------------------
	private void recvTakeOver( HttpConnectionScriptBase script )
	{
		// The cast assumes the connection layer hands back the same script type that was sent; any
		// other type throws InvalidCastException.
		HttpConnectionScriptTakeOver connectScript = (HttpConnectionScriptTakeOver)script;
		
		string msg = "";
		string selectorName = null;
		
		bool err_flag = false;
		
		// Uses the same mapping of codes to messages and follow-up as sessionConnectionStart, but
		// reads the code from the script's successCode instead of parsed JSON.
		switch( connectScript.successCode )
		{
		
		//引継ぎに失敗した場合
		default:
			msg = Localiz.str[ 453 ];
			err_flag = true;
			break;
			
		case 0:
			//urlとuiidが無効のとき
			msg = Localiz.str[ 454 ];
			err_flag = true;
			break;
		
		case 1:
			//引継ぎ申請に成功した場合
			msg = Localiz.str[ 455 ];
			selectorName = "callBackTackOver";								
			break;
			
		case 2:
			//引継ぎに失敗した場合
			msg = Localiz.str[ 456 ];
			err_flag = true;
			break;
		}
		Dialog.start( this.gameObject, -50.0f, Dialog.STYLE.OK, msg, selectorName, null );



	}
	
	//コールバック
	//---------------------------------------------------------------------------------------
	// this.callBackTackOver
	//---------------------------------------------------------------------------------------
	private void callBackTackOver( )
	{
		// Reached only as the follow-up of success dialogs; it leaves the take-over screen for the
		// farm scene.
		SceneManager.Instance.changeScenePopWithPush( "SceneFarm", true, true );
	}

	//////// Device Token Check
	//---------------------------------------------------------------------------------------
	// recvDeviceToken
	//---------------------------------------------------------------------------------------
	private void recvDeviceToken( HttpConnectionScriptBase script )
	{
		HttpConnectionScriptCheckDeviceToken connectScript = (HttpConnectionScriptCheckDeviceToken)script;
		
		string msg = "";
		
		// Only code 1 means an account was found. Any other code shows a single OK message with no
		// follow-up.
		if ( connectScript.successCode == 1 )
		{
			// Stored now because the confirm dialog's callback receives only the pressed button.
			this.takeOverDeviceTokenInviteId = connectScript.inviteId;
			
			msg = Localiz.str[ 800 ]; 	// 本当に引き継ぎますか？
			// Each detail line ends with a newline, so the dialog lists id, name, registration
			// date and last play date one per line after the question.
			msg += Localiz.str[ 801 ] + " " + connectScript.inviteId + "\n";  // ユーザーＩＤ
			msg += Localiz.str[ 802 ] + " " + connectScript.name + "\n";	  // ユーザー名
			msg += Localiz.str[ 804 ] + " " + connectScript.date + "\n";	  // ユーザー登録日
			msg += Localiz.str[ 805 ] + " " + connectScript.lastPlayDate + "\n";   // 最終プレイ日
			
			// OK_NG offers a yes/no choice, and callBackDeviceToken acts only on YES.
			Dialog.start( this.gameObject, -60.0f, Dialog.STYLE.OK_NG, msg, "callBackDeviceToken", null );						
		}
		else
		{
			Dialog.start( this.gameObject, -60.0f, Dialog.STYLE.OK, Localiz.str[ 806 ], null, null );			// 誰も引き継ぎしていない
		}
		
	}

	private void callBackDeviceToken( Dialog.BUTTON type )
	{
		// Any answer other than YES closes the dialog without contacting the server.
		if ( type == Dialog.BUTTON.YES )
		{
			// 引き継ぎを行う 
			string inviteId		= this.takeOverDeviceTokenInviteId;
			string deviceToken 	= DataManager.Instance.appInfo.deviceToken;
			string platformId 	= "" + UtilityProject.getPlatformId();
			string uiid			= PluginManager.Instance.getUIID();

	        HttpConnectionScriptTakeOverDeviceToken connectScript	 = new HttpConnectionScriptTakeOverDeviceToken();
			// Sends the saved invite id together with this device's token, platform id and uiid in
			// one request.
			connectScript.initSendData( inviteId, deviceToken, platformId, uiid );
			
			HttpConnection.CallBack callBack	 = this.recvDeviceTokenTakeOver;		
			LayerConnection.ConnectionStart( connectScript, callBack );	
			
		}
	}

	//---------------------------------------------------------------------------------------
	// recvDeviceTokenTakeOver = 引き継ぎデバイストークン
	//---------------------------------------------------------------------------------------
	private void recvDeviceTokenTakeOver( HttpConnectionScriptBase script )
	{
		HttpConnectionScriptTakeOverDeviceToken connectScript = (HttpConnectionScriptTakeOverDeviceToken)script;

		string msg = "";
		string selectorName = null;
		// Code 1 alone continues to the farm. Code 2 and any other code only report, using fixed
		// English text instead of Localiz strings.
		switch( connectScript.successCode )
		{
		case 1:// success
			msg = "Loading Success。";
			selectorName = "callBackTackOver";
			break;
		case 2:// Unable to load
			msg = "Unable to load";
			break;
		default:// fail
			msg = "Loading Fail。";
			break;
		}		

		Dialog.start( this.gameObject, -50.0f, Dialog.STYLE.OK, msg, selectorName, null );
	}
}
