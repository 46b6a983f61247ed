/*
 * Registers the device for push messaging through an Android Java bridge class and keeps the
 * registration id it gets back. The Instance getter finds or creates a container object named
 * "singleton NeighGCMManager", adds this component to it, puts it under "Managers" when that
 * object exists and keeps it across scene loads. Start gives the bridge this object's name and
 * then starts registration with the application context and sendID. OnRegistered stores the id and
 * copies it into DataManager's app info.
 */
using UnityEngine;

public class NeighGCMManager : MonoBehaviour {

	private string registrationId;

	public string sendID = "YOUR_GCM_SENDER_ID";

	//Android Bridging
	AndroidJavaClass javaClassObject;

    private static NeighGCMManager _Instance = null;
    private static GameObject _Container = null;

    /// <summary>
    /// シングルトン化
    /// </summary>
    public static NeighGCMManager Instance
    {
        get
        {
            if (NeighGCMManager._Instance == null)
            {
                if (NeighGCMManager._Container == null)
                {
                    // A scene object already carrying this name is reused as the container, and a
                    // new component is added to it.
                    NeighGCMManager._Container = GameObject.Find("singleton NeighGCMManager");
                    if (NeighGCMManager._Container == null)
                    {
                        NeighGCMManager._Container = new GameObject();
                        NeighGCMManager._Container.name = "singleton NeighGCMManager";
                    }
                    NeighGCMManager._Instance = NeighGCMManager._Container.AddComponent<NeighGCMManager>();
                }

                // SingletonオブジェクトにManager配下の設定を登録する
                GameObject managersHandle = GameObject.Find("Managers");
                if (managersHandle != null)
                {
                    NeighGCMManager._Container.transform.parent = managersHandle.transform;
                }

                DontDestroyOnLoad(NeighGCMManager._Container);
            }
            return NeighGCMManager._Instance;
        }

        private set
        {
            NeighGCMManager._Instance = value;
        }
    }
    // Use this for initialization
    void Start () {
		AndroidJavaClass javaClassContext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = javaClassContext.GetStatic<AndroidJavaObject>("currentActivity");
		javaClassObject = new AndroidJavaClass("com.cytarex.derbyimpact.GCMUnityPluginBridge");
		javaClassObject.CallStatic("setGameObject", gameObject.name);
		// The application context is passed rather than the current activity.
		javaClassObject.CallStatic("gcmRegistrar", context.Call <AndroidJavaObject> ("getApplicationContext"), sendID);
    }
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy() {
		// The field is still null if Start never ran, so no release call reaches the bridge in
		// that case.
		if (javaClassObject != null) {
			javaClassObject.CallStatic ("releaseGameObject");
		}
	}
	
	public string getRegistrationId() 
	{
		return registrationId;
	}

	public void OnRegistered(string reg) {
		registrationId = reg;
		// The registration id is the device token the session and the take-over send.
		DataManager.Instance.appInfo.deviceToken = reg;
	}	
}
