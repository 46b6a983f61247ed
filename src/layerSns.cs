/*
 * Drives the Facebook link screen, where the player sends invites or messages to friends through a
 * child FacebookAccessor. Update polls the accessor every frame. Once the accessor's Facebook id
 * is no longer "0", a single request fetches counts, hide flags, limits and a delete list.
 * recievedInviteNum copies those into the accessor, redraws the buttons and then asks the accessor
 * for the friend list. Whenever the accessor's counts differ from the copies kept here,
 * updateButtonState redraws the button labels, colours and handlers. Closing returns to the
 * previous scene.
 */
using UnityEngine;
using System;

public class layerSns : LayerBase
{
	/// <summary>
	/// Taken from the children in Awake, before Start and Update use it. Update reads it every
	/// frame, so the screen needs a FacebookAccessor among its children.
	/// </summary>
	private FacebookAccessor facebookAccessor;
	private GameObject panelAnchorBottom;
	private GameObject panelAnchorUp;
	private InfoWindow infoWindow;
	/// <summary>
	/// Last counts drawn on the buttons. Update compares them with the accessor's counts to decide
	/// when to redraw.
	/// </summary>
	private int facebookInviteNum = 0;
	private int facebookMessageNum = 0;
	/// <summary>
	/// Set when the count request is sent, so the request goes out only once for the life of this
	/// screen.
	/// </summary>
	private bool firstCheckDataFlag = false;
	
	//---------------------------------------------------------------------------------------
	// Awake
	//---------------------------------------------------------------------------------------
	private void Awake( )
	{
		// Accessorの取得
		this.facebookAccessor = this.GetComponentInChildren< FacebookAccessor >( );
	}
	
	//---------------------------------------------------------------------------------------
	// Use this for initialization
	//---------------------------------------------------------------------------------------
	private void Start( )
	{
		// Get the Anchor
		this.panelAnchorBottom = this.transform.FindChild( "Anchor(Bottom)" ).gameObject;
		this.panelAnchorUp     = this.transform.FindChild( "Anchor(Up)" ).gameObject;

		ResolutionSupport.entryAnchorBottom( this.panelAnchorBottom );
		ResolutionSupport.entryAnchorUp ( this.panelAnchorUp );
		
		// InformationWindow
		GameObject obj = Instantiate( Resources.Load( "prefabs/Common/CommonInfoWindow" ) ) as GameObject;
		obj.transform.parent = this.panelAnchorUp.transform;
		obj.transform.localPosition = new Vector3( 0.0f, 379.0f, -1.0f );
		obj.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
		obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		this.infoWindow = obj.GetComponent< InfoWindow >();
	    this.infoWindow.setText( Localiz.str[ 834 ] ); // Facebook連携
	}

	//---------------------------------------------------------------------------------------
	// recievedInviteNum
	//---------------------------------------------------------------------------------------
	private void recievedInviteNum( HttpConnectionScriptBase script )
	{
		// Reply to the request sent from Update. The steps run in order: values go to the
		// accessor, listed invites are deleted, buttons are redrawn from the new values, and only
		// then is the friend list requested.
		HttpConnectionScriptGetFacebookInviteNum connectScript = ( HttpConnectionScriptGetFacebookInviteNum )script;

		//--------------------------------------------
		// 値をセットする
		//--------------------------------------------
		this.facebookAccessor.facebookInviteNum	    = connectScript.inviteNum;
		// Hide flags and limits are stored only on the accessor. The buttons read the hide flags
		// from it in updateButtonState.
		this.facebookAccessor.facebookMessageNum    = connectScript.messageNum;
		this.facebookAccessor.facebookInviteHide    = connectScript.inviteHide;
		this.facebookAccessor.facebookMessageHide   = connectScript.messageHide;
		this.facebookAccessor.facebookSearchLimit	= connectScript.searchLimit;
		this.facebookAccessor.facebookSendLimit	    = connectScript.sendLimit;
		this.facebookAccessor.facebookExcludeLimit  = connectScript.excludeLimit;
		
		// Local copies are synced as well, so the next Update sees no change and does not redraw
		// again.
		this.facebookInviteNum	                    = connectScript.inviteNum;
		this.facebookMessageNum                     = connectScript.messageNum;
		
		// 届いている、削除リストのデータを削除する
		this.facebookAccessor.deleteInviteList( connectScript.deleteList );


		//--------------------------------------------
		// 値を画面に設定する
		//--------------------------------------------
		this.updateButtonState( );


		//--------------------------------------------
		// Facebookフレンド情報を取得する
		//--------------------------------------------
		this.facebookAccessor.getFacebookFriendList( );
	}

	//---------------------------------------------------------------------------------------
	// 終了処理
	//---------------------------------------------------------------------------------------
	private void OnDestroy( )
	{
		ResolutionSupport.clearAnchorBottom( this.panelAnchorBottom );
		ResolutionSupport.clearAnchorUp( this.panelAnchorUp );

		// Hands screen sleep back to the device's own setting when this screen is destroyed.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	//---------------------------------------------------------------------------------------
	// Update is called once per frame
	//---------------------------------------------------------------------------------------
	private void Update( )
	{
    	if ( Application.platform == RuntimePlatform.Android
		&&   Input.GetKeyUp( KeyCode.Escape )
		) 
		{
			// Returnボタンを押された時は閉じる画面に戻る
			this.pushButtonClose( );
		}
		
		// Each count is checked on its own. If both change in the same frame, the buttons are
		// simply redrawn twice with the same result.
		if ( this.facebookInviteNum != this.facebookAccessor.facebookInviteNum )
		{
			this.updateButtonState();
			this.facebookInviteNum = this.facebookAccessor.facebookInviteNum;
		}
		
		if ( this.facebookMessageNum != this.facebookAccessor.facebookMessageNum )
		{
			this.updateButtonState();
			this.facebookMessageNum = this.facebookAccessor.facebookMessageNum;
		}

		// While the id is "0" nothing is requested. The flag is set before sending, so a reply
		// that takes several frames does not cause a second request.
		if ( this.facebookAccessor.myFacebookId.CompareTo("0") != 0
		&&   this.firstCheckDataFlag == false
		)
		{
			this.firstCheckDataFlag = true;
			HttpConnectionScriptGetFacebookInviteNum connectScript   = new HttpConnectionScriptGetFacebookInviteNum();
			// Both the Facebook id and the scoped id are sent with the count request.
			connectScript.initSendData( this.facebookAccessor.myFacebookId, this.facebookAccessor.myScopedId );
			
			HttpConnection.CallBack callBack	 = this.recievedInviteNum;		
			LayerConnection.ConnectionStart( connectScript, callBack );	
		}
	}

	//---------------------------------------------------------------------------------------
	// ボタンの状態を更新する
	//---------------------------------------------------------------------------------------
	private void updateButtonState( )
	{
		// These labels are looked up by scene path on every call, so objects with these exact
		// names must exist under Facebook.
		UILabel LabelButtonInvite         = GameObject.Find("Facebook/Button(FacebookInvite)/Label"           ).gameObject.GetComponent<UILabel>();
		UILabel LabelButtonMessage        = GameObject.Find("Facebook/Button(FacebookMessage)/Label"          ).gameObject.GetComponent<UILabel>();
		UILabel LabelTextInviteNum        = GameObject.Find("Facebook/Label(InviteNum)"                       ).gameObject.GetComponent<UILabel>();
		UILabel LabelTextMessageNum        = GameObject.Find("Facebook/Label(MessageNum)"                      ).gameObject.GetComponent<UILabel>();

		// Each count line is a prefix, the count, then a suffix. For example, an invite count of 3
		// gives string 827, then " 3 ", then string 820.
		LabelTextInviteNum.text = Localiz.str[827] + " " + this.facebookAccessor.facebookInviteNum.ToString( ) + " " + Localiz.str[820];
		LabelTextMessageNum.text = Localiz.str[827] + " " + this.facebookAccessor.facebookMessageNum.ToString( ) + " " + Localiz.str[820];

		GameObject buttonInvite	 	 = this.panelAnchorUp.transform.FindChild("Facebook/Button(FacebookInvite)"    ).gameObject;
		GameObject bgButtonInvite 	 = this.panelAnchorUp.transform.FindChild("Facebook/Button(FacebookInvite)/Background"   ).gameObject;

		GameObject buttonMessage	 = this.panelAnchorUp.transform.FindChild("Facebook/Button(FacebookMessage)"    ).gameObject;
		GameObject bgButtonMessage	 = this.panelAnchorUp.transform.FindChild("Facebook/Button(FacebookMessage)/Background"   ).gameObject;

		// A button is live only when its hide flag is 0 and the Facebook id is not "0". Otherwise
		// it turns gray and shows the limit label.
		if ( this.facebookAccessor.facebookInviteHide == 0
		&&   this.facebookAccessor.myFacebookId.CompareTo("0") != 0
		)
		{
			LabelButtonInvite.text = Localiz.str[821]; // 招待を送る
			NGUISupport.changeSpriteImage( bgButtonInvite, "CommonButtonBlue" );
			// UIButtonMessage sends this method name on click, so setting it connects the button
			// to pushButtonInvite.
			buttonInvite.GetComponent<UIButtonMessage>().functionName = "pushButtonInvite";
		}
		else
		{
			LabelButtonInvite.text = Localiz.str[822]; // 回数オーバーしました
			NGUISupport.changeSpriteImage( bgButtonInvite, "CommonButtonGray" );		
			// An empty function name leaves the gray button with no method name to send.
			buttonInvite.GetComponent<UIButtonMessage>().functionName = string.Empty;        
		}

		if ( this.facebookAccessor.facebookMessageHide == 0
		&&   this.facebookAccessor.myFacebookId.CompareTo("0") != 0
		)
		{
			LabelButtonMessage.text = Localiz.str[828];
			NGUISupport.changeSpriteImage( bgButtonMessage, "CommonButtonBlue" );
			buttonMessage.GetComponent<UIButtonMessage>().functionName = "pushButtonMessage";  
		}
		else
		{
			LabelButtonMessage.text = Localiz.str[822];	// 回数オーバーしました

			NGUISupport.changeSpriteImage( bgButtonMessage, "CommonButtonGray" );		
			buttonMessage.GetComponent<UIButtonMessage>().functionName = string.Empty;
		}
	}

	//---------------------------------------------------------------------------------------
	// 招待ボタンが押された
	//---------------------------------------------------------------------------------------
	private void pushButtonInvite( GameObject btnObj )
	{
		SoundManager.playSe( SoundManager.SE.OK );

		// Reacts only when the sender is the invite button itself.
		if ( btnObj.name.CompareTo("Button(FacebookInvite)") == 0 )
		{
			this.facebookAccessor.pushButtonNum = this.facebookAccessor.BUTTON_TYPE_INVITE;
			// Records the invite button type in the accessor, then lists friends in the
			// app_non_users group.
			this.facebookAccessor.showFriendList("app_non_users"); // InviteはInvitableがOnのフレンドを表示する
		}
	}

	//---------------------------------------------------------------------------------------
	// メッセージボタンが押された
	//---------------------------------------------------------------------------------------
	private void pushButtonMessage( GameObject btnObj )
	{
		SoundManager.playSe( SoundManager.SE.OK );

		if ( btnObj.name.CompareTo("Button(FacebookMessage)") == 0 )
		{
			this.facebookAccessor.pushButtonNum = this.facebookAccessor.BUTTON_TYPE_MESSAGE;
			// Records the message button type in the accessor, then lists friends in the app_users
			// group.
			this.facebookAccessor.showFriendList("app_users"); // MessageはInvitableがOffのフレンドを表示する
		}
	}

	//---------------------------------------------------------------------------------------
	// 閉じるボタンが押された
	//---------------------------------------------------------------------------------------
	private void pushButtonClose( )
	{
		// Plays the close sound, then leaves through SceneManager's pop to the previous scene.
		SoundManager.playSe( SoundManager.SE.CLOSE );
		
		// この後、１つ前の画面に戻る
		SceneManager.Instance.changeScenePopWithEnable( true, true );
	}
}
