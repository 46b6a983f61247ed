/*
 * Drives a naming panel. It fills a label with a random two-word name built from adjective and
 * noun lists loaded from a text asset, and can put crownName in one of the two slots. The player
 * can reroll the name, edit it or confirm it. Confirming checks the text locally, asks for
 * confirmation in a dialog, then sends the id, name and breeding flag to the server. The reply is
 * either forwarded to parentObj by SendMessage under callBackName or shown as an error dialog. The
 * creator sets the public fields before Start, which reads sex, age, crownName and the parent
 * names.
 */
using UnityEngine;
using System.Collections;

public class BornInput : MonoBehaviour {
	private UILabel inputLabel;
	private UILabel crownNameLabel;

	[HideInInspector]
	public GameObject parentObj;
	[HideInInspector]
	public int crownPos;
	
	public string callBackName = string.Empty;
	public bool breedingCountFlag = true;
	
	[HideInInspector]
	public string crownName = string.Empty;

	[HideInInspector]
	public string motherName = string.Empty;
	[HideInInspector]
	public string fatherName = string.Empty;

	[HideInInspector]
	public int sex;
	[HideInInspector]
	public int age;
	[HideInInspector]
	public int horseId = -1;
	[HideInInspector]
	public string horseName = string.Empty;
	
	[HideInInspector]
	public Comment comment;

	ArrayList nameBoth = new ArrayList();
	ArrayList nameAdjective = new ArrayList();
	ArrayList nameNouns = new ArrayList();
	
	ArrayList nameMale = new ArrayList();
	ArrayList nameFemale = new ArrayList();
	
	void Awake() {
		// Awake runs inside Instantiate, before the creating layer assigns crownName, so this
		// reset cannot wipe a value that layer sets.
		this.crownName = string.Empty;
		// The lock is raised here and in sceneActivated. It is dropped in OnDestroy and in
		// pushButtonChange before the web view is pushed, so it is held while this panel is
		// showing.
		ResolutionSupport.Instance().updateLock = true;
		ResolutionSupport.Instance().updateLockWait = 1;
	}

	// Use this for initialization
	void Start () {
		Transform tran = transform.FindChild("Input");
		GameObject o = tran.FindChild("Label").gameObject;
		inputLabel = o.GetComponent<UILabel>();

		GameObject cn = this.transform.FindChild("Label(CrownName)").gameObject;
		crownNameLabel = cn.GetComponent<UILabel>();

		// 形容詞と名詞データ取得
		UnityEngine.Object nameAsset = Resources.Load("text/HorseRandomName");
		// Line endings are normalised to LF so that the split below leaves no trailing CR in the
		// last column.
		string str = System.Text.RegularExpressions.Regex.Replace(((TextAsset)nameAsset).text, "\\r\\n", "\n");
		string[] lines = str.Split(new char[]{'\n'});
		foreach(string line in lines) {
			string[] items = line.Split(new char[]{','});
			// Only rows with at least three columns, an empty first column and a type of A or N
			// are kept, with the word in the third column; for example the row ",N,word" adds word
			// to the nouns.
			if (items.Length >= 3) {
				if (items[1].CompareTo(string.Empty) != 0) {
					if (items[0].CompareTo(string.Empty) == 0) {
						if(items[1].CompareTo("A") == 0) {
							this.nameAdjective.Add(items[2]);
						}
						else if(items[1].CompareTo("N") == 0) {
							this.nameNouns.Add(items[2]);
						}
					}
				}
			}
		}

		// The lists have to be filled first, because makeRandomName picks random indexes from
		// them.
		this.inputLabel.text = makeRandomName(this.sex);

		GameObject o2 = this.transform.FindChild("Label(Sex)").gameObject;
		UILabel label2 = o2.GetComponent<UILabel>();
		label2.text = UtilityProject.SexString[this.sex] + " " + this.age.ToString() + " " + Localiz.str[249];

		if (this.crownName.CompareTo(string.Empty) == 0) {
			crownNameLabel.text = Localiz.str[250];
		}
		else {
			crownNameLabel.text = this.crownName;
		}

		if (this.comment != null) {
			string[] stringData = { Localiz.str[251] + " " + this.fatherName + Localiz.str[252] + " " + this.motherName };
			this.comment.setText(stringData);
			this.comment.resetWindow();
			this.comment.clearCursor();
		}
	}

	void OnDestroy() {
		ResolutionSupport.Instance().updateLock = false;
	}

	// Update is called once per frame
	void Update () {
	}

	public void sceneActivated() {
		ResolutionSupport.Instance().updateLock = true;
		ResolutionSupport.Instance().updateLockWait = 1;

		if (this.crownName.CompareTo(string.Empty) == 0) {
			crownNameLabel.text = Localiz.str[253];
		}
		else {
			crownNameLabel.text = this.crownName;
		}
	}
	
	public void pushButtonChange() {
		SoundManager.playSe(SoundManager.SE.OK, 1.0f);
		
		ResolutionSupport.Instance().updateLock = false;
		DataManager.Instance.webView.titlName = Localiz.str[254];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "status/ownernamechange";
		DataManager.Instance.webView.buttonClose = true;
		DataManager.Instance.webView.buttonBack = false;
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");	
	}
	
	public void pushButtonOK() {
		SoundManager.playSe(SoundManager.SE.OK, 1.0f);
		
		bool namingFlag = true;
		
		System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Localiz.str[255]);
		int len = this.inputLabel.text.Length;
		for(int i = 0; i < len; i++) {
			// A name is rejected if any character falls outside the range 0x00 to 0xFF, so only
			// single-byte characters pass.
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(this.inputLabel.text[i].ToString(), "[^\\x00-\\xff]");
			if(m.Success) {
				namingFlag = false;
			}
		}
		
		// The length must be 2 to 20 characters inclusive; for example "Ab" passes and a
		// 21-character name fails.
		if (this.inputLabel.text.Length < 2 || this.inputLabel.text.Length > 20) {
			namingFlag = false;
		}
		
		if (namingFlag) {
			this.horseName = this.inputLabel.text;
			// The accepted name is stored in horseName, and the server check waits for the YES
			// button in playerCheckCallBack.
			Dialog.start(this.gameObject, -150.0f, Dialog.STYLE.OK_NG, Localiz.str[256] + this.horseName + Localiz.str[257], "playerCheckCallBack", null);
		}
		else {
			Dialog.start(this.gameObject, -150.0f, Dialog.STYLE.OK, Localiz.str[258], string.Empty, null);
		}	
	}
	
	public void pushButtonRandom() {
		SoundManager.playSe(SoundManager.SE.OK, 1.0f);
		
		this.inputLabel.text = makeRandomName(this.sex);
	}

	void playerCheckCallBack(Dialog.BUTTON ret) {
		if (ret == Dialog.BUTTON.YES) {
			HttpConnectionScriptPonyName script = new HttpConnectionScriptPonyName();
			// Sends the horse id, the label text and the breeding flag; the reply arrives in
			// checkHorseNameCallBack.
			script.initSendData(this.horseId, this.inputLabel.text, this.breedingCountFlag);
			
			HttpConnection.CallBack function = new HttpConnection.CallBack(checkHorseNameCallBack);
			LayerConnection.ConnectionStart(script, function);
		}
	}
	
	/// <summary>
	/// Builds the name from two slots joined by a space. crown selects the slot that holds
	/// crownName: -1 when crownName is empty, a random 0 or 1 when crownPos is 2, and crownPos
	/// otherwise. Without a crown the result is an adjective then a noun. Crown 0 gives crownName
	/// then a noun, and crown 1 gives an adjective then crownName.
	/// </summary>
	string makeRandomName(int sex) {
		int adjectiveMax = this.nameAdjective.Count;
		int nounsMax = this.nameNouns.Count;
		
		// The 26-letter seed is longer than 20 characters, so the loop runs at least once.
		string randomName = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		// loop reaches -1 after 101 passes, which ends the retries; a name that is still over 20
		// characters is then replaced by a fixed localised text.
		int loop = 100;
		while(randomName.Length > 20) {

			int crown = -1;

			if (this.crownName.Length > 0) {
				if (this.crownPos == 2) {
					crown = Random.Range(0, 2);
				}
				else {
					crown = this.crownPos;
				}
			}

			randomName = string.Empty;
			for(int j = 0; j < 2; j++) {

				if (crown == j) {
					randomName += this.crownName;
				}
				else if (crown == 0 || j == 1 && crown == -1) {
					int n = Random.Range(0, nounsMax);
					randomName += (string)(this.nameNouns[n]);
				}
				else if (crown == 1 || j == 0 && crown == -1) {
					int n = Random.Range(0, adjectiveMax);
					randomName += (string)(this.nameAdjective[n]);
				}

				if (j == 0) {
					randomName += " ";
				}
			}
			
			loop--;
			if (loop < 0) {
				break;
			}
		}
		
		if (randomName.Length > 20) {
			randomName = Localiz.str[259];
		}


		return randomName;
	}

	/// <summary>
	/// The new crownName is used by the next reroll.
	/// </summary>
	public void setCrownName(string name) {
		this.crownNameLabel.text = name;
		this.crownName = name;
	}

	public string getInputName(){
		return this.inputLabel.text;
	}

	/// <summary>
	/// Results 0, -1 and 100 are forwarded as resultNo to parentObj. Any other code keeps the panel
	/// open and shows a message dialog: 1 and 2 share one text, and unknown codes use a default
	/// text.
	/// </summary>
	public void checkHorseNameCallBack(HttpConnectionScriptBase script) {
		HttpConnectionScriptPonyName s = (HttpConnectionScriptPonyName)script;

		if (s.resultNo == 0 || s.resultNo == -1) {
			this.parentObj.SendMessage(this.callBackName, s.resultNo);
		}
		else if (s.resultNo == 100) {
			this.parentObj.SendMessage(this.callBackName, s.resultNo);
		}
		else {
			string message = string.Empty;
			
			switch(s.resultNo) {
			case 1:
			case 2:
				message = Localiz.str[260];
				break;
			case 3:
				message = Localiz.str[262];
				break;
			case 4:
				message = Localiz.str[263];
				break;
			case 5:
				message = Localiz.str[264];
				break;
			default:
				message = Localiz.str[265];
				break;
			}		
				
			Dialog.start(this.gameObject, -20.0f, Dialog.STYLE.OK, message, null, null);
		}
	}
}
