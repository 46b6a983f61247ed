/*
 * Holds game-wide data in one persistent MonoBehaviour: app information, a calendar, training
 * settings, WebView options, and event and farm flags. Each of these is a nested class that sets
 * its own defaults. The first instance creates them in Awake and survives scene loads, while later
 * instances destroy themselves. Instance finds or creates the singleton object and parents it
 * under a Managers object when present.
 */
using UnityEngine;
using System;
using System.Collections;

//GameObjectにアタッチして使ってもいいかもしれません。
public class DataManager : MonoBehaviour
{
	//共通　AplicationData
	public AppInfo		appInfo;
	public Calender		calender;

	public Training		training;

	//WebView用
	public WebView		webView;

	public EventInfo	eventInfo;

	public FarmInfo		farmInfo;

	public int			touchGuardCount;

	//チュートリアル用
	public int			tutorialStep = 0;


	private static DataManager _Instance;
	private static GameObject _Container;

	public string	lightmapName = string.Empty;

	public int online_race_type;
	public bool longLoadingFlag;

	public ArrayList	infoStableList; //厩舎データ表示
	public int	facebookInviteOpenFlag = 0;  //Facebook招待画面開いたかのフラグ

	void Awake()
	{
		if (_Instance == null)
		{
			// Sub-objects are created only for the first instance, so a destroyed duplicate never
			// replaces them.
			appInfo		= new AppInfo();
			calender	= new Calender();
			training	= new Training();

			webView  = new WebView();
			webView.init();

			eventInfo	= new EventInfo();
			farmInfo	= new FarmInfo();

			touchGuardCount = 0;

			tutorialStep = 0;

			longLoadingFlag = false;

			infoStableList	= new ArrayList();

			_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			UtilityFunction.debugLog("DataManager::Arake() Destroy");
			Destroy(gameObject);
		}
	}

	public static DataManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				if (_Container == null)
				{
					// An object with the singleton name already in the scene is reused before a
					// new one is made.
					_Container = GameObject.Find("singleton DataManager");
					if (_Container == null)
					{
						UtilityFunction.debugLog("DataManager new!");
						_Container = new GameObject();
						_Container.name = "singleton DataManager";
					}
					_Instance = _Container.AddComponent<DataManager>();
				}
				GameObject obj = GameObject.Find("Managers");
				if (obj != null)
				{
					_Container.transform.parent = obj.transform;
				}
				else
				{
					UtilityFunction.debugLog("DataManager no manager!");
				}
				DontDestroyOnLoad(_Container);
			}

			return	_Instance;
		}
		
		private set { _Instance = value; }
	}

	//共通AppInformationデータ
	public class AppInfo
	{
		public string	version;
		public string	romDate;
		public string	serverDate;
		public DateTime recvDate;
		public string	deviceToken;

		public int		restActionCount;
		public bool		homeUpdateFlag = false;

		public bool appleCheckFlag;

		public bool informationFlag = true;

		public AppInfo()
		{
			init();
		}

		/// <summary>
		/// serverDate, recvDate and appleCheckFlag are left as they were.
		/// </summary>
		public void init()
		{
			version		= string.Empty;
			romDate		= string.Empty;
			deviceToken = string.Empty;
			restActionCount	= 0;
			homeUpdateFlag	= false;
			informationFlag = true;
		}
	}

	//カレンダー
	public class Calender
	{
		public int	year;
		public int	month;
		public int	week;
		public int	date;

		public Calender()
		{
			init();
		}

		public void	init()
		{
			year	= 1;
			month	= 1;
			week	= 1;
			date	= 0;
		}

		/// <summary>
		/// Splits a running week count into 48-week years of twelve 4-week months, all 1-based;
		/// e.g. 53 gives year 2, then 53%48 = 5, so month 5/4+1 = 2 and week 5%4+1 = 2.
		/// </summary>
		public void	setDate(int date)
		{
			year	= ((date)/48) + 1;
			month	= ((date)%48/4) + 1;
			week	= ((date)%48%4) + 1;
			this.date = date;
		}
	}

	//本番データ
	public class Training
	{
		public	string[]	secretaryComment;

		public	int	menuCount;

		public Training()
		{
			init();
		}

		public void	init()
		{
			secretaryComment = null;

			menuCount = 2;
		}
	}

	//便利なWebView用
	public class WebView
	{
		public	string	titlName;
		public	string	apps;
		public	string	page;

		public	string	pageTutorial;

		public	bool	buttonClose;
		public delegate void ButtonCloseCallBack();
		public	ButtonCloseCallBack	buttonCloseCallBack;

		public	bool	buttonBack;
		public delegate void ButtonBackCallBack();
		public	ButtonBackCallBack	buttonBackCallBack;
		
		public bool		buttonReload;
		
		public bool			cookie;

		public	string	sceneChangeArg;

		public	TYPE	type;

		public	bool	tutorialSuccess;
		public	bool	tutorialFlag;

		public delegate void CallBack(string result);
		public	CallBack	callBack;

		public	bool	fullscreenFlag;
		
		public	bool	socialNetworkFlag;
		
		// POST送信時に使用するデータ
		public	string	postData;

		public WebView()
		{
			init();
		}

		/// <summary>
		/// Resets page settings to defaults, with buttonReload, cookie and tutorialSuccess starting
		/// true; the callbacks and tutorialFlag keep their current values.
		/// </summary>
		public void	init()
		{
			titlName	= string.Empty;
			apps		= string.Empty;
			page		= string.Empty;
			pageTutorial= string.Empty;

			buttonClose = false;

			buttonBack = false;
			
			buttonReload = true;

			tutorialSuccess = true;

			cookie	= true;

			fullscreenFlag = false;

			sceneChangeArg = "0";

			type	= TYPE.NORMAL;

			postData = string.Empty;
			
			socialNetworkFlag = false;
		}

		public enum TYPE
		{
			NORMAL	= 0,
			RED		= 1,
		}
	}

	public class	EventInfo
	{
		public int isOpenedEvent = 1;
	}


	public class FarmInfo
	{
		public bool tutorialAllLoad;
	}
}
