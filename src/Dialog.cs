/*
 * Builds and runs a modal dialog from the CommonDialog prefab. start reuses a dialog already open
 * under the same parent, or creates one and sets its text, button layout and callback target. A
 * button press, or the Android back key, plays a sound, sends the chosen BUTTON to the target by
 * SendMessage, and calls close, which shrinks the panel and destroys the object when the tween
 * ends. For its lifetime the dialog holds a count in DataManager's touch guard and ignores presses
 * during its first five frames.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {

	public enum STYLE {
		OK,
		OK_NG,
		NONE,
	}

	public enum BUTTON {
		OK,
		NG,
		/// <summary>
		/// YES has the same value as OK, so a receiver cannot tell them apart.
		/// </summary>
		YES = OK,
	}

	GameObject		target;
	string			funcName;
	/// <summary>
	/// 0 while opening, 1 after the grow step in tweenScaleFinish, and 2 once close has begun.
	/// </summary>
	int				scaleFlag;

	/// <summary>
	/// Frames left before the buttons respond; Start sets it to 5 and Update counts it down.
	/// </summary>
	int				touchIgnoreTime;
	STYLE			style;

	// ダイアログを生成する.
	public static GameObject start( GameObject obj, float z, STYLE style, string info, string func = "", GameObject callBackTarget = null ) {
		// 既に出ている場合はそれを返す.
		Transform	exist = obj.transform.FindChild( "CommonDialog(Clone)" );
		// Only one open dialog per parent: a second call returns the existing one and leaves its
		// text, style and callback unchanged.
		if ( exist != null ) {
			return ( exist.gameObject );
		}

		GameObject	newObject = (GameObject)Instantiate( Resources.Load( "prefabs/Common/CommonDialog" ) );
		newObject.transform.parent			= obj.transform;
		newObject.transform.localScale		= new Vector3( 1, 1, 1 );
		newObject.transform.localPosition	= new Vector3( 0, 0, z );

		Dialog	dialog = newObject.GetComponent<Dialog>();
		dialog.setText( info );
		dialog.setStyle( style );
		// With no explicit target, the callback goes to the parent obj.
		if ( callBackTarget == null ) {
			dialog.setCallBack( obj, func );
		} else {
			dialog.setCallBack( callBackTarget, func );
		}
		return ( newObject );
	}

	// ダイアログを閉じる.
	public static void end( GameObject obj ) {
		// Finds the open dialog by name; a closing dialog has been renamed, so it is not found
		// again.
		GameObject	dialogObj = obj.transform.FindChild( "CommonDialog(Clone)" ).gameObject;
		Dialog		dialog = dialogObj.GetComponent<Dialog>();
		dialog.close();
	}

	// Use this for initialization
	void Awake() {
		scaleFlag = 0;
	}

	void Start() {
		touchIgnoreTime = 5;
		DataManager.Instance.touchGuardCount++;
	}
	
	void OnDestroy() {
		DataManager.Instance.touchGuardCount--;
	}

	// Update is called once per frame
	void Update ()
	{
		// 時間を経過させる.
		if ( 0 < touchIgnoreTime )
		{
			--touchIgnoreTime;
		}
		
		// Androidのバックキーはキャンセルボタンと同じ処理.
		if ( Application.platform == RuntimePlatform.Android && touchIgnoreTime == 0 && !SceneManager.Instance.hasLayerNowLoading() && Input.GetKeyUp(KeyCode.Escape))
		{
			// STYLE.NONE has no case, so the back key does nothing for a dialog without buttons;
			// OK_NG maps to NG.
			switch (style)
			{
				case STYLE.OK:
					pushButtonOK();
					break;

				case STYLE.OK_NG:
					pushButtonNG ();
					break;
			}
		}

	}

	// OKボタンを押せたか.
	public void pushButtonOK() {
		// Presses in the first frames after Start are ignored.
		if ( touchIgnoreTime == 0 ) {
			SoundManager.playSe( SoundManager.SE.OK );
	
			// A null or empty name skips the callback, but the dialog still closes.
			if ( funcName != null &&
			     funcName.CompareTo( string.Empty ) != 0 ) {
				// The receiver gets BUTTON.OK as its argument.
				target.SendMessage( funcName, BUTTON.OK );
			}
			close();
		}
	}

	// NGボタンを押せたか.
	public void pushButtonNG() {
		if ( touchIgnoreTime == 0 ) {
			SoundManager.playSe( SoundManager.SE.OK );
	
			if ( funcName != null &&
			     funcName.CompareTo( string.Empty ) != 0 ) {
				target.SendMessage( funcName, BUTTON.NG );
			}
			close();
		}
	}

	/// <summary>
	/// Empty handler, so taps on the background do nothing.
	/// </summary>
	public void pushButtonBg()
	{
	}

	// dialogを閉じる.
	public void close() {
		// パネルのオブジェクトを出しておく.
		GameObject	panel;
		panel = gameObject.transform.FindChild("Panel").gameObject;

		// 縮小モードにする.
		TweenScale tmp = TweenScale.Begin( panel, 0.25f, new Vector3( 0.0f, 0.0f, 0.0f ) );

		// 縮小が終了したときに帰ってくるメソッドを登録.
		tmp.eventReceiver = gameObject;
		// TweenScale calls tweenScaleFinish on this object when the shrink ends.
		tmp.callWhenFinished = "tweenScaleFinish";

		// 縮小が終了するとオブジェクトを破棄する.

		// 消去の名前にしておく.
		gameObject.name     = "CommonDialog(Clone)close";

		// コールバック関数のためのフラグ
		scaleFlag = 2;
	}

	public void tweenScaleFinish( TweenScale scale ) {
		if ( scaleFlag == 0 ) {
			// パネルが開く方向なら拡大しておく.
			TweenScale.Begin( scale.gameObject, 0.1f, new Vector3( 1, 1, 1 ) );
			scaleFlag = 1;
		}
		
		// Destroying the dialog also runs OnDestroy, which releases its touch guard count.
		if ( scaleFlag == 2 ) {
			// オブジェクトを破棄しておく.
			Destroy(gameObject);
		}
	}

	public void setText( string str ) {
		// パネルのオブジェクトを出しておく.
		GameObject	panel;
		panel = gameObject.transform.FindChild("Panel").gameObject;
		
		// ラベルのオブジェクトを出しておく.
		GameObject	label;
		label = panel.transform.FindChild("Label").gameObject;

		// ラベルを出しておく.
		UILabel	mLabel = label.GetComponent<UILabel>();
		mLabel.text = str;
	}

	public void setStyle( STYLE style ) {
		this.style = style;

		// パネルのオブジェクトを出しておく.
		GameObject	panel;
		panel = gameObject.transform.FindChild("Panel").gameObject;

		// OKボタンのオブジェクトを出しておく.
		GameObject	buttonOk;
		buttonOk = panel.transform.FindChild("Button(OK)").gameObject;

		// NGボタンのオブジェクトを出しておく.
		GameObject	buttonNg;
		buttonNg = panel.transform.FindChild("Button(NG)").gameObject;
		
		switch ( style ) {
			case STYLE.OK :
				// OKだけのスタイルだった場合にはNGボタンは削除する.
				Destroy ( buttonNg );
				break;

			case STYLE.OK_NG :
				// OK,NGの場合にはOKボタンを左に移動する.
				buttonOk.transform.localPosition = new Vector3 ( 125.0f, -82.0f, -3.0f );
				break;

			case STYLE.NONE :
				// ボタンを削除する.
				Destroy ( buttonOk );
				Destroy ( buttonNg );
				break;
		}
	}

	public void setCallBack( GameObject inTarget, string inFuncName ) {
		target = inTarget;
		funcName = inFuncName;
	}

	// ダイアログに文字列パネルを入れる.
	public GameObject addLabel( string str, Vector3 pos, Vector3 scale ) {
		GameObject	labelpanel;
		labelpanel = new GameObject ();
		// The label goes into a new UIPanel created as a child of Panel.
		labelpanel.transform.parent = gameObject.transform.FindChild("Panel");
		labelpanel.AddComponent< UIPanel >();

		labelpanel.transform.localPosition = new Vector3( 0, 0, 0);
		labelpanel.transform.localScale = new Vector3( 1, 1, 1 );
		labelpanel.name = "labelpanel";

		GameObject	newLabel;
		newLabel = new GameObject ();
		newLabel.transform.parent = labelpanel.transform;
		newLabel.AddComponent<UILabel>();
		newLabel.transform.localPosition = pos;
		newLabel.transform.localScale = scale;
		newLabel.name = "label";

		// フォントをBitmapからトゥルータイプに変更.
		GameObject	fontAtlas = (GameObject)Instantiate( Resources.Load( "fonts/FontShingoAtlas" ) );
		fontAtlas.transform.parent = labelpanel.transform;
		UIFont		font = fontAtlas.GetComponent<UIFont>();
		
		// ラベルを出しておく.
		UILabel mLabel = newLabel.GetComponent<UILabel>();
		mLabel.font = font;
		mLabel.text = str;
		mLabel.color = new Color( 0,0,0 );
		
		// layer番号を指定しておく.
		UtilityFunction.setlayer( labelpanel, 10 );

		// Returns the label itself rather than its panel, so the caller can change its text later.
		return ( newLabel );
	}

	public void	clearBackGround() {
		Transform	backGround = transform.FindChild( "Button(Back)" );
		if ( backGround != null ) {
			// Hidden by zero scale; Button(Back) keeps its position.
			backGround.localScale = new Vector3(0, 0, 0);
		}
	}
}
