/*
 * Runs a resource download as a chain of callbacks. launchDownloader sends an app-version check; a
 * result of 1 stores the domains and requests the asset bundle list, and that list fills
 * AssetBundleManager's table and starts its preload. A state delegate called each Update then
 * shows progress, waits for resident resources, and finishes by closing the window and showing a
 * completion or cancel dialog. isDownloadingProcess tells callers whether the chain is still
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class ComplateAssetBundleDownloader : MonoBehaviour {

	/// <summary>
	/// Each state receives the callback stored with it by SetStateFunction; only StateFinished
	/// calls it.
	/// </summary>
	private delegate void StateFunction( CallbackFinishedStateFunction i_callback );
	private delegate void CallbackFinishedStateFunction();

	private GameObject parentObject;
	private Transform preLoadWindow;
	private UISlider preLoadSlider;
	private UILabel preLoadLabelPercentage;
	private UILabel preLoadLabel;
	/// <summary>
	/// Bundle names to preload, in list order; its count is the total the progress display measures
	/// against.
	/// </summary>
	private System.Collections.ArrayList preLoadList = new System.Collections.ArrayList();
	private bool isDownloadingProcess;
	private StateFunction stateFunction;
	private CallbackFinishedStateFunction callbackFinishedStateFunction;

	/// <summary>
	/// Empty means no update is pending; only version-check result 2 fills it.
	/// </summary>
	private string appVersionUpdateUrl = string.Empty;

	/// <summary>
	/// Default dialog texts, which SetCompletedMessage and SetCanceledMessage can replace before
	/// the download ends.
	/// </summary>
	private string messageCompleted = Localiz.str[778];

	private string messageCanceled = Localiz.str[779];

	public void launchDownloader( GameObject i_parent )
	{
		// A null parent starts nothing and leaves isDownloadingProcess unchanged.
		if ( i_parent == null )
		{
			return;
		}
		
		parentObject = i_parent;
		
		// Cleared in StateFinished, or as soon as the version check or the list yields nothing to
		// load.
		isDownloadingProcess = true;
		
		HttpConnectionScriptAppVersionCheck script = new HttpConnectionScriptAppVersionCheck();
		script.initSendData( ConnectionData.getInstance().getPlatformId(), "1.0.2" );
		HttpConnection.CallBack callback = new HttpConnection.CallBack( OnReceiveAppVersionCheck );
		
		// The reply arrives in OnReceiveAppVersionCheck.
		LayerConnection.ConnectionStart( script, callback );
	}

	private void OnReceiveAppVersionCheck( HttpConnectionScriptBase i_script )
	{
		HttpConnectionScriptAppVersionCheck script  = (HttpConnectionScriptAppVersionCheck)i_script;
		int resultType = script.result_type;
		string appVersionUpdateBaseDomain = script.url;
		string resourceBaseDomain = script.resourceUrl;

		switch ( resultType )
		{
		// Both domains are stored in ConnectionData before the list request is sent.
		case 1:
		{
			ConnectionData.getInstance().setBaseDomain( appVersionUpdateBaseDomain );
			ConnectionData.getInstance().setResourceBaseDomein( resourceBaseDomain );
			
			HttpConnectAssetBundleList script2 = new HttpConnectAssetBundleList();
			script2.initSendData( "0" );
			HttpConnection.CallBack callback2 = new HttpConnection.CallBack( OnReceiveAssetBundleList );
			LayerConnection.ConnectionStart( script2, callback2 );
		}
			break;

		// Result 2 keeps the URL, which makes HasNewAppVersion true; the dialog's OK then opens
		// it. Any other result ends the download with nothing loaded.
		case 2:
			appVersionUpdateUrl = appVersionUpdateBaseDomain;

			// Dialog.start gets no explicit target, so the OK goes to this object and reaches
			// OnCallbackDialogAppVersionCheckError; isDownloadingProcess stays true on this path.
			Dialog.start( gameObject, -30f, Dialog.STYLE.OK, Localiz.str[780], "OnCallbackDialogAppVersionCheckError" );
			break;

		default:
			isDownloadingProcess = false;
			break;
		}
	}

	private void OnCallbackDialogAppVersionCheckError()
	{
		Application.OpenURL( appVersionUpdateUrl );
	}

	private void OnReceiveAssetBundleList( HttpConnectionScriptBase script )
	{
		HttpConnectAssetBundleList script2 = (HttpConnectAssetBundleList)script;
		
		// The list text holds a backslash followed by n where lines break; these are turned into
		// real newlines before splitting, so x,a,b then backslash-n then y,c,d gives two lines.
		string listDecodeString = Regex.Replace( script2.listString, @"\\n", "\n" );
		string[] listStringAry = listDecodeString.Split( '\n' );

		// Clearing first means a repeated list replaces the old entries instead of adding to them.
		AssetBundleManager.Instance.clearTable();
		preLoadList.Clear();
		foreach ( string line in listStringAry )
		{
			string[] elementAry = line.Split( ',' );
			// Lines with fewer than three comma fields, such as an empty trailing line, are
			// skipped; field 1 is the bundle name, field 2 is stored with it, and field 0 is not
			// read.
			if ( 3 <= elementAry.Length )
			{
				AssetBundleManager.Instance.setTable( elementAry[1], elementAry[2] );
				preLoadList.Add( elementAry[1] );
			}
		}
		
		// With an empty list, no window is opened, the state stays idle and the download ends.
		isDownloadingProcess = ( 0 < preLoadList.Count );
		if ( 0 < preLoadList.Count )
		{
			// StatePreLoading treats preLoadCount as the number of bundles still to load.
			AssetBundleManager.Instance.preLoad( preLoadList );
			
			SceneManager.Instance.nowLoadingStart();
			
			GameObject windowObj = (GameObject)Instantiate( Resources.Load( "prefabs/layers/layerTitle/parts/layerTitlePreLoadWindow" ) );
			preLoadWindow = windowObj.transform;
			preLoadWindow.parent = parentObject.transform;
			preLoadWindow.localScale = new Vector3( 1f, 1f, 1f );
			preLoadWindow.localPosition = new Vector3( 0f, 0f, -900f );
			
			preLoadSlider = preLoadWindow.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
			preLoadSlider.sliderValue = 0f;

			preLoadLabelPercentage = preLoadWindow.FindChild("Label(CountPer)").gameObject.GetComponent<UILabel>();
			preLoadLabelPercentage.text = "0%";

			preLoadLabel = preLoadWindow.FindChild("Label(Count)").gameObject.GetComponent<UILabel>();
			preLoadLabel.text = string.Empty;

			UILabel label;
			label = preLoadWindow.FindChild("Label(Main)").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[781];
			label = preLoadWindow.FindChild("Label(Sub)").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[782];
			preLoadWindow.FindChild("Label(Sub)").localPosition = new Vector3( 0, 52 );
			
			UIButtonMessage messageObj = preLoadWindow.FindChild("Button").GetComponent<UIButtonMessage>();
			// Cancel goes to the parent object, not directly to this one.
			messageObj.target = parentObject;
			messageObj.functionName = "OnPushButtonCancel";

			label = preLoadWindow.FindChild("Button/Label").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[783];

			// Keeps the screen awake during the preload; StateFinished restores the system
			// setting.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			SetStateFunction( StatePreLoading );
		}
	}

	// Use this for initialization
	void Start() {
		// Idle does nothing until the list reply switches to StatePreLoading.
		SetStateFunction( StateIdle );
	}
	
	// Update is called once per frame
	void Update() {
		if ( stateFunction != null ) {
			stateFunction( callbackFinishedStateFunction );
		}
	}

	private void ShowDialosComplete() {
		Dialog.start( gameObject, -30f, Dialog.STYLE.OK, messageCompleted, string.Empty );
	}

	private void ShowDialogCancel() {
		Dialog.start( gameObject, -30f, Dialog.STYLE.OK, messageCanceled, string.Empty );
	}

	// The preload window's Cancel, sent to the parent this component shares: stops the preload.
	private void OnPushButtonCancel() {
		// Stops the preload coroutine by name on the manager that runs it.
		AssetBundleManager.Instance.StopCoroutine( "preloadExecution" );
		SetStateFunction( StateFinished, ShowDialogCancel );
	}

	private void SetStateFunction( StateFunction i_function, CallbackFinishedStateFunction i_callback = null ) {
		stateFunction = i_function;
		callbackFinishedStateFunction = i_callback;
	}

	public bool IsDownloadProcess() {
		return( isDownloadingProcess );
	}

	public bool HasNewAppVersion() {
		if ( appVersionUpdateUrl == string.Empty ) {
			// ブランクならこの機能は未使用.
			return ( false );
		}
		
		// 有効な値が入っていたら使用.
		return ( true );
	}
	
	public void SetCompletedMessage( string i_string ) {
		messageCompleted = i_string;
	}
	
	public void SetCanceledMessage( string i_string ) {
		messageCanceled = i_string;
	}

	private void StateIdle( CallbackFinishedStateFunction i_callback = null ) {
	}

	private void StatePreLoading( CallbackFinishedStateFunction i_callback = null ) {
		// Finished bundles are the total minus those remaining; for example, 8 bundles with 2
		// remaining gives 6, which shows 75%, 6/8 and a slider at 0.75, while 1 of 3 shows 33%
		// because of integer division.
		int nowCount = preLoadList.Count - AssetBundleManager.Instance.preLoadCount;
		preLoadLabelPercentage.text = string.Empty + ( 100 * nowCount / preLoadList.Count ) + "%";
		preLoadLabel.text = string.Empty + nowCount + "/" + preLoadList.Count;
		preLoadSlider.sliderValue = (float)nowCount / (float)preLoadList.Count;

		// Once every bundle is done, resident resources load next and StateLoading polls for them.
		if ( nowCount == preLoadList.Count )
		{
			AssetBundleManager.Instance.loadResidentResource();
			SetStateFunction( StateLoading );
		}
	}

	private void StateLoading( CallbackFinishedStateFunction i_callback = null ) {
		// Relies on the order of STATE values: any state at or after LOADED counts as done.
		if ( AssetBundleManager.Instance.residentState >= AssetBundleManager.STATE.LOADED ) {
			SetStateFunction( StateFinished, ShowDialosComplete );
		}
	}
	
	private void StateFinished( CallbackFinishedStateFunction i_callback = null ) {
		// The window exists here, because this state is reached only through the preload path or
		// the window's own Cancel button.
		Destroy(preLoadWindow.gameObject);
		preLoadWindow = null;

		SceneManager.Instance.nowLoadingEnd();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		// The completion or cancel dialog appears after the window is removed.
		if ( i_callback != null ) {
			i_callback();
		}
		
		isDownloadingProcess = false;
		
		// Returning to idle keeps this state from running again on the next frame.
		SetStateFunction( StateIdle );
	}
}
