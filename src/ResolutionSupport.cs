using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the registered anchors at the top and bottom edges of the screen (below the status
/// bar), and reads the touch. On a tablet with tabletSupport on, the UI keeps the phone's
/// aspect, so the edges are those of a phone-shaped area.
/// </summary>
public class ResolutionSupport : MonoBehaviour
{
	// NGUIの基準解像度
	private const float BASE_WIDTH = 640.0f;
	private const float BASE_HEIGHT = 960.0f;

	public bool tabletSupport = true;
	public bool updateLock = false;
	public int updateLockWait = 0;

	private static ResolutionSupport _Instance;
	private static float statusBarHeight = 0.0f;

	private ArrayList anchorUp = new ArrayList();
	private ArrayList anchorBottom = new ArrayList();

	public static ResolutionSupport Instance()
	{
		if (_Instance == null)
		{
			GameObject container = new GameObject();
			container.name = "singleton ResolutionSupport";
			GameObject obj = GameObject.Find("Managers");
			if (obj != null)
			{
				container.transform.parent = obj.transform;
			}
			DontDestroyOnLoad(container);
			_Instance = container.AddComponent<ResolutionSupport>();
		}
		return _Instance;
	}

	public static void setStatusBarHeight(float height)
	{
		statusBarHeight = height;
	}

	public static void entryAnchorUp(GameObject obj)
	{
		Instance().anchorUp.Add(obj);
		Instance().updateAnchor();
	}

	public static void entryAnchorBottom(GameObject obj)
	{
		Instance().anchorBottom.Add(obj);
		Instance().updateAnchor();
	}

	public static void clearAnchorUp(GameObject obj)
	{
		Instance().anchorUp.Remove(obj);
	}

	public static void clearAnchorBottom(GameObject obj)
	{
		Instance().anchorBottom.Remove(obj);
	}

	public static bool checkTouch()
	{
		return Input.GetMouseButton(0);
	}

	public static Vector2 getTouchPos()
	{
		return Input.mousePosition;
	}

	void Update()
	{
		// While locked (a keyboard is up) the anchors stay; after it, they wait updateLockWait
		// frames.
		if (updateLock)
		{
			return;
		}
		if (updateLockWait > 0)
		{
			--updateLockWait;
			return;
		}
		updateAnchor();
	}

	/// <summary>
	/// Half the UI's height in NGUI units: the UI is BASE_WIDTH wide, so a taller screen shows
	/// more height.
	/// </summary>
	private float getHalfHeight()
	{
		float aspect = (float)Screen.height / Screen.width;
		if (tabletSupport && UtilityFunction.isTablet())
		{
			aspect = BASE_HEIGHT / BASE_WIDTH;
		}
		return BASE_WIDTH * aspect * 0.5f;
	}

	private void updateAnchor()
	{
		float half = getHalfHeight();
		foreach (GameObject obj in anchorUp.ToArray())
		{
			if (obj == null)
			{
				anchorUp.Remove(obj);
				continue;
			}
			Vector3 pos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(pos.x, half - statusBarHeight, pos.z);
		}
		foreach (GameObject obj in anchorBottom.ToArray())
		{
			if (obj == null)
			{
				anchorBottom.Remove(obj);
				continue;
			}
			Vector3 pos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3(pos.x, -half, pos.z);
		}
	}
}
