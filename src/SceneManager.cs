using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the game's scenes as a stack of instantiated scene prefabs, newest on top, and the
/// connection and now-loading layers that sit over every scene.
/// </summary>
public class SceneManager : MonoBehaviour
{
	private static SceneManager _Instance;

	private ArrayList sceneStack = new ArrayList();

	private GameObject layerConnection;
	private GameObject layerNowLoading;
	private int nowLoadingCount = 0;

	public static SceneManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				GameObject container = new GameObject();
				container.name = "singleton SceneManager";
				GameObject obj = GameObject.Find("Managers");
				if (obj != null)
				{
					container.transform.parent = obj.transform;
				}
				_Instance = container.AddComponent<SceneManager>();
				DontDestroyOnLoad(container);
			}
			return _Instance;
		}
	}

	private GameObject getPeekScene()
	{
		// Destroyed scenes are dropped first, so the top is always a live one or null.
		while (sceneStack.Count > 0 && (GameObject)sceneStack[sceneStack.Count - 1] == null)
		{
			sceneStack.RemoveAt(sceneStack.Count - 1);
		}
		if (sceneStack.Count <= 0)
		{
			return null;
		}
		return (GameObject)sceneStack[sceneStack.Count - 1];
	}

	/// <summary>
	/// Makes prefabs/scenes/sceneName on top of the stack; null when there is no such scene.
	/// </summary>
	public GameObject push(string sceneName)
	{
		Object prefab = Resources.Load("prefabs/scenes/" + sceneName);
		if (prefab == null)
		{
			UtilityFunction.debugLog("SceneManager::push no scene " + sceneName);
			return null;
		}

		GameObject peek = getPeekScene();
		if (peek != null)
		{
			peek.GetComponent<SceneBase>().SceneInterrupted();
		}

		GameObject scene = Instantiate(prefab) as GameObject;
		sceneStack.Add(scene);
		return scene;
	}

	/// <summary>
	/// Removes the top scene; the one below hears SceneActivated if it is shown.
	/// </summary>
	public void pop()
	{
		GameObject peek = getPeekScene();
		if (peek == null)
		{
			return;
		}
		sceneStack.RemoveAt(sceneStack.Count - 1);
		DestroyObject(peek);

		GameObject next = getPeekScene();
		if (next != null && next.activeSelf)
		{
			next.GetComponent<SceneBase>().SceneActivated();
		}
	}

	public void popAll()
	{
		while (getPeekScene() != null)
		{
			DestroyObject((GameObject)sceneStack[sceneStack.Count - 1]);
			sceneStack.RemoveAt(sceneStack.Count - 1);
		}
	}

	/// <summary>
	/// Hides the top scene, for a scene pushed over it that covers the screen.
	/// </summary>
	public void disable()
	{
		GameObject peek = getPeekScene();
		if (peek != null)
		{
			peek.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the top scene again and tells it that it is back on top.
	/// </summary>
	public void enable()
	{
		GameObject peek = getPeekScene();
		if (peek != null && !peek.activeSelf)
		{
			peek.SetActive(true);
			peek.GetComponent<SceneBase>().SceneActivated();
		}
	}

	public void changeScenePopWithEnable(bool popFlag, bool enableFlag)
	{
		if (popFlag)
		{
			pop();
		}
		if (enableFlag)
		{
			enable();
		}
	}

	public void changeScenePopWithPush(string sceneName, bool popFlag, bool pushFlag)
	{
		if (popFlag)
		{
			pop();
		}
		if (pushFlag)
		{
			push(sceneName);
		}
	}

	//通信レイヤー
	public void connectionStart()
	{
		if (layerConnection == null)
		{
			layerConnection = createLayer("prefabs/layers/layerConnection", -900.0f);
		}
	}

	public void connectionEnd()
	{
		if (layerConnection != null)
		{
			DestroyObject(layerConnection);
			layerConnection = null;
		}
	}

	public bool hasLayerConnection()
	{
		return layerConnection != null;
	}

	public GameObject getLayerConnection()
	{
		return layerConnection;
	}

	//ロード中レイヤー
	public void nowLoadingStart()
	{
		// Counted, so nested loads keep the layer until the last one ends.
		nowLoadingCount++;
		if (layerNowLoading == null)
		{
			layerNowLoading = createLayer("prefabs/layers/layerNowLoading", -800.0f);
		}
	}

	public void nowLoadingEnd()
	{
		nowLoadingCount--;
		if (nowLoadingCount <= 0)
		{
			nowLoadingEndForce();
		}
	}

	public void nowLoadingEndForce()
	{
		nowLoadingCount = 0;
		if (layerNowLoading != null)
		{
			DestroyObject(layerNowLoading);
			layerNowLoading = null;
		}
	}

	public bool hasLayerNowLoading()
	{
		return layerNowLoading != null;
	}

	public GameObject getLayerNowLoading()
	{
		return layerNowLoading;
	}

	private GameObject createLayer(string path, float z)
	{
		GameObject layer = Instantiate(Resources.Load(path)) as GameObject;
		layer.transform.parent = gameObject.transform;
		layer.transform.localPosition = new Vector3(0.0f, 0.0f, z);
		return layer;
	}
}
