/*
 * Downloads and caches asset bundles from a resource server. Each bundle URL is built from a
 * key-to-file table, the platform and a resource version, and loaded bundles reach callers through
 * coroutines. The load coroutine writes to a single shared slot, the asset field, so users take
 * turns through useFlag and step the load iterator by hand until loadFlag drops. useTable also
 * keeps two requests for the same key from running at once. Uncached keys take the queued path and
 * cached ones the parallel path; any download error shows a dialog whose callback returns to the
 * title scene.
 */
using UnityEngine;
using System.Collections;
using System.IO; // FileChk用

using System.Collections.Generic;
using System.Security.Cryptography;

public class AssetBundleManager : MonoBehaviour
{
	public static class STATE { public const int LOADED = 2; }
	const string RESOURCE_ASSETBUNDLE_VER_3_5 = "";
	const string RESOURCE_ASSETBUNDLE_VER_4_2 = "2";
	const string RESOURCE_ASSETBUNDLE_VER_4_6 = "3";

	/// <summary>
	/// The current version string is used in the URL path and, parsed as an int, as the cache
	/// version for LoadFromCacheOrDownload; "3" gives cache version 3.
	/// </summary>
	const string RESOURCE_ASSETBUNDLE_VER_NOW = RESOURCE_ASSETBUNDLE_VER_4_6;

	/// <summary>
	/// Maps each older URL version string to the cache version number that checkExistOldCache looks
	/// for; both entries use 0.
	/// </summary>
	private Dictionary<string, int> oldVersionList = new Dictionary<string, int> {
		{ RESOURCE_ASSETBUNDLE_VER_3_5, 0 },
		{ RESOURCE_ASSETBUNDLE_VER_4_2, 0 }
	};

	private static AssetBundleManager _Instance;
	private static GameObject _Container;

	/// <summary>
	/// Key-to-file-name table filled by setTable; every URL is built from it, and
	/// checkExistOldCache walks all its keys.
	/// </summary>
	private Hashtable fileTable = new Hashtable();

	/// <summary>
	/// True from getLoadIterator until load finishes; callers step the iterator while it stays
	/// true.
	/// </summary>
	public volatile bool loadFlag;
	/// <summary>
	/// Single slot for the bundle produced by load, read through getAssetBundle, so it only holds a
	/// meaningful value for the caller holding useFlag.
	/// </summary>
	private AssetBundle asset;
	public string lastError = null;

	public volatile bool useFlag;
	/// <summary>
	/// Keys left in the current preLoad run; 0 once the run ends or fails.
	/// </summary>
	public volatile int preLoadCount;
	public volatile int residentState;


	//リソース参照用
	public GameObject commonItemAtlas;

	/// <summary>
	/// Keys with a request in flight in loadAssetBundleParallel or loadAssetBundleQueue; a second
	/// request for the same key waits until the first removes it.
	/// </summary>
	public volatile Hashtable useTable = new Hashtable();

	private	object	lockFlag = new object();

	private string ListCacheFileName = Application.persistentDataPath + "/AssetBundleList.txt";

	void Awake()
	{
		// A second manager arriving with a later scene destroys itself, leaving the first one in
		// charge.
		if (_Instance == null)
		{
			_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public static AssetBundleManager Instance
	{
		get
		{
			// Created lazily; AddComponent runs Awake, which also records the instance, and the
			// object is parented under a Managers object when one exists.
			if (_Instance == null)
			{
				_Container = new GameObject();
				_Container.name = "singleton AssetBundleManager";
				_Instance = _Container.AddComponent<AssetBundleManager>();
				GameObject obj = GameObject.Find("Managers");
				if (obj != null)
				{
					_Container.transform.parent = obj.transform;
				}
				DontDestroyOnLoad(_Container);
			}
			return _Instance;
		}
		private set { _Instance = value; }
	}

	public void clearTable()
	{
		fileTable.Clear();
	}

	public void setTable(string key, string fileName)
	{
		// Hashtable.Add throws on a key already present, so the table must be cleared before it is
		// filled again.
		fileTable.Add(key, fileName);
	}

	public string getFileName(string key)
	{
		// A missing key yields null after logging; the URL built from it then has nothing between
		// the folder and the extension.
		string value = fileTable[key] as string;
		if (value == null)
		{
			UtilityFunction.errorLog("[error]AssetBundle no key = " + key);
		}

		return	value;
	}

	// AssetBundle参照用バージョン取得
	public static int getCurrentResourceAssetBundleVersion()
	{
		return int.Parse( RESOURCE_ASSETBUNDLE_VER_NOW );
	}

	//1つのAssetBundleを非同期で取得
	private IEnumerator load(string key)
	{
		//Cachingに使用が終了するまで待機
		while (!Caching.ready)
		{
			yield	return	0;
		}

		// asset is reset first so a failed or empty download leaves getAssetBundle returning null.
		asset = null;
		string strPath = makeAssetBundleFileName(key);

		Debug.Log(" === " + strPath);

		WWW www = WWW.LoadFromCacheOrDownload(strPath, getCurrentResourceAssetBundleVersion());

		// Waits until finished or failed; this coroutine only advances when its caller calls
		// MoveNext.
		while (!www.isDone && www.error == null)
		{
			yield	return	0;
		}

		if (www.error != null)
		{
			UtilityFunction.debugLog("[error]AssetBundle error = " + www.error + "   url = " + strPath);
			errorDialog();
		}
		else
		if (www.assetBundle != null)
		{
			asset = www.assetBundle;
		}

		www.Dispose();

		// Cleared last so the caller's stepping loop stops only after asset has been set.
		loadFlag = false;
	}

	public IEnumerator getLoadIterator(string key)
	{
		// Set before the iterator is handed out, so a caller's loop that steps while loadFlag is
		// true runs at least once; load's body starts only on the first MoveNext.
		loadFlag = true;
		return	Instance.load(key);
	}

	public void release(AssetBundle asset)
	{
		// Unload(false) frees the bundle but keeps objects already loaded from it alive.
		asset.Unload(false);
	}

	public AssetBundle getAssetBundle()
	{
		return	asset;
	}

	public void preLoad(ArrayList list)
	{
		lastError = null;
		StartCoroutine("preloadExecution", list);
	}

	private IEnumerator preloadExecution(ArrayList list)
	{
		// Counts down once per key, cached or not; with three keys of which two are cached, it
		// still reaches 0 after the third.
		preLoadCount = list.Count;

		foreach(string key in list)
		{
			if ( isCached(key) == false )
			{
				//Cachingに使用が終了するまで待機
				while (!Caching.ready)
				{
					yield	return	0;
				}

				//AssetBundleの生成
				string strPath = makeAssetBundleFileName(key);

				WWW www = WWW.LoadFromCacheOrDownload(strPath, getCurrentResourceAssetBundleVersion());

				while (!www.isDone && www.error == null)
				{
					yield	return	0;
				}

				if (www.error != null)
				{
					UtilityFunction.debugLog("[error]AssetBundle error = " + www.error + "   url = " + strPath);
					lastError = www.error;
					// Zeroing the count makes the decrement below take it to -1 and end the loop
					// after this key; the final reset returns it to 0.
					preLoadCount = 0;
					errorDialog();
				}
				else
				if (www.assetBundle != null)
				{
					// The bundle is only wanted in the cache here, so it is unloaded at once.
					www.assetBundle.Unload(false);
				}

				www.Dispose();
			}

			preLoadCount--;
			if (preLoadCount <= 0)	break;
		}
		preLoadCount = 0;
	}

	//無名AssetBundleファイル名作成
	public string makeAssetBundleFileName(string key, string  verStr = RESOURCE_ASSETBUNDLE_VER_NOW)
	{
		string filename = string.Empty;
		filename =  "https://" + ConnectionData.getInstance().getResourceBaseDomein() + "/assetbundle/";
		if (Application.platform == RuntimePlatform.Android)
		{
			filename += "and"+ verStr + "/and";
		}
		else
		{
			filename += "ios"+ verStr + "/ios";
		}

		filename += getFileName(key);
		// An empty version string selects the .unity3d extension, any other the .assetbundle one.
		if ( verStr == string.Empty )
		{
			filename	+= ".unity3d";
		}
		else
		{
			filename	+= ".assetbundle";
		}

		return	filename;
	}

	public void clearCache()
	{
		Debug.Log("AssetBundle clearCache()");
		Caching.CleanCache();
	}

	//キャッシュされているかをbool型で返す。
	public bool isCached(string key)
	{
		string strPath = makeAssetBundleFileName(key);
		// Checks only the current version; copies cached under older versions are found by
		// checkExistOldCache.
		bool result = Caching.IsVersionCached(strPath, getCurrentResourceAssetBundleVersion());
	return	result;
	}

	/// <summary>
	/// キャッシュされているかをbool型で返す。  自作バージョンもチェック
	/// </summary>
	public bool checkExistOldCache() {
		bool result = false;
		// Tries every old version against every table key and stops at the first cached hit; an
		// empty fileTable gives false.
		foreach(KeyValuePair<string, int> dic in oldVersionList) {
			string oldVer = dic.Key;
			int ver = dic.Value;
			foreach( DictionaryEntry data in fileTable) {
				string strPath = makeAssetBundleFileName( (string)data.Key, oldVer );
				result = Caching.IsVersionCached(strPath, ver);
				if(result) break;
			}
			if(result) break;
		}
		return result;
	}


	//常駐で使用するリソースのロード
	public void loadResidentResource()
	{
		residentState = 1;

		StartCoroutine("residentExecution");
	}

	private IEnumerator residentExecution()
	{
		SceneManager.Instance.nowLoadingStart();

		Debug.Log(" residentExecution start");

		//load中は待機
		while (Instance.useFlag)	yield	return	0;

		// Holds the shared load slot through both the download and reading the prefab.
		Instance.useFlag = true;

		IEnumerator iterator = Instance.getLoadIterator("commonItemAtlas");
		while (Instance.loadFlag)
		{
			// Steps the load coroutine by hand, one step per frame, until it clears loadFlag.
			iterator.MoveNext();
			yield	return	0;
		}
		AssetBundle asset = Instance.getAssetBundle();
		if (asset != null)
		{
			// The prefab is read out before release, and Unload(false) leaves commonItemAtlas
			// valid afterwards.
			GameObject obj = (GameObject)asset.Load("commonItemAtlas", typeof(GameObject));
			commonItemAtlas = obj;

			Instance.release(asset);
		}

		Instance.useFlag = false;

		SceneManager.Instance.nowLoadingEnd();

		Debug.Log(" residentExecution end");

		residentState = STATE.LOADED;
	}


	public void loadAssetBundle(string key, ArrayList paraList, GameObject target, string funcName)
	{
		// Packed in the order key, target, funcName, paraList, which both loaders unpack by index
		// 0 to 3.
		ArrayList args = new ArrayList();
		args.Add(key);
		args.Add(target);
		args.Add(funcName);
		args.Add(paraList);

		// Cached bundles take the parallel path, which does not wait for useFlag; uncached ones
		// wait their turn on the queued path.
		if(isCached(key))
		{
			StartCoroutine("loadAssetBundleParallel", args);
		}
		else
		{
			StartCoroutine("loadAssetBundleQueue", args);
		}
	}

	//キャッシュ済みのファイルを読む場合を想定
	public IEnumerator loadAssetBundleParallel(ArrayList paraList)
	{
		string			key      = (string)paraList[0];
		GameObject		target   = (GameObject)paraList[1];
		string			funcName = (string)paraList[2];
		ArrayList		arg		 = (ArrayList)paraList[3];

		bool keyState = true;
		// Claims the key in useTable, retrying each frame while another request holds it; break
		// leaves as soon as the key is added.
		while (keyState)
		{
			lock (lockFlag) {
				keyState = useTable.ContainsKey(key);
				if (keyState == false)
				{
					useTable.Add(key, 0);
					break;
				}
			}

			yield	return	0;
		}

		//Cachingに使用が終了するまで待機
		while (!Caching.ready)
		{
			yield	return	0;
		}

		//AssetBundleの生成
		string strPath = Instance.makeAssetBundleFileName(key);
		// Uses its own WWW rather than the shared load/asset pair, so it needs no useFlag.
		WWW www = WWW.LoadFromCacheOrDownload(strPath, getCurrentResourceAssetBundleVersion());

		while (!www.isDone && www.error == null)
		{
			yield	return	0;
		}

		if (www.error != null)
		{
			UtilityFunction.debugLog("[error]AssetBundle error = " + www.error + "   url = " + strPath);
			errorDialog();
		}
		else
		if (www.assetBundle != null)
		{
			AssetBundle asset = www.assetBundle;

			// Appended to the caller's own parameter list, so the receiver finds the bundle as its
			// last element.
			arg.Add(asset);

			if (target != null)
			{
				//読み込み中に画面が表示されていなければ無視
				if (target.activeSelf == true)
				{
					// SendMessage runs the receiver before returning, and the bundle is unloaded
					// right after, so the receiver must take what it needs during the call.
					target.SendMessage(funcName, arg);
				}
				else
				{
					// With nobody to receive the result, the loading indicator is closed here
					// instead.
					SceneManager.Instance.nowLoadingEnd();
					UtilityFunction.debugLog("[WORNING] loadAssetBundleParallel 0 key = " + key);
				}
			}
			else
			{
				SceneManager.Instance.nowLoadingEnd();
				UtilityFunction.debugLog("[WORNING] loadAssetBundleParallel 1 key = " + key + " target = null");
			}

			asset.Unload(false);
		}

		www.Dispose();

		// Releasing the key lets a waiting request for it proceed; this also runs after an error.
		lock (lockFlag) {
			useTable.Remove(key);
		}
	}

	//キャッシュされてないファイルを読む場合を想定
	public IEnumerator loadAssetBundleQueue(ArrayList paraList)
	{
		string			key      = (string)paraList[0];
		GameObject		target   = (GameObject)paraList[1];
		string			funcName = (string)paraList[2];
		ArrayList		arg		 = (ArrayList)paraList[3];

		bool keyState = true;
		while (keyState)
		{
			lock (lockFlag) {
				keyState = useTable.ContainsKey(key);
				if (keyState == false)
				{
					useTable.Add(key, 0);
					break;
				}
			}

			yield	return	0;
		}

		while (Instance.useFlag)
		{
			yield	return	0;
		}

		Instance.useFlag = true;

		// Goes through the shared load coroutine while holding useFlag, so uncached downloads run
		// one at a time.
		IEnumerator iterator = Instance.getLoadIterator(key);
		while (Instance.loadFlag)
		{
			iterator.MoveNext();
			yield	return	0;
		}

		AssetBundle asset = Instance.getAssetBundle();
		if (asset != null)
		{
			arg.Add(asset);

			if (target != null)
			{
				//読み込み中に画面が表示されていなければ無視
				if (target.activeSelf == true)
				{
					target.SendMessage(funcName, arg);
				}
				else
				{
					SceneManager.Instance.nowLoadingEnd();
					UtilityFunction.debugLog("[WORNING] loadAssetBundleQueue 0 key = " + key);
				}
			}
			else
			{
				SceneManager.Instance.nowLoadingEnd();
				UtilityFunction.debugLog("[WORNING] loadAssetBundleQueue 1 key = " + key + " target = null");
			}

			asset.Unload(false);
		}

		Instance.useFlag = false;

		lock (lockFlag) {
			useTable.Remove(key);
		}
	}
	void errorDialog()
	{
		SceneManager.Instance.nowLoadingStart();
		// The dialog calls callBackErrorDialog on this object when its button is pressed.
		Dialog.start(SceneManager.Instance.getLayerNowLoading(), -900.0f, Dialog.STYLE.OK, Localiz.str[554], "callBackErrorDialog", this.gameObject);
	}

	private void callBackErrorDialog(Dialog.BUTTON type)
	{
		// Force-closing loading, dropping connections and clearing the scene stack restarts from
		// the title scene.
		SceneManager.Instance.nowLoadingEndForce();
		LayerConnection.connectionAllRemove();
		SceneManager.Instance.connectionEnd();
		SceneManager.Instance.popAll();
		SceneManager.Instance.push("SceneTitle");
	}

	public string	getListCacheMD5()
	{
		string md5Str = "0";

		if (File.Exists(ListCacheFileName))
		{
			StreamReader sr = new StreamReader(ListCacheFileName);
			string	str = sr.ReadLine();
			// Only the first line is read, and literal backslash-n sequences are removed before
			// hashing.
			string enStr = str.Replace("\\n", string.Empty);
			sr.Close();

			byte[] source = System.Text.Encoding.UTF8.GetBytes(enStr);
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

			byte[] md5Bytes = md5.ComputeHash(source);
			md5.Clear();

			// バイト型配列を16進数文字列に変換
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			foreach (byte tmpByte in md5Bytes)
			{
				// x2 gives two lowercase hex digits per byte, so the 16-byte hash becomes 32
				// characters; a missing file gives "0".
				result.Append(tmpByte.ToString("x2"));
			}
			md5Str = result.ToString();
		}
		return	md5Str;
	}

	public string	loadListCache()
	{
		string	str = string.Empty;
		if (File.Exists(ListCacheFileName))
		{
			StreamReader sr = new StreamReader(ListCacheFileName);
			// Only the first line is returned; an absent file gives an empty string.
			str = sr.ReadLine();
			sr.Close();
		}
		return	str;
	}

	public void	saveListCache(string listStr)
	{
		// CreateText replaces any existing file; the newline WriteLine adds is dropped again by
		// ReadLine when loading.
		StreamWriter sw = File.CreateText(ListCacheFileName);
		sw.WriteLine(listStr);
		sw.Close();
	}
}
