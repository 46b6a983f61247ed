// Stand-in for the web-view plugin's object, a native browser over the game: it loads a page
// through WWW (so from the stand-in game server), shows the page's text in its label, and passes
// each message the page sends to Unity to the callback given to Init. A page sends a message as
// the real page's script would, by Unity.call('message') in its body: each such call is sent, in
// order, once the page has loaded. JavaScript sent to the page is logged.
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string message);

	private Callback callback;
	public string url;
	public bool isLoading;

	public void Init(Callback cb)
	{
		callback = cb;
	}

	// postData empty: GET, else the form is POSTed.
	public void LoadURL(string url, string postData)
	{
		this.url = url;
		isLoading = true;
		StartCoroutine(load(string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(postData)));
	}

	private IEnumerator load(byte[] postData)
	{
		// A page takes a frame to come.
		yield return null;
		WWW www = new WWW(url, postData);
		yield return www;
		isLoading = false;
		string body = www.error == null ? www.text : "The page could not be loaded: " + www.error;
		Debug.Log("WebViewObject.LoadURL: " + url + (www.error == null ? string.Empty : " " + www.error));

		string text = Regex.Replace(body, "<(script|style|head)[^>]*>.*?</\\1>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = Regex.Replace(System.Net.WebUtility.HtmlDecode(text), "\\s+", " ").Trim();

		foreach (Match m in Regex.Matches(body, "Unity\\.call\\((['\"])(.*?)\\1\\)", RegexOptions.Singleline)) {
			if (callback != null) callback(m.Groups[2].Value);
		}
	}

	public void SetVisibility(bool v)
	{
		gameObject.SetActive(v);
	}

	public void EvaluateJS(string js)
	{
		Debug.Log("WebViewObject.EvaluateJS: " + js);
	}
}
