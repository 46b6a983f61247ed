/*
 * Runs HTTP requests one at a time from a static queue. ConnectionStart opens the connection layer
 * if none is open and appends the request. Update starts the head request once and polls its
 * result; on success it runs the callback and dequeues it. An expired session puts a hash-key
 * request in front, and its callback slots a session-auth request right behind it, so the failed
 * request is resent after both. Other errors stop updates and show a dialog whose callback
 * retries, or goes to the title or maintenance scene.
 */
using UnityEngine;
using System.Collections;

public class LayerConnection : LayerBase {

	//**************************************************
	//変数
	//**************************************************
	// 更新停止
	private bool _updateStop;

	//**************************************************
	//リストの動作
	//**************************************************

	//リストの中身
	private static ArrayList _connectionArray = new ArrayList();

	//セッション取得用接続リセットに以降する際の処理
	private static HttpConnection.CallBack _sessionConnectionCallback = null;

	//最後尾に追加
	static private void connectionAddBack(object obj){
		_connectionArray.Add( obj );
	}
	//先頭に追加
	static private void connectionAddTop(object obj){
		connectionAdd( obj, 0 );
	}
	//好きな場所に追加
	static private void connectionAdd(object obj, int index){
		// Index 0 makes the entry the next to run. Index 1 places it right after the current head.
		_connectionArray.Insert( index, obj);
	}

	//先頭を返す(削除はしない)
	static private HttpConnection connectionGetTop(){

		// Returns null on an empty queue instead of throwing. The cast holds because every add in
		// this class passes an HttpConnection.
		if ( _connectionArray.Count <= 0 ) {
			return null;
		}

		HttpConnection retObj = (HttpConnection)_connectionArray[0];

		return retObj;
	}

	//先頭を削除
	static private void connectionTopRemove(){
		// Throws on an empty list, so it is only called after a head has been read.
		_connectionArray.RemoveAt(0);
	}

	//接続の長さを返す
	static private int connectionGetCount(){
		return _connectionArray.Count;
	}

	//全ての接続を削除
	static public void connectionAllRemove(){
		_connectionArray.Clear();
	}

	//**************************************************
	//外部からのアクセス
	//**************************************************

	/// <summary>
	/// [ 通信 開始 ]
	/// </summary>
	/// <param name="script"> 通信用スクリプト( HttpConnectionScriptBase継承 ).</param>
	/// <param name="callBack"> 通信終了時コールバック.</param>
	static public void ConnectionStart(HttpConnectionScriptBase script, HttpConnection.CallBack callBack = null){

		//通信開始していない時は開始する処理
		if(SceneManager.Instance.hasLayerConnection() == false){
			// The request is queued whether or not the layer was already open, so a call made
			// while connected simply appends to the queue.
			SceneManager.Instance.connectionStart();
		}

		//通信処理
		HttpConnection httpConnection = new HttpConnection();
		httpConnection.setScript( script );
		httpConnection.setCallBack( callBack );

		//通信専用の機能に登録
		connectionAddBack( httpConnection );
	}

	/// <summary>
	/// [ 通信 開始 ]
	/// </summary>
	/// <param name="connection">通信データ</param>
	static public void ConnectionStart(HttpConnection connection ) {

		//通信開始していない時は開始する処理
		if(SceneManager.Instance.hasLayerConnection() == false){
			SceneManager.Instance.connectionStart();
		}

		//通信専用の機能に登録
		connectionAddBack( connection );
	}

	// 通信中のLayerConnectionがあるかどうか
	static public bool isConnecting() {
		// Reports whether the connection layer exists, not whether any request is still queued.
		return SceneManager.Instance.hasLayerConnection();
	}

	//**************************************************
	//接続中処理
	//**************************************************

	/// <summary>
	/// [ ゲームオブジェクト生成時処理 ]
	/// </summary>
	new void Start() {

	}

	/// <summary>
	/// [ 毎フレーム処理 ]
	/// </summary>
	new void Update() {

		//セッション認証に失敗した時は停止=====
		if( _updateStop ) {
			// Set by error dialogs and the retry limit. The head stays queued, so the retry
			// callback can resend it.
			return;
		}

		//通信する処理がなくなった時の処理=====
		if( connectionGetCount() <= 0 ) {
			// After the last request is dequeued the queue is empty, so the connection layer is
			// closed here.
			SceneManager.Instance.connectionEnd();
			return;
		}

		//先頭要素を取得=====
		HttpConnection connectionTop = connectionGetTop();

		//もしも、取得要素がヌルだったらそのまま終了
		if( connectionTop == null ) {
			return;
		}

		//=====
		if ( 2 < connectionTop.getErrorCount() ) {
			// Once the head's error count passes 2 (it rises with each retry accepted in
			// callBackFuncRetry), all traffic is dropped and a back-to-title dialog is shown.
			_updateStop = true;
			connectionAllRemove();

			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				Localiz.str[SEID.ID698],
				"callBackFuncTitle"
			);

			//RSA鍵を消去する
			clearRsaKey();

			return;
		}

		//===========
		if( !connectionTop.getStartFlg() ) {

			//先頭を通信
			StartCoroutine( connectionTop.SendStart( this ));
		}

		//接続状態
		switch( connectionTop.getConnectionResult() ) {

		// NO means no result yet, so the same head is polled again next frame.
		case HttpConnection.E_CONNECTION_RESULT.NO:
			break;

		//成功
		case HttpConnection.E_CONNECTION_RESULT.SUCCESS:
			// The callback runs while its entry is still at index 0. Anything it inserts at index
			// 1 becomes the new head once this entry is removed.
			connectionTop.callBackExec();
			connectionTopRemove();

			break;

		//--- エラー処理 ---

		//GameServerセッションの期限切れ
		case HttpConnection.E_CONNECTION_RESULT.ERROR_SESSION:

			HttpConnection.CallBack func = new HttpConnection.CallBack( AuthCallBack );
			// The expired request stays queued and is reset. The queue then runs the hash-key
			// request, then the session auth added by its callback, then the original request.
			connectionAddTop( CreateSessionConnection( func ) );

			connectionTop.resetConnection();

			break;

		//メンテナンス中
		case HttpConnection.E_CONNECTION_RESULT.ERROR_MAINTENANCE:

			// If a web view is open, deleteWebView has already shown its own dialog and stopped
			// updates, so this case's dialog is skipped.
			if( deleteWebView() ) {
				break;
			}

			//通信エラーを出す
			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				Localiz.str[SEID.ID699],
				"callBackFuncMaintenance"
			);

			//関数をストップ
			_updateStop = true;

			// Unlike the title-bound cases, maintenance leaves the stored key in place.
			break;

		//タイムアウトの時
		case HttpConnection.E_CONNECTION_RESULT.ERROR_TIMEOUT:

			if( deleteWebView() ) {
				break;
			}

			//通信エラーを出す
			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				Localiz.str[SEID.ID700],
				"callBackFuncRetry"
			);

			//関数をストップ
			_updateStop = true;

			// Updates stay stopped until callBackFuncRetry clears the flag and resets the head.
			break;

		//標準的なエラー
		case HttpConnection.E_CONNECTION_RESULT.ERROR_NORMAL:

			if( deleteWebView() ) {
				break;
			}

			//通信エラーを出す
			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				connectionTop.getConnectionMessage(),
				"callBackFuncRetry"
			);

			//関数をストップ
			_updateStop = true;

			// Takes the same retry path as a timeout, but the dialog shows the failed connection's
			// own message.
			break;

		//バージョンアップしてください
		case HttpConnection.E_CONNECTION_RESULT.ERROR_GOTO_TITLE:

			if( deleteWebView() ) {
				break;
			}

			//バージョンアップしてください
			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				Localiz.str[SEID.ID701],
				"callBackFuncTitle"
			);

			//RSA鍵を消去する
			clearRsaKey();

			//関数をストップ
			_updateStop = true;

			break;

		//アイテム獲得後のポップアップの次に本体のユーザーとアイテムのユーザーが異なった時のエラー
		case HttpConnection.E_CONNECTION_RESULT.ERROR_ANOTHER_USER:

			if( deleteWebView() ) {
				break;
			}

			//不正の為、ゲームを起動出来ません
			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				Localiz.str[SEID.ID702],
				"callBackFuncTitle"
			);

			//RSA鍵を消去する
			clearRsaKey();

			//関数をストップ
			_updateStop = true;

			break;
		}
	}

	/// <summary>
	/// Returns true when a web view clone is found. In that case it stops updates, empties the
	/// queue, shows a back-to-title dialog, clears the stored key and destroys the view. Otherwise
	/// it returns false and changes nothing.
	/// </summary>
	private bool deleteWebView() {

		GameObject sceneWebView = GameObject.Find( "sceneWebView(Clone)" );

		if ( sceneWebView != null ) {
			_updateStop = true;
			connectionAllRemove();

			Dialog.start(
				SceneManager.Instance.getLayerConnection(),
				-1f,
				Dialog.STYLE.OK,
				Localiz.str[SEID.ID717],
				"callBackFuncTitle"
			);

			//RSA鍵を消去する
			clearRsaKey();

			DestroyObject( sceneWebView );

			return true;
		}
		
		return false;
	}

	private void clearRsaKey() {

		Debug.Log( "******** clear RSA key ********" );

		// Both stored entries are overwritten with empty strings, and Flush writes them out
		// straight away.
		PreviewLabs.PlayerPrefs.SetString( "CNCT_DATA0" , string.Empty );
		PreviewLabs.PlayerPrefs.SetString( "CNCT_DATA1" , string.Empty );
		PreviewLabs.PlayerPrefs.Flush();
	}

	/// <summary>
	/// [ ダイアログコールバック関数 - もう一度ボタンが押された時の処理 ]
	/// </summary>
	void callBackFuncRetry( Dialog.BUTTON type ) {

		//接続停止中止
		_updateStop = false;

		//先頭を取得
		HttpConnection connectionTop = connectionGetTop();

		//もしもヌルだったら
		if ( connectionTop == null ) {
			//とりあえず、タイトルに戻す
			callBackFuncTitle( Dialog.BUTTON.OK );

			return;
		}

		// Each retry raises the head's error count, and Update turns a count above 2 into a return
		// to the title. The head is reset in place, not dequeued, so it remains the request Update
		// works on.
		connectionTop.addErrorCount();

		//先頭の接続情報をリセット
		connectionTop.resetConnection();

	}

	/// <summary>
	/// [ ダイアログコールバック関数 - タイトルに戻す ]
	/// </summary>
	void callBackFuncTitle( Dialog.BUTTON type ) {

		//通信処理を全削除
		connectionAllRemove();

		//切断
		SceneManager.Instance.connectionEnd();

		//通信用Layerをすべてpopする(エラー時)
		SceneManager.Instance.popAll();

		//タイトルシーンに戻る
		SceneManager.Instance.push("SceneTitle");
	}

	//**************************************************
	//接続中処理
	//**************************************************

	// 概要 サーバーメンテナンス中
	void callBackFuncMaintenance( Dialog.BUTTON type ) {

		//通信処理を全削除
		connectionAllRemove();

		//切断
		SceneManager.Instance.connectionEnd();

		// 最前面のシーンのみpopする
		SceneManager.Instance.pop();

		// Pops only the top scene, whereas callBackFuncTitle pops all of them.
		SceneManager.Instance.push("SceneMaintenance");
	}

	//**************************************************
	//セッション認証をして時の処理
	//**************************************************
	// セッション認証をする通信を作成
	static public HttpConnection CreateSessionConnection(HttpConnection.CallBack callBack) {

		//コールバック登録
		_sessionConnectionCallback = callBack;

		//ハッシュキー作成の通信
		ConnectionData connectionData = ConnectionData.getInstance();

		// The callback is stored in a static field, not on the hash-key request.
		// CreateHashKeyCallBack hands it to the auth request and AuthCallBack clears it, so a
		// second call before then overwrites it.
		HttpConnectionScriptCreateHashKey createHashKeyScript;
		
		createHashKeyScript = new HttpConnectionScriptCreateHashKey();

		//URLエンコード
		string base64 = UtilityFunction.StringConvertBase64Encode( connectionData.getPublicKey() );
		// The key is Base64-encoded and then URL-escaped, because getFormDataToString joins form
		// values without escaping.
		base64 = WWW.EscapeURL( base64 );

		createHashKeyScript.initSendData( base64 );

		HttpConnection createHashKeyConnection = new HttpConnection();
		createHashKeyConnection.setScript( createHashKeyScript );
		createHashKeyConnection.setCallBack( new HttpConnection.CallBack( CreateHashKeyCallBack ) );

		return createHashKeyConnection;
	}

	/// <summary>
	/// [ 通信ライブラリの戻りを受け取る関数 ]
	/// </summary>
	static private void CreateHashKeyCallBack( HttpConnectionScriptBase script ) {

		//受け取る値はデータ的にここでしか利用しないはずなので
		//呼び出し先の値を見ず、直接ConnectionDataに持たせる

		ConnectionData connectionData = ConnectionData.getInstance();

		//ハッシュキーのスクリプト情報を取得
		HttpConnectionScriptCreateHashKey createHashKeyScript = (HttpConnectionScriptCreateHashKey) script;

		//暗号化されているハッシュキーを取得
		string cryptHashKey = createHashKeyScript._resultString;

		//正規アプリ判定
		string isDebug = "0";

		// Application.genuine is false when Unity detects an altered build, and the string "1" is
		// then sent in the genuine field.
		if( !Application.genuine ) {
			isDebug = "1";
		}
		//ハッシュキーを復号
		string hashKey = RSA.Decoding( cryptHashKey, connectionData.getPrivateKey() );

		//取得したハッシュキーを保存する
		connectionData.setHashKey( hashKey );

		//認証情報の作成
		JSONObject jsonObject = new JSONObject( JSONObject.Type.OBJECT );

		// This object is printed to JSON, encrypted with tdesEncrypt and URL-escaped before it is
		// used as the auth form data.
		jsonObject.AddField( "platform_id" , connectionData.getPlatformId() );
		jsonObject.AddField( "device_id" , connectionData.getDeviceId() );
		jsonObject.AddField( "app_version" , connectionData.getAppVersion() );
		jsonObject.AddField( "os_version" , connectionData.getOsVersion() );
		jsonObject.AddField( "device_token" , connectionData.getDeviceToken() );
		jsonObject.AddField( "genuine" , isDebug );
		jsonObject.AddField( "race_version" , connectionData.getRaceVersion() );

		string json = jsonObject.print();

		//認証情報の暗号化
		string auth;
		auth = ( UtilityFunction.tdesEncrypt( json ) );

		//URLエンコード
		auth = WWW.EscapeURL( auth );

		//通信
		HttpConnectionScriptSessionAuth authScript;
		authScript = new HttpConnectionScriptSessionAuth();
		authScript.initSendData( auth );

		//メンバにコールバックを仕込む
		HttpConnection.CallBack authCallBack;
		authCallBack = _sessionConnectionCallback;

		// 生成と登録
		HttpConnection connection = new HttpConnection();
		connection.setScript( authScript );
		connection.setCallBack( authCallBack );
		// Index 1 puts auth right behind this hash-key request, which Update removes after this
		// callback returns. As a result, auth runs next, before the request whose session expired.
		connectionAdd( connection, 1 );
	}

	/// <summary>
	/// [ 通信ライブラリの戻りを受け取る関数( Http側から呼び出される ) ]
	/// </summary>
	void AuthCallBack( HttpConnectionScriptBase script ) {

		//認証情報を取る
		HttpConnectionScriptSessionAuth authScript = (HttpConnectionScriptSessionAuth) script;

		//認証結果
		string resultString = authScript._resultString;

		//認証成功ならば
		if( resultString.CompareTo( "success" ) == 0 ) {
			// Any result other than "success" or "no_data" changes neither the flag nor the queue.
			_updateStop = false;
		}

		//認証失敗ならばタイトルへ遷移
		if( resultString.CompareTo( "no_data" ) == 0 ){

			// Drops the requests behind this one (still at the head, removed after this callback),
			// so the emptied queue closes the connection layer instead of resending them.
			_connectionArray.RemoveRange( 1, connectionGetCount() - 1 );
			// Goes to the title like callBackFuncTitle, but shows no dialog and keeps the stored
			// key.
			SceneManager.Instance.popAll();
			SceneManager.Instance.push( "SceneTitle" );
		}

		//メンバ変数を解放
		_sessionConnectionCallback = null;
	}

	
	/// <summary>
	/// Lets other code check whether the queue is halted.
	/// </summary>
	public bool GetUpdateStop() {
		return _updateStop;
	}

}
