/*
 * Builds the full-screen winner presentation for a WinnersCircleDataCommon record. Awake registers
 * the top and bottom anchors with ResolutionSupport, caches the labels and sprites under them and
 * adds a touch-screen overlay. initialize fills the labels, formats prize money, picks race-title
 * and class sprites from raceID and raceRank, and stores the owner, race and horse names in the
 * public snsHash. startReadJockeyImage uses the jockey ID saved by initialize to request an asset
 * bundle, and AssetBundleManager calls loadTextureCallBack by name to place the face texture.
 * OnDestroy undoes the anchor registration made in Awake.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Race winners circle common.
/// </summary>
public class RaceWinnersCircleCommon : MonoBehaviour {
	// 次のフラグ
	private bool _pushNextFlag = false;
	// オブジェクト
	private GameObject anchorUpObj = null;
	private GameObject anchorBottomObj = null;
    private GameObject raceName;
	private GameObject raceNameU;
	private GameObject raceNameD;
	private GameObject raceNameL;
	private GameObject raceNameR;
    private GameObject ownerName;
	private GameObject horseName;
    private GameObject jockeyName;
    private GameObject sex;
    private GameObject age;
    private GameObject winCount;
    private GameObject money;
	private GameObject raceTitle;
	private GameObject raceClass;
	private GameObject horseClass;
	// SnsHash
	public Hashtable snsHash = new Hashtable();
	// 性別名
	public string[] sexString = {Localiz.str[0],Localiz.str[1],Localiz.str[777]};
    private string jockeyNo = null;
	private GameObject jockeyAtlasObj = null;
	private TouchScreen touchScreenScript;
	/// <summary>
	/// Awake this instance.
	/// </summary>
    void Awake () {
		// アンカー配置
		this.anchorUpObj = transform.FindChild("Anchor(Up)").gameObject;
		this.anchorBottomObj = transform.FindChild("Anchor(Bottom)").gameObject;
		ResolutionSupport.entryAnchorUp(this.anchorUpObj);
		ResolutionSupport.entryAnchorBottom(this.anchorBottomObj);
		// 背景の設定
		Transform bgObj = transform.FindChild("bg");
		// Stretches the background to 640 by 1136 local units, whatever the resolution.
		bgObj.localScale = new Vector3(640f, 1136, 1);
		
		// キャッシュ化
		raceTitle   = this.anchorUpObj.transform.FindChild("raceTitle").gameObject;
        raceName    = this.anchorUpObj.transform.FindChild("raceName").gameObject;
		raceNameU   = this.anchorUpObj.transform.FindChild("raceName_u").gameObject;
		raceNameD   = this.anchorUpObj.transform.FindChild("raceName_d").gameObject;
		raceNameL   = this.anchorUpObj.transform.FindChild("raceName_l").gameObject;
		raceNameR   = this.anchorUpObj.transform.FindChild("raceName_r").gameObject;
		raceClass   = this.anchorUpObj.transform.FindChild("raceClass").gameObject;
		horseClass  = this.anchorBottomObj.transform.FindChild("horseClass").gameObject;
        ownerName   = this.anchorBottomObj.transform.FindChild("ownerName").gameObject;
        horseName   = this.anchorBottomObj.transform.FindChild("horseName").gameObject;
        jockeyName  = this.anchorBottomObj.transform.FindChild("jockeyName").gameObject;
        sex         = this.anchorBottomObj.transform.FindChild("sex").gameObject;
        age         = this.anchorBottomObj.transform.FindChild("age").gameObject;
        winCount    = this.anchorBottomObj.transform.FindChild("winCount").gameObject;
        money       = this.anchorBottomObj.transform.FindChild("money").gameObject;
	
		//タッチスクリーンの初期化
        GameObject touchScreenObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonTouchScreen"));
        touchScreenObj.transform.parent = transform;
        touchScreenObj.transform.localScale = new Vector3(1, 1, 1);
        touchScreenObj.transform.localPosition = new Vector3(0, 0, -100);
        this.touchScreenScript = touchScreenObj.GetComponent<TouchScreen>();
		this.touchScreenScript.countStart = true;
    }

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy() {
		// Pairs with the entryAnchorUp and entryAnchorBottom calls in Awake, so ResolutionSupport
		// keeps no reference to anchors of a destroyed object.
		ResolutionSupport.clearAnchorUp(this.anchorUpObj);
		ResolutionSupport.clearAnchorBottom(this.anchorBottomObj);
	}

	/// <summary>
	/// Initialize the specified ws.
	/// </summary>
	/// <param name="ws">Ws.</param>
    public void initialize(WinnersCircleDataCommon ws) {
		// The age label shows this value, which is derived from ws.age and the current calendar
		// date, rather than ws.age itself.
		int horseAge = UtilityProject.getHorseAge(ws.age, DataManager.Instance.calender.date);
		//記事データ
		this.snsHash["ownerName"]           = ws.ownerName;
		this.snsHash["raceName"]            = ws.raceName;
		this.snsHash["horseName"]           = ws.horseName;
		// Held as a string for startReadJockeyImage. If that method runs before initialize,
		// concatenating the null jockeyNo yields the bare prefix "jockey-face-".
		this.jockeyNo                       = "" + ws.jockeyID;


    	// パラメータの設定

        this.horseName.transform.GetComponent<UILabel>().text            = ws.horseName;
		// The same race name goes to the main label and to the four offset labels, so all five
		// always show the same text.
		this.raceName.transform.GetComponent<UILabel>().text             = ws.raceName;
		this.raceNameU.transform.GetComponent<UILabel>().text				= ws.raceName;
		this.raceNameD.transform.GetComponent<UILabel>().text				= ws.raceName;
		this.raceNameL.transform.GetComponent<UILabel>().text				= ws.raceName;
		this.raceNameR.transform.GetComponent<UILabel>().text				= ws.raceName;
        this.ownerName.transform.GetComponent<UILabel>().text            = ws.ownerName;
        this.jockeyName.transform.GetComponent<UILabel>().text           = ws.jockeyName;
		string[] sexLabels = {Localiz.str[0],Localiz.str[1],Localiz.str[777]};
        // ws.sex must be 0, 1 or 2; the label comes from this local array, not the public sexString
        // field, so editing the field in the inspector does not change it.
        this.sex.transform.GetComponent<UILabel>().text                  = sexLabels[ws.sex];
        this.age.transform.GetComponent<UILabel>().text                  = string.Empty + horseAge + " " + Localiz.str[249];
        this.winCount.transform.GetComponent<UILabel>().text             = ws.raceTotalCount.ToString() + " " + Localiz.str[719] + " " + ws.winCount.ToString() + " " + Localiz.str[720];
		// Same split as the other winner screen. For example, money 50 gives hundredMillion 0,
		// tenThousand 0 and thousand 500, so the text is "500K " followed by the unit string.
		int hundredMillion = ws.money / 100000;
		int tenThousand = (ws.money % 100000) / 100;
		int thousand = (ws.money % 100) * 10;
		string moneyText = string.Empty;
		if(hundredMillion > 0) {
			moneyText += hundredMillion+"B ";
			if(tenThousand > 0) {
				moneyText += tenThousand+"M ";
			}
		}
		else {
			if(tenThousand > 0) {
				moneyText += tenThousand+"M ";
				if(thousand > 0) {
					moneyText += thousand+"K ";
				}
			}
			else {
				if(thousand > 0) {
					moneyText += thousand+"K ";
				}
				else {
					moneyText += "0";
				}
			}
		}
		moneyText += Localiz.str[689];
        this.money.transform.GetComponent<UILabel>().text                = moneyText;
		
		//レース名
		string raceNameImage = "race_name_normal";
		if(ws.raceID == 30100 ||ws.raceID == 25004) {
			raceNameImage = "race_name_arc";
		} else if(ws.raceID == 30103 || ws.raceID == 30102) {
			raceNameImage = "race_name_breeders";
		} else if(ws.raceID == 30101) {
			raceNameImage = "race_name_dubaiwc";
		} else if(ws.raceID == 30104) {
			raceNameImage = "race_name_hongkong";
		} else if(ws.raceID == 30105) {
			raceNameImage = "race_name_hongkong";
		} else if(ws.raceID == 30106) {
			raceNameImage = "race_name_hongkong";
		} else if(ws.raceID == 30107) {
			raceNameImage = "race_name_hongkong";
		} else if(ws.raceRank == 6) {
			raceNameImage = "race_name_g3";
		} else if(ws.raceRank == 7) {
			raceNameImage = "race_name_g2";
		} else if(ws.raceRank == 8) {
			raceNameImage = "race_name_g1";
		} else if(ws.raceRank == 9) {
			raceNameImage = "race_name_jpn3";
		} else if(ws.raceRank == 10) {
			raceNameImage = "race_name_jpn2";
		} else if(ws.raceRank == 11) {
			raceNameImage = "race_name_jpn1";
		}
		NGUISupport.changeSpriteImage(raceTitle,raceNameImage,null);
		// Resets the title to 594 by 154 after the sprite change, so the size does not follow the
		// new sprite.
		raceTitle.transform.localScale = new UnityEngine.Vector3(594, 154, 1f);
		
		//レース格付け
		string raceClassImage = "FarmStatusClassNew";
		string horseClassImage = "FarmStatusClassNew";
		// G3
		if(ws.raceRank == 6) {
			raceClassImage = "FarmStatusClassG3";
			horseClassImage = "FarmStatusClassOpen";
		}
		// G2
		else if(ws.raceRank == 7) {
			raceClassImage = "FarmStatusClassG2";
			horseClassImage = "FarmStatusClassOpen";
		}
		// G1
		else if(ws.raceRank == 8) {
			raceClassImage = "FarmStatusClassG1";
			horseClassImage = "FarmStatusClassOpen";
		}
		// OP
		else if(ws.raceRank == 5) {
			raceClassImage = "FarmStatusClassOpen";
			horseClassImage = "FarmStatusClassOpen";
		}
		// 1600
		else if(ws.raceRank == 4) {
			raceClassImage = "FarmStatusClass1600";
			horseClassImage = "FarmStatusClass1600";
		}
		// 1000
		else if(ws.raceRank == 3) {
			raceClassImage = "FarmStatusClass1000";
			horseClassImage = "FarmStatusClass1000";
		}
		// 500
		else if(ws.raceRank == 2) {
			raceClassImage = "FarmStatusClass500";
			horseClassImage = "FarmStatusClass500";
		}
		// 未勝利
		else if(ws.raceRank == 1) {
			raceClassImage = "FarmStatusClassNoWin";
			horseClassImage = "FarmStatusClassNoWin";
		}
		// JPN3
		else if(ws.raceRank == 9) {
			raceClassImage = "FarmStatusClassJPN3";
			horseClassImage = "FarmStatusClassOpen";
		}
		// JPN2
		else if(ws.raceRank == 10) {
			raceClassImage = "FarmStatusClassJPN2";
			horseClassImage = "FarmStatusClassOpen";
		}
		// JPN1
		else if(ws.raceRank == 11) {
			raceClassImage = "FarmStatusClassJPN1";
			horseClassImage = "FarmStatusClassOpen";
		}
		NGUISupport.changeSpriteImage(this.raceClass,raceClassImage,null);
		NGUISupport.changeSpriteImage(this.horseClass,horseClassImage,null);
		// Measured after the race name text was set above, so the width matches the current name.
		// A width of 300 puts raceClass at x -150, y 342, z -77.
		float raceNameWidth = NGUISupport.getLabelWidth(raceName);
		raceClass.transform.localPosition = new Vector3(-(raceNameWidth / 2), 342f, -77f);
    }
	
	/// <summary>
	/// Loads the texture call back.
	/// </summary>
	/// <param name="paraList">Para list.</param>
	void loadTextureCallBack(ArrayList paraList) {
		
		// Expects index 0 to hold the name that startReadJockeyImage put in the list and index 1
		// to hold the loaded AssetBundle. The same name is used as the asset name inside the
		// bundle.
		string fname = (string)paraList[0];
		AssetBundle ab = (AssetBundle)paraList[1];
		Texture tex = ab.Load(fname,typeof(Texture)) as Texture;
		
		//表示データ生成
		GameObject texObj = GameObject.Find("jockeyIconTex").gameObject;
		
		NGUISupport.changeSimpleTextureImage(texObj,tex);
		texObj.transform.localScale = new UnityEngine.Vector3(120, 132, 1f);
		// Ends the loading indicator that startReadJockeyImage started.
		SceneManager.Instance.nowLoadingEnd();
	}

	/// <summary>
	/// Pushs the next.
	/// </summary>
	public void pushNext() {
		// 次のフラグON
		this.pushNextFlag = true;
	}
	
	/// <summary>
	/// Gets or sets the push next flag.
	/// </summary>
	/// <value>The push next flag.</value>
	public bool pushNextFlag {
		get {
			return _pushNextFlag;
		}
		set {
			_pushNextFlag = value;
		}
	}
	
	public string ret(string a) {
		return a;
	}
	
	/// <summary>
	/// Must run after initialize so that jockeyNo is set. Jockey ID 12 gives "jockey-face-12",
	/// which serves both as the bundle name and, through paraList, as the asset name loaded in the
	/// callback.
	/// </summary>
	public void startReadJockeyImage() {
		//騎手画像の表示
		string  jockeyImageView = "jockey-face-" + this.jockeyNo;
		
		ArrayList paraList = new ArrayList();
		paraList.Add(jockeyImageView);
		// The callback is named as a string, so renaming loadTextureCallBack would break this
		// request without any compile error.
		AssetBundleManager.Instance.loadAssetBundle(jockeyImageView,paraList,gameObject,"loadTextureCallBack");
		SceneManager.Instance.nowLoadingStart();
	}
}
