// Stand-in for the web-view plugin's object: JavaScript sent to the page is logged.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public void EvaluateJS(string js)
	{
		Debug.Log("WebViewObject.EvaluateJS: " + js);
	}
}
