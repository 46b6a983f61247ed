using UnityEngine;

/// <summary>
/// The web-view layer that SceneWebView pushes (layerWebView/layerWebView).
/// </summary>
public class layerWebView : LayerBase
{
	private WebViewObject webViewObject;

	public WebViewObject getWebViewObject()
	{
		return webViewObject;
	}

	// SceneWebView sends these by SendMessage.
	void sceneActivated()
	{
	}

	void sceneInterrupted()
	{
	}
}
