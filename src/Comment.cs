/*
 * Shows a paged message window built from the CommonComment prefab. start instantiates it under a
 * parent, fills the first page, wires the window button to push, and can grow the panel from half
 * size to full size over several frames. Each push advances one page and updates the text and face
 * sprite. On finishing it either destroys the window or disables its touch input, then calls a
 * registered callback by SendMessage. While it exists it holds one count in DataManager's touch
 * guard.
 */
using UnityEngine;

public class Comment : MonoBehaviour {

	/// <summary>
	/// Set in Awake, which runs during Instantiate, so start can use it immediately; every lookup
	/// of label, face, buttons and cursor goes through it.
	/// </summary>
	private Transform		panel = null;

	public string[]			strAry;
	public string[]			characterAry;
	/// <summary>
	/// Index of the page on screen; setText resets it to 0 and push increments it before any bounds
	/// check.
	/// </summary>
	public int				strIndex;

	public enum WAIT_MODE {
		MESSAGE_BOX,
		WINDOW
	}

	/// <summary>
	/// Stays at MESSAGE_BOX, the first enum value, until setWaitMode is called.
	/// </summary>
	private WAIT_MODE		waitMode;
	
	private GameObject			callBackTarget	= null;
	private string				callBackFuncName;

	private GameObject			nextPageCallBackTarget	= null;
	private string				nextPageCallBackFuncName;

	/// <summary>
	/// True while the opening effect grows the panel; push ignores taps until it is cleared.
	/// </summary>
	private bool				scaleFlag		= false;
	/// <summary>
	/// Cleared by clearTouch and set again by resetTouch; push does nothing while it is false.
	/// </summary>
	private bool				touchState		= true;
	/// <summary>
	/// Set by setText so Update checks once, after the opening effect ends, whether a WINDOW-mode
	/// text is already on its last page.
	/// </summary>
	private bool				firstCheck		= true;
	

	// Use this for initialization
	void Awake () {
		callBackTarget				= null;
		callBackFuncName			= string.Empty;

		nextPageCallBackTarget		= null;
		nextPageCallBackFuncName	= string.Empty;

		// オブジェクトをさがす.
		panel		= transform.FindChild( "Panel" );
	}

	void Start() {
		// Paired with the decrement in OnDestroy, so each live window adds exactly one count to
		// the guard.
		DataManager.Instance.touchGuardCount++;
	}
	
	void OnDestroy() {
		DataManager.Instance.touchGuardCount--;
	}

	// Update is called once per frame
	void Update () {
		if ( scaleFlag ) {
			Vector3	scale = panel.localScale;
			// Grows by 0.1 per frame, so the 0.5 set in start reaches full size in about five
			// frames; the clamp keeps it from passing 1.
			scale.x += 0.1f;
			scale.y += 0.1f;
			if ( 1.0f <= scale.x ) {
				scale.x		= 1.0f;
				scale.y		= 1.0f;
				scaleFlag	= false;
			}
			panel.localScale	= new Vector3( scale.x, scale.y, 1 );
		}

		if ( firstCheck ) {
			if ( scaleFlag == false ) {
				firstCheck = false;
				
				// Only a one-page text matches here, because setText resets strIndex to 0; push
				// then moves it to 1, which equals Length, and takes the finish branch.
				if ( waitMode == WAIT_MODE.WINDOW && strIndex == ( strAry.Length - 1 ) ) {
					push();
				}
			}
		}
	}

	/// <summary>
	/// obj becomes the parent and z the local depth; a non-empty character sets the face sprite for
	/// the first page.
	/// </summary>
	public static GameObject start( GameObject obj, float z, string[] text, string character = "", bool startEffect = true ) {
		GameObject			newObject;
		Comment com;

		newObject		= (GameObject)Instantiate( Resources.Load( "prefabs/Common/CommonComment" ) );
		newObject.transform.parent			= obj.transform;
		newObject.transform.localPosition	= new Vector3( 0, 0, z );
		newObject.transform.localScale		= new Vector3( 1, 1, 1 );
		com									= newObject.GetComponent< Comment >();
		com.setText( text );
		com.setFunctionButton();
		if ( character != string.Empty ) {
			com.setCharacter( character );
		}
		if ( startEffect ) {
			com.scaleFlag = true;
			// Starts at half size; Update grows it back to 1 while scaleFlag is set.
			com.panel.localScale = new Vector3( 0.5f, 0.5f, 1 );
		}
		return ( newObject );
	}

	public void	setText( string[] str ) {
		// 文字列をセットする.
		strAry = str;

		// 文字列添字の初期化.
		strIndex = 0;

		// 文字列を設定.
		GameObject			label;
		UILabel				mLabel;
		label = panel.FindChild( "Label" ).gameObject;
		mLabel = label.GetComponent< UILabel >();
		// str must hold at least one page, because index 0 is read here.
		mLabel.text = strAry[strIndex];

		firstCheck = true;
	}

	public void	setCharacter( string str ) {
		GameObject			faceSprite;
		faceSprite = panel.FindChild( "face" ).gameObject;
		NGUISupport.changeSpriteImage (faceSprite, str, null);
	}

	/// <summary>
	/// characterAry supplies one face per page; index 0 is shown now, and push shows entry strIndex
	/// when there is one.
	/// </summary>
	public void setCharacterAry( string[] str ) {
		characterAry = str;
		GameObject			faceSprite;
		faceSprite = panel.FindChild( "face" ).gameObject;
		NGUISupport.changeSpriteImage (faceSprite, characterAry[0], null);
	}

	public void setFunctionButton() {
		UIButtonMessage	c = panel.FindChild( "windowButton" ).GetComponent< UIButtonMessage >();
		c.target			= this.gameObject;
		// The window button sends push to this object, the same path a tap takes.
		c.functionName		= "push";
	}

	// Callback登録.
	public void setCallBack( GameObject target, string funcName ) {
		callBackTarget   = target;
		callBackFuncName = funcName;
	}

	/// <summary>
	/// Called on every accepted push before the index advances.
	/// </summary>
	public void setNextPageCallBack( GameObject target, string funcName ) {
		nextPageCallBackTarget = target;
		nextPageCallBackFuncName = funcName;
	}

	public void push() {
		// Taps during the opening effect or after clearTouch are dropped.
		if ( touchState == false || scaleFlag == true ) {
			return;
		}

		// 次に進む際のコールバック.
		if ( nextPageCallBackTarget != null ) {
			// Receives the index of the page being left, e.g. 0 on the first push.
			nextPageCallBackTarget.SendMessage( nextPageCallBackFuncName, strIndex );
		}
		
		bool	finish = false;

		// 添字を進める.
		strIndex++;
		// Example with three pages: pushes move the index 0→1→2; the next push makes it 3, which
		// is not below Length, so the else branch finishes.
		if ( strIndex < strAry.Length ) {
			// 文字列を設定.
			GameObject		label;
			UILabel			mLabel;
			label = panel.FindChild( "Label" ).gameObject;
			mLabel = label.GetComponent< UILabel >();
			mLabel.text = strAry[strIndex];

			// キャラクター画像.
			GameObject		faceSprite;
			faceSprite = panel.FindChild( "face" ).gameObject;
			// Pages past the end of characterAry keep the previous face.
			if ( characterAry.Length > strIndex ) {
				NGUISupport.changeSpriteImage (faceSprite, characterAry[strIndex], null);
			}

			// 表示待ち状態チェック.
			switch ( waitMode ) {
				case WAIT_MODE.MESSAGE_BOX:
					// 最後まで行ったら終了.
					if ( strIndex == strAry.Length ) {
						finish = true;
					}
					break;
				case WAIT_MODE.WINDOW:
					// 最後の前まで行ったら終了.
					if ( strIndex == ( strAry.Length - 1 ) ) {
						finish = true;
					}
					break;
			}

		} else {
			// 最後まで行ったので、完了状態.
			finish = true;
		}

		// 完了状態.
		if ( finish ) {
			// コメント文の消去チェック.
			if ( waitMode == WAIT_MODE.MESSAGE_BOX ) {
				// 文字列を解放し、添字を0にする.
				strAry   = null;
				strIndex = 0;

				// 完了したのでGameObjectを消去.
				Destroy(gameObject);
			} else {
				// タッチを消去.
				clearTouch();
				// カーソルを消去.
				clearCursor();
			}

			// Destroy takes effect at the end of the frame, so this callback still runs while the
			// window exists.
			if ( callBackTarget != null ) {
				// コールバックを呼び出し
				callBackTarget.SendMessage(callBackFuncName);
			}
		}
	}

	// 画面タップ待ちをする際のモードを変更する.
	public void setWaitMode( WAIT_MODE mode ) {
		waitMode = mode;
	}

	public void	clearCursor() {
		Transform	cursor = panel.FindChild( "messageCursor" );
		if ( cursor != null ) {
			// Hidden by zero scale rather than deactivation; resetCursor restores the 22x20 size.
			cursor.localScale = new Vector3(0,0,0);
		}
	}

	public void resetCursor() {
		Transform	cursor = panel.FindChild( "messageCursor" );
		if ( cursor != null ) {
			cursor.localScale = new Vector3(22,20,1);
		}
	}

	public void	clearBackGround() {
		Transform	backGround = transform.FindChild( "bgButton/Background" );
		if ( backGround != null ) {
			backGround.localScale = new Vector3(0, 0, 0);
			// Shrunk to zero and also moved far off screen; resetTouch restores both.
			backGround.localPosition = new Vector3(100000, 0, 0);
		}
	}

	public void	clearTouch() {
		Transform	backGround = transform.FindChild( "bgButton" );
		if ( backGround != null ) {
			// touchState changes only when bgButton exists.
			touchState							= false;
			// The off-screen position takes the button out of reach without deactivating it.
			backGround.localPosition			= new Vector3(100000, 0, 0);
		}

		Transform	windowButton = panel.FindChild( "windowButton" );
		if ( windowButton != null ) {
			windowButton.localPosition			= new Vector3(100000, 0, 0);
		}
	}

	public void	resetTouch() {
		Transform	backGround = transform.FindChild( "bgButton" );
		if ( backGround != null ) {
			touchState							= true;
			backGround.localPosition			= new Vector3(0, -155.8f, 1);
		}
		
		Transform	windowButton = panel.FindChild( "windowButton" );
		if ( windowButton != null ) {
			windowButton.localPosition			= new Vector3(0, -2.79f, 0);
		}

		Transform	backGroundBlack = transform.FindChild( "bgButton/Background" );
		if ( backGroundBlack != null ) {
			// Re-expands the background that clearBackGround collapsed.
			backGroundBlack.localScale			= new Vector3(1200, 3200, 0);
			backGroundBlack.localPosition		= new Vector3(0, 0, 0);
		}
	}

	public GameObject	setWindow( string spriteName, string atlasPath = null ) {
		// 改ページの位置を使い回し.
		Transform	windowObj = transform.FindChild( "Panel/commentBackGround" );
		if ( windowObj != null ) {
			// resetWindow later restores the default message window sprite and atlas at the same
			// 640x170 size.
			NGUISupport.changeSpriteImage ( windowObj.gameObject, spriteName, atlasPath );
			windowObj.localScale				= new Vector3(640, 170, 0);
		}
		
		return ( windowObj.gameObject );
	}

	public void	resetWindow() {
		Transform	windowObj = transform.FindChild( "Panel/commentBackGround" );
		if ( windowObj != null ) {
			NGUISupport.changeSpriteImage ( windowObj.gameObject, "CommonMessageWindow", "textures/common/common/CommonAtlasPrefab" );
			windowObj.localScale				= new Vector3(640, 170, 0);
		}
	}

	public bool isTouchState() {
		return ( touchState );
	}
}
