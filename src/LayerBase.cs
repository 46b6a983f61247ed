using UnityEngine;

/// <summary>
/// Base of the layer scripts: a layer lives under its scene and pushes and pops the scene's
/// layers.
/// </summary>
public class LayerBase : MonoBehaviour
{
	private SceneBase getScene()
	{
		return gameObject.transform.parent.GetComponent<SceneBase>();
	}

	public GameObject pushLayer(string layerName)
	{
		return getScene().pushLayer(layerName, true, 0.0f);
	}

	public void popLayer()
	{
		getScene().popLayer();
	}

	/// <summary>
	/// The web-view layer (SceneWebView renames it "layerWebView"); null when none is shown.
	/// </summary>
	public layerWebView webView
	{
		get
		{
			GameObject obj = GameObject.Find("layerWebView");
			if (obj == null)
			{
				return null;
			}
			return obj.GetComponent<layerWebView>();
		}
	}
}
