using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// One request of LayerConnection's queue: sends its script's form to the script's URL and
/// reads the reply, a JSON object of string fields with "error_code" ("0" success, "1" session
/// expired, "2" maintenance, "3" error with "error_message", "4" back to the title, "5" another
/// user), into the script.
/// </summary>
public class HttpConnection {

	public delegate void CallBack(HttpConnectionScriptBase script);

	public enum E_CONNECTION_RESULT {
		NO,
		SUCCESS,
		ERROR_SESSION,
		ERROR_MAINTENANCE,
		ERROR_TIMEOUT,
		ERROR_NORMAL,
		ERROR_GOTO_TITLE,
		ERROR_ANOTHER_USER,
	}

	// 通信タイムアウト(秒)
	private const float TIMEOUT = 30.0f;

	private HttpConnectionScriptBase _script;
	private CallBack _callBack;
	private bool _startFlg = false;
	private E_CONNECTION_RESULT _result = E_CONNECTION_RESULT.NO;
	private string _message = string.Empty;
	private int _errorCount = 0;

	public HttpConnection() {
	}

	public void setScript(HttpConnectionScriptBase script) {
		_script = script;
	}

	public void setCallBack(CallBack callBack) {
		_callBack = callBack;
	}

	public bool getStartFlg() {
		return _startFlg;
	}

	public E_CONNECTION_RESULT getConnectionResult() {
		return _result;
	}

	public string getConnectionMessage() {
		return _message;
	}

	public int getErrorCount() {
		return _errorCount;
	}

	public void addErrorCount() {
		_errorCount++;
	}

	/// <summary>
	/// Makes the request ready to be sent again.
	/// </summary>
	public void resetConnection() {
		_startFlg = false;
		_result = E_CONNECTION_RESULT.NO;
		_message = string.Empty;
	}

	public void callBackExec() {
		if (_callBack != null) {
			_callBack(_script);
		}
	}

	/// <summary>
	/// [ 通信処理 ] owner runs this coroutine; the result stays NO until the reply is read.
	/// </summary>
	public IEnumerator SendStart(MonoBehaviour owner) {

		_startFlg = true;
		_result = E_CONNECTION_RESULT.NO;

		Hashtable headers = _script.getHeaderData();
		if (headers == null) {
			headers = new Hashtable();
		}
		byte[] postData = Encoding.UTF8.GetBytes(_script.getFormDataToString());
		WWW www = new WWW(_script.getUrl(), postData, headers);

		float startTime = Time.time;
		while (!www.isDone) {
			if (Time.time - startTime > TIMEOUT) {
				_result = E_CONNECTION_RESULT.ERROR_TIMEOUT;
				yield break;
			}
			yield return null;
		}

		if (www.error != null) {
			Debug.Log("HttpConnection " + _script.getUrl() + " : " + www.error);
			_result = E_CONNECTION_RESULT.ERROR_TIMEOUT;
			yield break;
		}

		_result = readResult(www.text);
	}

	private E_CONNECTION_RESULT readResult(string text) {

		JSONObject json = new JSONObject(text);
		if (json.type != JSONObject.Type.OBJECT) {
			_message = text;
			return E_CONNECTION_RESULT.ERROR_NORMAL;
		}

		Hashtable reciveData = new Hashtable();
		for (int i = 0; i < json.list.Count; i++) {
			reciveData[(string)json.keys[i]] = json.list[i];
		}

		JSONObject message = json.GetField("error_message");
		_message = message ? message.str : string.Empty;

		JSONObject code = json.GetField("error_code");
		switch (code ? code.str : "0") {
		case "0":
			break;
		case "1":
			return E_CONNECTION_RESULT.ERROR_SESSION;
		case "2":
			return E_CONNECTION_RESULT.ERROR_MAINTENANCE;
		case "4":
			return E_CONNECTION_RESULT.ERROR_GOTO_TITLE;
		case "5":
			return E_CONNECTION_RESULT.ERROR_ANOTHER_USER;
		default:
			return E_CONNECTION_RESULT.ERROR_NORMAL;
		}

		_script.reciveResultData(reciveData);
		return E_CONNECTION_RESULT.SUCCESS;
	}
}
