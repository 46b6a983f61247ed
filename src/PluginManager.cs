/*
 * Persistent singleton for platform services, chiefly a per-install ID. getUIID first looks for
 * the ID in PlayerPrefs, then in a backup text file under persistentDataPath. Only if both are
 * empty does it create one, through the Android plugin object or a random GUID, and store it in
 * both places; deleteUIID wipes both. PlayerPrefs here is the PreviewLabs class, so values are
 * flushed explicitly after writes and on quit.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices; // Marshal用
using System.IO; // FileChk用
using System.Text;
using System.Security.Cryptography;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;


public class PluginManager : MonoBehaviour
{
	private static PluginManager _Instance;
	private static GameObject _Container;

	// Androidオブジェクト
	private AndroidJavaObject	androidObject;
	
	private	string	backupFileName = Application.persistentDataPath + "/Backup.txt";

	public	void	init()
	{
	}
	
	void Awake()
	{
		if (_Instance == null)
		{
			_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}

		if( Application.platform == RuntimePlatform.Android) {
			// The Java plugin object is created only on Android, where getUIID depends on it.
			androidObject = new AndroidJavaObject("jp.co.dorletra.DerbyImpactPlugin");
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

	public void OnApplicationQuit()
	{
		//テキストデータを吸い上げ
		PlayerPrefs.Flush();
	}

	new void OnApplicationPause(bool	pause)
	{
		if (!pause)
		{
		}
	}


	public static PluginManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Container = new GameObject();
				_Container.name = "singleton PluginManager";
				_Instance = _Container.AddComponent<PluginManager>();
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
	/*
	 * 空きメモリ情報取得
	 */
	public	int		getFreeMemSize()
	{
		int size = 0;
		if(Application.platform == RuntimePlatform.Android)
		{
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		return size;
	}

	/* 
	 * 固有のIDを取得する
	 */
	public	string getUIID()
	{
		// "0" stands for no ID stored, both here and after reading the backup.
		string uiid = PlayerPrefs.GetString("UIID", "0");

		if(uiid.CompareTo("0") == 0) {
			Debug.Log( "uiid read backup" );
			if(File.Exists(backupFileName)){
				StreamReader sr = new StreamReader(backupFileName);
			
				// An empty backup reads as no id.
				uiid = sr.ReadLine() ?? "0";
				sr.Close();
				
				// An ID recovered from the backup is written back to PlayerPrefs so later calls
				// skip the file.
				PlayerPrefs.SetString("UIID", uiid);
				PlayerPrefs.Flush();
			}
		}
		
		if(uiid.CompareTo("0") == 0) {
			switch( Application.platform )
			{
				case RuntimePlatform.Android:
	                // Android asks the plugin. Other platforms make a random UUID, as the plugin
	                // does.
	                uiid =  androidObject.Call<string>("getUuid");
	                break;
				default:
					uiid = Guid.NewGuid().ToString();
					break;
			}
		
			PlayerPrefs.SetString("UIID", uiid);
			PlayerPrefs.Flush();
		}
		
		//バックアップ生成
		if(!File.Exists(backupFileName) || new FileInfo(backupFileName).Length == 0){
			StreamWriter sw = File.CreateText(backupFileName);
			sw.WriteLine(uiid);
			sw.Close();
		}

		return	uiid;
	}

	private int nextSecureInt()
	{
		byte[] bytes = new byte[4];
		using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
		{
			rng.GetBytes(bytes);
		}
		// Masking off the sign bit gives a value from 0 to int.MaxValue.
		return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
	}
	
	/*
	 * 固有のIDを吹き飛ばす
	 */
	public void deleteUIID(){
		// DeleteAll clears every stored preference, not only the ID, so the next getUIID creates a
		// fresh one.
		PlayerPrefs.DeleteAll();
		
		if(File.Exists(backupFileName)){
			File.Delete(backupFileName);
		}
	}

}
