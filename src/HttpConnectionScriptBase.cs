/*
 * Holds what one HTTP request needs: a URL, form fields and optional headers. Subclasses set these
 * through the protected setters. It also has a hook that receives the parsed reply. Subclasses
 * fill the URL and form in their own setup method and override reciveResultData to read the reply.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// [ シーン単位で使うHTTP通信を行うスクリプト ]
/// </summary>
public class HttpConnectionScriptBase {

	// リクエストURL
	private string _url;

	// 送信用データ
	private Hashtable _sendForm;

	private Hashtable _header;


	//==========================================================

	/// <summary>
	/// [ 生成 ]
	/// </summary>
	public HttpConnectionScriptBase() {
	}


	/// <summary>
	/// [ 初期化処理 ]
	/// </summary>
	void Awake() {
		_url			= null;
		_sendForm		= null;
	}

	//==========================================================

	public Hashtable getFormData() {
		return _sendForm;
	}

	/// <summary>
	/// Joins entries as key=value separated by &amp;. For example, {a:1, b:2} gives "a=1&amp;b=2",
	/// in the Hashtable's own order. Values go in without escaping. A null or empty form gives an
	/// empty string.
	/// </summary>
	public string getFormDataToString() {

		if( _sendForm == null ) {
			return string.Empty;
		}

		if( _sendForm.Count <= 0 ) {
			return string.Empty;
		}

		string retBuff = string.Empty;

		bool firstFlag = true;
		foreach ( DictionaryEntry pair in _sendForm ) {
			if( !firstFlag ) {
				retBuff += '&';
			}
			firstFlag = false;
			retBuff += pair.Key.ToString() + '=' + pair.Value.ToString();
		}

		return retBuff;
	}

	protected void setFormData(Hashtable sendForm) {
		_sendForm	= sendForm;
	}

	public Hashtable getHeaderData() {
		return _header;
	}

	protected void setHeaderData(Hashtable sendHeader) {
		_header = sendHeader;
	}

	public string  getUrl(){
		return _url;
	}
	public void setUrl(string url){
		_url = url;
	}

	/// <summary>
	/// [ 通信時の返却値を受け取るメソッド( Http側から呼び出されます ) ]
	/// </summary>
	public virtual bool reciveResultData(Hashtable reciveData){
		// The base accepts any reply and reads nothing. Subclasses override it to copy fields out.
		return true;
	}

}
