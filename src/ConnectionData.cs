using UnityEngine;
using PreviewLabs;

/// <summary>
/// What the session handshake sends: the RSA key pair (made once and kept in the prefs under
/// CNCT_DATA0 and CNCT_DATA1), the hash key the server returns, and the device's details; also
/// the API and resource domains that the version check sets.
/// </summary>
public class ConnectionData
{
	private const string RACE_VERSION = "1";

	private static ConnectionData _Instance;

	private string publicKey = string.Empty;
	private string privateKey = string.Empty;
	private string hashKey = string.Empty;
	private string baseDomain = string.Empty;
	private string resourceBaseDomain = "game-server.example";

	public static ConnectionData getInstance()
	{
		if (_Instance == null)
		{
			_Instance = new ConnectionData();
		}
		return _Instance;
	}

	public void init()
	{
		loadRsaKey();
	}

	/// <summary>
	/// Reads the saved key pair; when LayerConnection has cleared it, a new pair is made and saved.
	/// </summary>
	private void loadRsaKey()
	{
		publicKey = PreviewLabs.PlayerPrefs.GetString("CNCT_DATA0", string.Empty);
		privateKey = PreviewLabs.PlayerPrefs.GetString("CNCT_DATA1", string.Empty);

		if (publicKey == string.Empty || privateKey == string.Empty)
		{
			using (System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create(1024))
			{
				publicKey = rsa.ToXmlString(false);
				privateKey = rsa.ToXmlString(true);
			}
			PreviewLabs.PlayerPrefs.SetString("CNCT_DATA0", publicKey);
			PreviewLabs.PlayerPrefs.SetString("CNCT_DATA1", privateKey);
			PreviewLabs.PlayerPrefs.Flush();
		}
	}

	public string getPublicKey()
	{
		if (publicKey == string.Empty || PreviewLabs.PlayerPrefs.GetString("CNCT_DATA0", string.Empty) != publicKey)
		{
			loadRsaKey();
		}
		return publicKey;
	}

	public string getPrivateKey()
	{
		return privateKey;
	}

	public string getHashKey()
	{
		return hashKey;
	}

	public void setHashKey(string key)
	{
		hashKey = key;
	}

	public string getPlatformId()
	{
		return string.Empty + UtilityProject.getPlatformId();
	}

	public string getDeviceId()
	{
		return PluginManager.Instance.getUIID();
	}

	public string getAppVersion()
	{
		return DataManager.Instance.appInfo.version;
	}

	public string getOsVersion()
	{
		return UtilityFunction.getOsVersion();
	}

	public string getDeviceToken()
	{
		return DataManager.Instance.appInfo.deviceToken;
	}

	public string getRaceVersion()
	{
		return RACE_VERSION;
	}

	public string getBaseDomain()
	{
		return baseDomain;
	}

	public void setBaseDomain(string domain)
	{
		baseDomain = domain;
	}

	public string getResourceBaseDomein()
	{
		return resourceBaseDomain;
	}

	public void setResourceBaseDomein(string domain)
	{
		resourceBaseDomain = domain;
	}
}
