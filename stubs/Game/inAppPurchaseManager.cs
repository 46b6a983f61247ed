// Stand-in for the in-app purchase manager (a store billing service): it starts and never
// reports a purchase, so everything stays unpaid.
using UnityEngine;

public class inAppPurchaseManager
{
	private static inAppPurchaseManager _Instance;

	public static inAppPurchaseManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new inAppPurchaseManager();
			}
			return _Instance;
		}
	}

	public void init()
	{
		Debug.Log("inAppPurchaseManager.init: billing stand-in, nothing is ever bought");
	}
}
