/*
 * Runs the support screen: it shows the saved invite id, opens the inquiry page in the web view,
 * and can clear and re-download the asset cache. Work is split into state methods, and Update
 * calls whichever one SetStateFunction last stored. A cache repair runs from idle through several
 * states: a short wait while a blocking message shows, a CleanCache call retried until it
 * succeeds, a check that the cache is empty, and an optional re-download. It then returns to idle.
 */
using UnityEngine;

public class layerSupportWidget : LayerBase
{
	private delegate void StateFunction();
	
	enum WAIT_STEP
	{
		START, WAITING, END,
	}
	
	/// <summary>
	/// Current per-frame state. It stays null until Start stores StateIdle, so Update does nothing
	/// before then.
	/// </summary>
	private StateFunction stateFunction;
	private ComplateAssetBundleDownloader complateAssetBundleDownloader;

	private string			inviteId			= string.Empty;
	private GameObject		anchorUp			= null;
	private InfoWindow		informationWindow	= null;

	private WAIT_STEP		showDialogWaitStep	= WAIT_STEP.START;
	/// <summary>
	/// Frames spent in the WAITING step. It is reset to 0 each time a repair starts.
	/// </summary>
	private int				showDialogWaitCounter;
	
	private bool			isAttachedToAteaId	= false;
	
	private void Start()
	{  
		this.complateAssetBundleDownloader = this.gameObject.GetComponent<ComplateAssetBundleDownloader>();
		if ( null == complateAssetBundleDownloader )
		{
			Debug.Log( "ComplateAssetBundleDownloader is not found." );
		}
		
    	// When the invite id is empty, the check button below is disabled and an unavailable
    	// message is shown instead.
    	this.inviteId	 = PreviewLabs.PlayerPrefs.GetString( "INVITE_ID", string.Empty );
	
		// Get Anchor components.
		
		this.anchorUp = this.transform.FindChild("Anchor(Up)").gameObject;
		if( null != this.anchorUp	) 
		{
			ResolutionSupport.entryAnchorUp(  this.anchorUp );
	    }

		GameObject obj = Instantiate( Resources.Load( "prefabs/Common/CommonInfoWindow" ) ) as GameObject;
		obj.transform.parent = this.anchorUp.transform;
		obj.transform.localPosition	   = new Vector3( 0.0f, 380.0f, -1.0f );
		obj.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
		obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		this.informationWindow = obj.GetComponent< InfoWindow >();
	    this.informationWindow.setText( Localiz.str[ 790 ] ); // サポート

		string strInformation = string.Empty;
		if ( inviteId != string.Empty)
		{
			// The invite id is placed between two localized pieces of text.
			strInformation = Localiz.str[791] + this.inviteId + Localiz.str[792];
		}
		else
		{
			strInformation = Localiz.str[793]; // 現在利用出来ません。
			GameObject.Find ("ZaltevikID/Button(Check)").GetComponent<UIButton>().isEnabled = false;
			GameObject.Find ("ZaltevikID/Button(Check)/Label").GetComponent< UILabel >().color = Color.gray;
		}
		
		GameObject.Find ("ZaltevikID/Label(Description)").GetComponent< UILabel >().text = strInformation;

		// Starting in idle means only the Android back key is watched until a repair begins.
		this.SetStateFunction( this.StateIdle );
	}

	private void Update()
	{
		if ( null != stateFunction )
		{
			stateFunction();
		}
	}

    private void OnDestroy()
    {
    	if ( null != this.anchorUp	) 
		{
			ResolutionSupport.clearAnchorUp( this.anchorUp );
	    }
    }
    
    private void OnPushButtonClose()
    {
		SoundManager.playSe( SoundManager.SE.CLOSE );
		
		// この後、１つ前の画面に戻る
		SceneManager.Instance.changeScenePopWithEnable( true, true );
    }
    
    private void OnPushButtonCacheRepair()
    {
    	SoundManager.playSe( SoundManager.SE.OK );
    	
    	// Asks for confirmation first. OnCallbackDialogCacheRepairConfirmPrev receives the pressed
    	// button.
    	Dialog.start( this.gameObject, -30.0f, Dialog.STYLE.OK_NG, Localiz.str[ 794 ], "OnCallbackDialogCacheRepairConfirmPrev", null );
    }

    private void OnPushButtonInquiryPageOpen()
    {
		SoundManager.playSe( SoundManager.SE.OK );
	
		string aPlayerName = PreviewLabs.PlayerPrefs.GetString( "NAME", string.Empty );
		DataManager.Instance.webView.titlName = Localiz.str[795];
		DataManager.Instance.webView.apps	  = "web";
		// The invite id and platform id travel in the page's query string, and cookies are turned
		// off for this page.
		DataManager.Instance.webView.page     = "help_title/contact?id=48&inviteid="+this.inviteId+"&platformid=" + UtilityProject.getPlatformId() + "&ver=1.0.2";
		DataManager.Instance.webView.buttonClose = true;
		DataManager.Instance.webView.buttonBack  = true;
		DataManager.Instance.webView.cookie	     = false;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
    }

    // Dialog callback
    
    private void OnCallbackDialogCacheRepairConfirmPrev( Dialog.BUTTON i_result )
    {
    	// Any answer except YES leaves the screen in idle.
    	if ( i_result != Dialog.BUTTON.YES )
    	{
    		return;
    	}
    	
    	// The step and the counter are reset so that a later repair runs the full wait again.
    	this.showDialogWaitStep		= WAIT_STEP.START;
		this.showDialogWaitCounter	= 0;
		
		this.SetStateFunction( this.StateShowDialogCacheClearing );
    }

    // Inner functions

	private void SetStateFunction( StateFunction i_stateFunction )
	{
		this.stateFunction = i_stateFunction;
	}

	private void StateIdle()
	{
    	// Only this state handles the back key, so the key is ignored while a repair is running.
    	if ( Application.platform == RuntimePlatform.Android
		&&   Input.GetKeyUp( KeyCode.Escape )
		)
		{
			this.OnPushButtonClose();
		}
	}
	
	private void StateShowDialogCacheClearing()
	{
		switch ( this.showDialogWaitStep )
		{
		case WAIT_STEP.START:
			{
				SceneManager.Instance.nowLoadingStart();
				// Style NONE shows the message with no buttons. The dialog stays open until
				// StateCacheClear ends it.
				Dialog.start( this.gameObject, -900.0f, Dialog.STYLE.NONE, Localiz.str[ 796 ], string.Empty, null );
		
				this.showDialogWaitStep = WAIT_STEP.WAITING;
			}
			break;
		// The counter rises from 0 to 60 over 60 frames, and one more frame switches to END.
		// CleanCache therefore first runs 62 frames after the START frame.
		case WAIT_STEP.WAITING:
			// 1000ms以上待つ
			if ( this.showDialogWaitCounter < 60 )
			{
				this.showDialogWaitCounter ++;
			}
			else
			{
				this.showDialogWaitStep = WAIT_STEP.END;
			}	
			break;
		case WAIT_STEP.END:
			// The cleaning dialog is shown one or more frames before this blocking call, so the
			// player sees it before the game pauses. The clean fails while cached bundles are in
			// use, so it is tried again each frame until it succeeds.
			if ( Caching.CleanCache() )
			{
		    	this.SetStateFunction( this.StateCacheClear );
			}
			break;
		}
	}

	private void StateCacheClear()
	{
		// Waits frame by frame until free cache space equals the whole available space, that is,
		// until the cache is empty.
		if ( Caching.spaceFree == Caching.maximumAvailableDiskSpace )
		{
			Dialog.end( this.gameObject );

			// Without a downloader, the loading indicator is closed and a message is shown. With
			// one, the re-download starts and StateCacheDownload decides when loading ends.
			if ( this.complateAssetBundleDownloader != null )
			{
				this.complateAssetBundleDownloader.launchDownloader( this.gameObject );
				this.complateAssetBundleDownloader.SetCompletedMessage( Localiz.str[ 797 ] );
				this.complateAssetBundleDownloader.SetCanceledMessage ( Localiz.str[ 798 ] );			
    			this.SetStateFunction( this.StateCacheDownload );
			}
			else
			{
				SceneManager.Instance.nowLoadingEnd();
				Dialog.start( this.gameObject, -30.0f, Dialog.STYLE.OK, Localiz.str[ 799 ], string.Empty, null );
		 		this.SetStateFunction( this.StateIdle );
			}
	    }
	}

	private void StateCacheDownload()
	{
		// Returns to idle when a newer app version is reported or no download is running.
		if ( this.complateAssetBundleDownloader.HasNewAppVersion() || this.complateAssetBundleDownloader.IsDownloadProcess() == false )
		{
			SceneManager.Instance.nowLoadingEnd();
			// ダウンロード処理が終わった時 もしくは まだ情報が届いていない時
			this.SetStateFunction( this.StateIdle );
		}
	}
}
