/*
 * Fills a set of child NGUI labels with one winner's details from a WinnersCircleData record.
 * Awake caches the seven child objects by name, so initialize works only after Awake has run.
 * Prize money is split into three parts, joined with B, M and K suffixes, and followed by a
 * localized unit string. pushNext raises a flag that nothing in the class clears.
 */
using UnityEngine;

/// <summary>
/// Race winners circle.
/// </summary>
public class RaceWinnersCircle : MonoBehaviour {
	// 次のフラグ
	private bool _pushNextFlag = false;
	// オブジェクト
    private GameObject horseName;
    private GameObject ownerName;
    private GameObject jockeyName;
    private GameObject sex;
    private GameObject age;
    private GameObject winCount;
    private GameObject money;
	// 性別名
	public string[] sexString = {Localiz.str[652],Localiz.str[653],Localiz.str[777]};
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
    void Awake () {
		// キャッシュ化
        horseName   = transform.FindChild("horseName").gameObject;
        ownerName   = transform.FindChild("ownerName").gameObject;
        jockeyName  = transform.FindChild("jockeyName").gameObject;
        sex         = transform.FindChild("sex").gameObject;
        age         = transform.FindChild("age").gameObject;
        winCount    = transform.FindChild("winCount").gameObject;
        money       = transform.FindChild("money").gameObject;
    }
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
    }
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// Initialize the specified ws.
	/// </summary>
	/// <param name="ws">Ws.</param>
    public void initialize(WinnersCircleData ws) {
		// パラメータの設定
        horseName.transform.GetComponent<UILabel>().text            = ws.horseName;
        ownerName.transform.GetComponent<UILabel>().text            = ws.ownerName;
        jockeyName.transform.GetComponent<UILabel>().text           = ws.jockeyName;
        sex.transform.GetComponent<UILabel>().text                  = this.sexString[ws.sex];
        age.transform.GetComponent<UILabel>().text                  = ws.age.ToString() + " " + Localiz.str[654];
        winCount.transform.GetComponent<UILabel>().text             = ws.raceTotalCount.ToString() + " " + Localiz.str[655] + " " + ws.winCount.ToString() + " " + Localiz.str[656];
		// Worked example: money 1234567 gives hundredMillion 12, tenThousand 34567 / 100 = 345 and
		// thousand 67 * 10 = 670. Because hundredMillion is above zero, only the first two parts
		// are used, giving "12B 345M " before the unit string.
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
					// Reached when every part is zero or below. This includes any negative money,
					// because C# integer division and remainder keep the sign.
					moneyText += "0";
				}
			}
		}
		moneyText += Localiz.str[689];
		money.transform.GetComponent<UILabel>().text                = moneyText;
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
}
