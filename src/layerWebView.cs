using UnityEngine;
using System.Collections;

/// <summary>
/// The web-view layer that SceneWebView pushes (layerWebView/layerWebView): shows the page that
/// DataManager.webView names, with its title and the buttons it asks for. A message from the page
/// that is a JSON object with "scene" opens that scene over the web view, its "arg" (a string as
/// it is, else its JSON text) left in webView.sceneChangeArg; any other message goes to
/// webView.callBack.
/// </summary>
public class layerWebView : LayerBase
{
	public WebViewObject webViewObject;
	public UILabel titleLabel;
	public GameObject buttonClose;
	public GameObject buttonBack;
	public GameObject buttonReload;
	public GameObject nowLoading;

	private DataManager.WebView setting;

	public WebViewObject getWebViewObject()
	{
		return webViewObject;
	}

	void Start()
	{
		setting = DataManager.Instance.webView;
		titleLabel.text = setting.titlName;
		buttonClose.SetActive(setting.buttonClose);
		buttonBack.SetActive(setting.buttonBack);
		buttonReload.SetActive(setting.buttonReload);
		webViewObject.Init(pageMessage);
		pushButtonReload();
	}

	void Update()
	{
		// layerWebViewNowLoading runs while the page loads.
		if (nowLoading.activeSelf != webViewObject.isLoading) {
			nowLoading.SetActive(webViewObject.isLoading);
		}
	}

	private void pageMessage(string message)
	{
		JSONObject json = new JSONObject(message);
		JSONObject scene = json.type == JSONObject.Type.OBJECT ? json.GetField("scene") : null;
		if (scene) {
			JSONObject arg = json.GetField("arg");
			setting.sceneChangeArg = !arg ? "0" : arg.type == JSONObject.Type.STRING ? arg.str : arg.print();
			GameObject opened = SceneManager.Instance.push(scene.str);
			// The training scene gets the horse whose record is the arg, and the tutorial flag.
			SceneTraining training = opened != null ? opened.GetComponent<SceneTraining>() : null;
			if (training != null) {
				Hashtable horse = new Hashtable();
				for (int i = 0; arg != null && i < arg.Count; i++) {
					horse[arg.keys[i]] = arg[i].str;
				}
				training.setMyHorseId(HorseBase.getStatus(horse));
				training.setTutorialFlag(setting.tutorialFlag);
			}
		} else if (setting.callBack != null) {
			setting.callBack(message);
		}
	}

	void pushButtonClose()
	{
		SoundManager.playSe(SoundManager.SE.CLOSE, 1.0f);
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		if (setting.buttonCloseCallBack != null) {
			setting.buttonCloseCallBack();
		}
	}

	void pushButtonBack()
	{
		SoundManager.playSe(SoundManager.SE.CANCEL, 1.0f);
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		if (setting.buttonBackCallBack != null) {
			setting.buttonBackCallBack();
		}
	}

	void pushButtonReload()
	{
		nowLoading.SetActive(true);
		webViewObject.LoadURL(UtilityFunction.makeURL(setting.apps, setting.page), setting.postData);
	}

	// SceneWebView sends these by SendMessage: the page hides while a scene covers it.
	void sceneActivated()
	{
		webViewObject.SetVisibility(true);
	}

	void sceneInterrupted()
	{
		webViewObject.SetVisibility(false);
	}
}
