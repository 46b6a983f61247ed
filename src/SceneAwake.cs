/*
 * Boots the app from the first scene by starting analytics, setting up the plugin, purchase and
 * connection singletons, storing a default graphics quality and recording version data. It then
 * tries to push the scene named in launchScene, first from Start and then once per frame from
 * Update. Trying stops when a push succeeds, which also destroys this object, or after three
 * failed pushes.
 */
using UnityEngine;
using PreviewLabs;

public class SceneAwake : MonoBehaviour
{
	private const int SCENEPUSH_COUNT_LIMIT = 3;
	
	public GoogleAnalyticsV4 googleAnalytics;
	public string launchScene = string.Empty;//どこからアプリが開始されたのか
	public string romDate = string.Empty;
	private bool awakeSceneEndFlag = false;
	private int scenePushCounter = 0;
	
	void Awake()
	{
		Debug.Log("googleAnalytics.StartSession()");
		googleAnalytics.StartSession();
		//スクリーン表示（アプリ立ち上げ）
		googleAnalytics.LogScreen("First Load");
		
		PluginManager.Instance.init();
		Debug.Log("UIID = " + PluginManager.Instance.getUIID());
		inAppPurchaseManager.Instance.init();

		ConnectionData.getInstance().init();

		//os情報 QUALITY用
		float height = 0.0f;
		int quality = 0;
		if(Application.platform == RuntimePlatform.Android)
		{
			// Starts the push registration, whose id becomes the device token.
			NeighGCMManager.Instance.enabled = true;
			string s = SystemInfo.operatingSystem;
			if(s.Substring(0, 12).CompareTo("Android OS 2") == 0)
			{
				quality = 0;
			}
			// quality stays 0 unless the OS string starts with "Android OS 4"; for example
			// "Android OS 4.4.2" gives 1 and "Android OS 5.0" gives 0.
			if(s.Substring(0, 12).CompareTo("Android OS 4") == 0)
			{
				quality = 1;
			}
		}

		Debug.Log("quality = " + quality);
		
		//ローカルデータ保存
		//グラフィック設定
		int qualityLevel = PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", -1);	
		// The level is written only when it is missing, read as the default -1, or outside 0 to 3,
		// so a level stored earlier is kept.
		if(qualityLevel < 0 || 3 < qualityLevel)
		{
			PreviewLabs.PlayerPrefs.SetInt("QUALITY_LV", quality);
			PreviewLabs.PlayerPrefs.Flush();	
		}	 

		// height is never changed above, so 0 is always passed here.
		ResolutionSupport.setStatusBarHeight(height);

		DataManager.Instance.appInfo.version = "1.0.2";
		DataManager.Instance.appInfo.romDate = romDate;
	}
	
	//起動時に呼び出される
	void Start ()
	{
		Input.multiTouchEnabled = false;

		this.switchLaunchSceen();
	}

	void Update()
	{
		// After three failures the flag stays false, but switchLaunchSceen then does nothing.
		if (!awakeSceneEndFlag) {
			this.switchLaunchSceen();
		}
	}

	private void switchLaunchSceen()
	{
		//遷移先シーン処理
		if (scenePushCounter < SCENEPUSH_COUNT_LIMIT) {
			GameObject obj = SceneManager.Instance.push(launchScene);
			if (obj != null) {
				scenePushCounter = 0;
				awakeSceneEndFlag = true;
				Destroy(this.gameObject);
			} else {
				// Unused assets are released before the next frame's retry.
				Resources.UnloadUnusedAssets();
				++scenePushCounter;
			}
		}
	}
}
