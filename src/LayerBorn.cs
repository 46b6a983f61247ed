/*
 * Runs the screen for a newly born horse. Start requests the horse data, and recvHorseInfo builds
 * the model, the stable and the first message. Update then drives a step counter, commentStep,
 * which comment callbacks, inputCallBack and next() move forward. The steps show a rank message,
 * open the BornInput naming panel, show the chosen name, offer a social networking panel and open
 * a stabling dialog. The last step either closes the scene or leads to the farm extension or foal
 * web pages. OnDestroy removes the 3D world, the anchors and the social panel, and restores the
 * camera FOV.
 */
using UnityEngine;
using System.Collections;

public class LayerBorn : LayerBase
{
	/// <summary>
	/// The horse id.
	/// </summary>
	public int horseId = -1;
	
	/// <summary>
	/// Registered
	/// </summary>
	public string ownerName = string.Empty;

	/// <summary>
	/// The name of the horse.
	/// </summary>
	public string horseName = string.Empty;

	/// <summary>
	/// Set only when the server sends "1"; it chooses between the extension offer and the foal page
	/// in horseCountOver and callBackHorseCountMax.
	/// </summary>
	bool extensionFlag = false;
	
	/// <summary>
	/// Container under the shared World object. The horse, the stable and the particle effect are
	/// parented here, so OnDestroy removes them all with one Destroy.
	/// </summary>
	GameObject world = null;
	GameObject camera3D = null;
	GameObject panelAnchorBottom = null;
	GameObject panelAnchorUp = null;
	SuperCamera superCamera = null;
	
	GameObject commentObj = null;
	Comment comment = null;

	BornInput input = null;
	GameObject inputObj = null;

	GameObject infoStablingObj = null;
	
	UILabel nameLabel = null;
	
	// 命名者の名前
	string eponym = null;
	
	// 名前を付ける位置
	int eponymPos = -1;

	// 母親の名前
	string motherName = null;
	
	// 父親の名前
	string fatherName = null;
	
	AnimationBase anime = null;

	/// <summary>
	/// Steps 0, 2, 5, 7 and 9 wait for callBackComment, inputCallBack or next() to increment the
	/// counter. Steps 1, 3, 4, 6 and 8 act once and advance themselves. Step 10 decides how the
	/// scene ends, and step 11 is idle.
	/// </summary>
	int commentStep = 0;
	/// <summary>
	/// The result code that BornInput passes through inputCallBack; it stays -1 until then.
	/// </summary>
	int inputRetCode = -1;
	
	/// <summary>
	/// Indexed by status.Sex in the intro text, so only Sex values 0 and 1 are covered.
	/// </summary>
	string[] sexStr = {
		Localiz.str[231],
		Localiz.str[232],
	};

	/// <summary>
	/// Set to the mother's name and used as the subject of the intro text.
	/// </summary>
	string parentName = string.Empty;

	HorseBase.STATUS status = null;

	/// <summary>
	/// These guards make sure the particle effect and the social panel are each created once, even
	/// though Update asks for them every frame.
	/// </summary>
	bool didAddEffect = false;
	bool didAddSNUI = false;
	GameObject socialNetworking = null;
	
	void Awake () {
		camera3D = GameObject.Find("Camera(3D)");
		panelAnchorBottom = transform.FindChild("Anchor(Bottom)").gameObject;
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		
		GameObject o = transform.FindChild("Anchor(Up)/Label(Name)").gameObject;
		nameLabel = o.GetComponent<UILabel>();
	}

	// Use this for initialization
	void Start () {
		// The birthday track is started only when it is not already playing, so a track that is
		// already running keeps going.
		if(SoundManager.getNowBgm() != SoundManager.BGM.BIRTHDAY)
		{
			SoundManager.playBgm(SoundManager.BGM.BIRTHDAY,1);
		}

		// The horse data arrives later in recvHorseInfo; until then status is null, which keeps
		// Update from adding the effect.
		HttpConnectionScriptGetPonyInfo script = new HttpConnectionScriptGetPonyInfo();
		script.initSendData();
		
		HttpConnection.CallBack function = new HttpConnection.CallBack(recvHorseInfo);
		LayerConnection.ConnectionStart(script, function);

		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		
		// 3Dモデル作成用
		GameObject worldObj = GameObject.Find("World");
		// An existing World object and its born child are reused rather than duplicated; either
		// one is created only when it is missing.
		if (worldObj == null) {
			worldObj = new GameObject();
			worldObj.name = "World";
		}
		Transform f = worldObj.transform.FindChild("born");
		if (f == null) {
			world = new GameObject();
			world.name = "born";
			world.transform.parent = worldObj.transform;
		}
		else {
			world = f.gameObject;
		}

		// 背景用のカメラ設定
		camera3D.transform.localPosition = new Vector3(-2.3f, 2.6f, 4.8f);
		camera3D.transform.localEulerAngles = new Vector3(22.0f, 207.0f, 0.0f);
		camera3D.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		superCamera = camera3D.GetComponent<SuperCamera>();
		// The FOV of 40 set here is put back to 60 in OnDestroy.
		superCamera.FOV = 40.0f;
	}
	
	public void recvHorseInfo(HttpConnectionScriptBase script) {
		HttpConnectionScriptGetPonyInfo s = (HttpConnectionScriptGetPonyInfo)script;
		
		this.parentName = s.motherName;

		this.eponym = s.eponym;
		this.eponymPos = s.eponymPos;
		this.motherName = s.motherName;
		this.fatherName = s.fatherName;

		this.ownerName = s.ownerName;

		// Any value other than "1" leaves the flag false.
		if (s.extensionFlag == "1") {
			this.extensionFlag = true;
		}

		// Only the first entry of the horse list is used.
		Hashtable horsehash = s.horse[0] as Hashtable;
		HorseBase horseBase = HorseBase.createHorse(horsehash, world.transform, "HorseBaby", "horseBabyHi");
		GameObject horse = horseBase.gameObject;
		
		this.status = horseBase.Status;
		this.horseId = this.status.Id;

		horse.transform.parent = world.transform;
		horse.transform.localPosition = new Vector3(-4.5f, 0.0f, 1.2f);
		horse.transform.eulerAngles = new Vector3(0, 70, 0);
		horse.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// The horse and the stable below are both put on layer 8.
		horseBase.changeLayer(8);
		
		string naming = string.Empty;
		naming += UtilityProject.SexString[status.Sex];
		naming += Localiz.str[234];
		naming += Localiz.str[233];
		naming += Localiz.str[234];
		naming += UtilityProject.getHorseHairColor(status.hairColor);
		
		nameLabel.text = naming;

		GameObject obj = (GameObject)Object.Instantiate(Resources.Load("prefabs/home/Kyusha"));
		obj.transform.parent = world.transform;
		obj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		obj.transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
		obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		obj.name = "stableModel";
		UtilityFunction.setlayer(obj, 8);

		LightmapSupport.changeLightmap("Kyusha", 4);

		string introText = string.Empty;
		// There are two intro texts: hair colour 8 gets a version without a colour name, and any
		// other value names the colour.
		if (status.hairColor != 8) {
			introText += parentName + Localiz.str[236] + " " + UtilityProject.getHorseHairColor(status.hairColor) +  " " + Localiz.str[237] + " " + sexStr[status.Sex] + " " + Localiz.str[238];
		}
		else {
			introText += parentName + Localiz.str[239] + " " + sexStr[status.Sex] + " " + Localiz.str[240];
		}

		string[] stringData = { introText, string.Empty };
		
		// This comment calls callBackComment when it ends, which moves commentStep from 0 to 1.
		this.commentObj = Comment.start(this.panelAnchorUp, -10.0f, stringData, "common_message_face_2_0", true);
		if (this.commentObj != null) {
			this.commentObj.transform.localPosition = new Vector3(0.0f, 780.0f, -10.0f);
			this.comment = this.commentObj.GetComponent<Comment>();
			this.comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			this.comment.clearBackGround();
			this.comment.setCallBack(this.gameObject, "callBackComment");
		}
		
		// Reset to 0 so that Update waits for the intro comment to finish.
		this.commentStep = 0;

		SoundManager.playSe(SoundManager.SE.HORSE_CHILD_NEIGH, 1.0f);
	}

	void OnDestroy () {
		Destroy(this.gameObject.GetComponent<NewBornParticleEffect>());
		if (socialNetworking != null) {
			Destroy(socialNetworking);
		}
		ResolutionSupport.clearAnchorBottom(this.panelAnchorBottom);
		ResolutionSupport.clearAnchorUp(this.panelAnchorUp);
		// The FOV is restored here, and destroying the world removes the horse, the stable and the
		// effect parented under it.
		this.superCamera.FOV = 60.0f;
		Destroy(this.world);
		this.world = null;
	}

	/// <summary>
	/// Fetches the eponym and its position again, and recvEponymName passes them to the open naming
	/// panel. recvEponymName reads this.input, which is assigned only by createNameInputLayer at
	/// step 4.
	/// </summary>
	public void sceneActivated() {
		HttpConnectionScriptGetEponymName script = new HttpConnectionScriptGetEponymName();
		script.initSendData();

		HttpConnection.CallBack function = new HttpConnection.CallBack(recvEponymName);
		LayerConnection.ConnectionStart(script, function);
	}

	public void recvEponymName(HttpConnectionScriptBase script) {
		HttpConnectionScriptGetEponymName s = (HttpConnectionScriptGetEponymName)script;

		this.eponym = s.eponym;
		this.eponymPos = s.eponymPos;

		this.input.crownName = this.eponym;
		this.input.crownPos = this.eponymPos;
		this.input.sceneActivated();
	}

	void Update () {
		// Runs once, on the first frame after recvHorseInfo sets status. localPosition is set
		// before the parent, so the values act as world coordinates, which Unity keeps when the
		// parent is assigned. The particle colour comes from rankCapacity.
		if (!didAddEffect && status != null) {
			GameObject obj = (GameObject)Object.Instantiate(Resources.Load("prefabs/effects/newBorn/particleEffect"));
			obj.transform.localPosition = new Vector3(-4.3f, 1.8f, 0.7f);
			obj.transform.parent = world.transform;
			obj.name = "newBornParticleEffect";
			NewBornParticleEffect particleEffect = obj.GetComponent <NewBornParticleEffect> ();
			particleEffect.colour = status.rankCapacity;
			didAddEffect = true;
		}
		switch(this.commentStep) {
		case 0:
			break;
		case 1:
			// Step 1, after the intro comment ends, replaces the window with the comment text from
			// getComment. When getComment also returns a rank message, that message is shown in an
			// extra window.
			Destroy(this.commentObj);

			string rankMessage;
			string text = UtilityProject.getComment(status.rankCapacity, out rankMessage);
			string[] stringData = { text, string.Empty };
			
			this.commentObj = Comment.start(this.panelAnchorUp, -10.0f, stringData, "common_message_face_2_0", true);
			if (this.commentObj != null) {
				this.commentObj.transform.localPosition = new Vector3(0.0f, 780.0f, -10.0f);
				this.comment = this.commentObj.GetComponent<Comment>();
				this.comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
				this.comment.clearBackGround();
				this.comment.setCallBack(this.gameObject, "callBackComment");

				if(rankMessage.CompareTo(string.Empty) != 0)
				{
					comment.setWindow(rankMessage, "textures/born/BornAtlasPrefab");
				}
			}
			
			SoundManager.playSe(SoundManager.SE.SKILL_FOUND, 1.0f);
			
			this.commentStep++;
			break;
		case 2:
			break;
		case 3:
			// Step 3 clears the window. Step 4 then opens the naming panel, which reuses this
			// comment window to show the parent names.
			this.comment.resetWindow();
			this.commentStep++;
			break;
		case 4:
			this.createNameInputLayer();
			this.commentStep++;
			break;
		case 5:
			break;
		case 6:
			// Step 6, reached after inputCallBack, shows the chosen name. The step advances only
			// when the comment was created, so a failed Comment.start is tried again on the next
			// frame.
			Destroy(this.commentObj);
			
			string[] stringData2 = { "[00FF00]" + this.status.Name + Localiz.str[241] + " ", string.Empty};

			this.commentObj = Comment.start(this.panelAnchorUp, -10.0f, stringData2, "common_message_face_2_0", true);
			if (this.commentObj != null) {
				this.commentObj.transform.localPosition = new Vector3(0.0f, 780.0f, -10.0f);
				this.comment = this.commentObj.GetComponent<Comment>();
				this.comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
				this.comment.clearBackGround();
				this.comment.setCallBack(this.gameObject, "callBackComment");
				this.commentStep++;
			}
			break;
		case 7:
			// Step 7 waits for the name comment to end. While it waits, the social panel is added
			// unless appleCheckFlag is set, and didAddSNUI keeps it to one instance.
			if (!DataManager.Instance.appInfo.appleCheckFlag) {
				this.instantiateSocialNetworkingUI();
			}
			break;
		case 8:
			Destroy(this.commentObj);
			
			string[] stringData3 = { Localiz.str[808] + " [00FF00]" + this.status.Name + "[FFFFFF] " + Localiz.str[809], string.Empty};
			
			this.commentObj = Comment.start(this.panelAnchorUp, -10.0f, stringData3, "common_message_face_2_0", true);
			if (this.commentObj != null) {
				this.commentObj.transform.localPosition = new Vector3(0.0f, 780.0f, -10.0f);
				this.comment = this.commentObj.GetComponent<Comment>();
				this.comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
				this.comment.clearBackGround();
				this.comment.setCallBack(this.gameObject, "callBackComment");
				this.commentStep++;
			}
			
			// Step 8 also opens the stabling dialog for this horse alongside the new message.
			this.infoStablingObj = DialogInfoStablingImmediate.start(this.gameObject, -300.0f, this.horseId, this.status);
			break;
		case 9:
			break;
		case 10:
			// Codes 0 and -1 close the scene, and any other code goes to horseCountOver; BornInput
			// forwards only 0, -1 and 100. The step then moves to 11, where Update does nothing.
			if (this.inputRetCode == 0 || this.inputRetCode == -1) {
				this.close();
			}
			else {
				this.horseCountOver();
			}

			this.commentStep++;
			
			break;

		case 11:
			break;
		}
	}

	/// <summary>
	/// Instantiate runs BornInput.Awake at once, but its Start runs later, so every field set below
	/// is in place when Start reads it.
	/// </summary>
	void createNameInputLayer() {
		// インプットレイヤ作成
		this.inputObj = Instantiate(Resources.Load("prefabs/layers/layerBorn/parts/BornInput")) as GameObject;
		this.inputObj.transform.parent = this.panelAnchorUp.transform;
		this.inputObj.transform.localPosition = new Vector3(-0.0f, -114.0f, 2.7f);
		this.inputObj.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		this.inputObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		BornInput inputComponent = this.inputObj.GetComponent<BornInput>();
		// The panel shares this comment window and writes the parent names into it.
		inputComponent.comment = this.comment;
		
		inputComponent.sex = this.status.Sex;
		inputComponent.age = UtilityProject.getHorseAge(this.status.Age, 0);
		inputComponent.horseId = horseId;
		inputComponent.parentObj = this.gameObject;
		// BornInput sends its result by SendMessage to this method name on parentObj, so the
		// result lands in inputCallBack.
		inputComponent.callBackName = "inputCallBack";
		inputComponent.breedingCountFlag = true;
		
		inputComponent.crownName = this.eponym;
		inputComponent.crownPos = this.eponymPos;

		inputComponent.motherName = this.motherName;
		inputComponent.fatherName = this.fatherName;
		
		this.input = inputComponent;
	}

	public void close() {
		SceneManager.Instance.changeScenePopWithEnable(true, true);
	}
	
	/// <summary>
	/// Registered as the end callback of each comment window, so finishing a message advances the
	/// step.
	/// </summary>
	public void callBackComment() {
		this.commentStep++;
	}

	/// <summary>
	/// Removes the naming panel if it is still present and rewrites the current comment. The
	/// comment's end callback becomes callBackHorseCountMax instead of callBackComment, so
	/// commentStep stays at 11 from here on.
	/// </summary>
	void horseCountOver() {

		if (this.inputObj != null) {
			GameObject.Destroy(this.inputObj);
			this.inputObj = null;
		}


		ArrayList arr = new ArrayList();
		if (this.extensionFlag) {
			arr.Add(Localiz.str[242]);
		}
		else {
			arr.Add(Localiz.str[243]);
			arr.Add(string.Empty);
		}
		
		string[] stringData = (string[])arr.ToArray(typeof(string));
		this.comment.setText(stringData);
		this.comment.resetCursor();
		this.comment.resetTouch();
		this.comment.setCallBack(this.gameObject, "callBackHorseCountMax");
	}

	/// <summary>
	/// With the extension flag set, the player is offered the farm extension page. Otherwise, or
	/// after declining that offer, the foal web page opens.
	/// </summary>
	void callBackHorseCountMax() {
		if (this.extensionFlag) {
			Dialog.start(this.gameObject, -150.0f, Dialog.STYLE.OK_NG, Localiz.str[244], "callBackExtensionDialog", null);
		}
		else {
			this.callFoalWebView();
		}
	}
	
	void callBackExtensionDialog(Dialog.BUTTON ret) {
		if (ret == Dialog.BUTTON.YES) {
			// 拡張ページへ移行
			DataManager.Instance.webView.titlName = Localiz.str[245];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "extension/farm";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;

			SceneManager.Instance.pop();
			SceneManager.Instance.push("sceneWebView");
		}
		else {
			this.callFoalWebView();
		}
	}

	void callFoalWebView() {
		DataManager.Instance.webView.titlName = Localiz.str[246];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "horse/foal";
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = true;

		SceneManager.Instance.pop();
		SceneManager.Instance.push("sceneWebView");
	}
	
	/// <summary>
	/// BornInput calls this by SendMessage with 0, -1 or 100. It copies the name into status and
	/// destroys the panel. It then shows a name bar built from status and clears the placeholder
	/// label, and the increment moves step 5 to step 6.
	/// </summary>
	void inputCallBack(int retCode) {
		this.inputRetCode = retCode;
		
		BornInput inputComponent = inputObj.GetComponent< BornInput >();
		// status.Name has to be set before setStatus and before step 6, because both read it.
		this.status.Name = inputComponent.horseName;
		this.horseName = inputComponent.horseName;

		Destroy(this.inputObj);
		this.inputObj = null;
		
		GameObject nameBarObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonHorseNameBar"));
		nameBarObj.transform.parent = this.panelAnchorUp.transform;
		nameBarObj.transform.localPosition = new Vector3(0.0f, 290.0f, -10.0f);
		nameBarObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		nameBarObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		HorseNameBar nameBarComponent = nameBarObj.GetComponent< HorseNameBar >();
		nameBarComponent.setStatus(this.status);

		this.nameLabel.text = string.Empty;
		
		this.commentStep++;
	}

	void instantiateSocialNetworkingUI()
	{
		if (!didAddSNUI) {
			this.socialNetworking = Instantiate(Resources.Load("prefabs/Common/socialNetworkingUI")) as GameObject;
			this.socialNetworking.name = "socialNetworkingUI";
			this.socialNetworking.transform.parent = panelAnchorBottom.transform;
			this.socialNetworking.transform.localPosition = new Vector3(0f,  -275f, -100f);
			this.socialNetworking.transform.localScale = Vector3.one;
			SNManager snm = this.socialNetworking.AddComponent<SNManager>();
			snm.type = SNManager.SN_NEW_BORN;
			didAddSNUI = true;
		}
	}

	/// <summary>
	/// Lets other objects advance the step in the same way that callBackComment does.
	/// </summary>
	public void next() {
		this.commentStep++;
	}
}
