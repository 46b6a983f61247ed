/*
 * Collects static helpers the game calls from many places: prefixed wrappers over Unity's log
 * levels, URL building from the ConnectionData singleton's base domain, Base64 and 3DES string
 * conversion, a byte-pattern guesser for text encodings, and small lookups for screen size, sleep,
 * quality level, helmet colors, horse age counts and the mentality icon. The class holds no
 * fields, so calls need no order; the shared inputs are ConnectionData (base domain, hash key) and
 * Unity's Screen, QualitySettings and SystemInfo. makeURL picks the domain and hands it to the
 * private _makeURL, which only joins the parts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class UtilityFunction
{
	public UtilityFunction ()
	{
	}
	
	// Debug.Logのラップ関数
	public static void systemLog(string text)
	{
		Debug.Log("systemLog : " + text);	
	}
	
	/// <summary>
	/// Goes out through Debug.LogWarning rather than Debug.Log, so these lines appear under the
	/// console's warning filter, apart from systemLog output.
	/// </summary>
	public static void debugLog(string text)
	{
		Debug.LogWarning("debugLog : " + text);			
	}
	
	public static void errorLog(string text)
	{
		Debug.LogError("errorLog : " + text);					
	}	
	
	/// <summary>
	/// OSに因らないStreamingAssetsのPath取得
	/// </summary>
	public static string getStreamingAssetsPath()
	{
		return ResourcePath.getStreamingAssetsPath();
	}	
	
	/// <summary>
	/// GameServerルートURL取得
	/// </summary>
	public static string getGameServerRootUrl()
	{
		// A fixed root; makeURL builds its addresses from ConnectionData instead of this value.
		return "http://game-server.example";
	}
	
	/// <summary>
	/// StringをBase64Encodeする
	/// </summary>	
	public static string StringConvertBase64Encode(string str)
	{
		// UTF8Encoding(false) is UTF-8 with no byte-order mark; GetBytes throws on a null str.
		System.Text.Encoding strEncoding = new System.Text.UTF8Encoding(false);
        return Convert.ToBase64String(strEncoding.GetBytes(str));
	}
	
	/// <summary>
	/// StringをBase64Decodeする
	/// </summary>	
	public static string StringConvertBase64Decode(string str)
	{
		System.Text.Encoding strEncoding = new System.Text.UTF8Encoding(false);
		// Convert.FromBase64String throws FormatException when str is not valid Base64; the bytes
		// are read back as UTF-8, so this reverses StringConvertBase64Encode.
		return strEncoding.GetString(Convert.FromBase64String(str));
	}
	
	/// <summary>
	/// URLエンコード
	/// </summary>
	private string urlEncode_raw(string argment)
    {
		// The match list is taken from the original string before any replacement, and Replace
		// swaps every occurrence at once, so a repeated character is encoded by its first match
		// and later matches for it change nothing.
		foreach (System.Text.RegularExpressions.Match m in new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9._-]").Matches(argment))
        {
            // The hex digits come from the first byte BitConverter gives for the char, formatted
            // with "X" and no padding; a space (0x20) becomes "%20".
            argment = argment.Replace(m.Value, "%" + System.BitConverter.GetBytes(m.Value[0])[0].ToString("X"));
        }
		
        // Turns encoded spaces into "+", form style, so "a b" ends as "a+b".
        return argment.Replace("%20", "+");
    }
	
	/// <summary>
	/// データの文字コードを解析する
	/// </summary>
	public static System.Text.Encoding GetCode(byte[] bytes)
	{
	    // Stages run in order and return at the first decisive one: a 00 byte before a 7-bit byte,
	    // other control bytes, pure 7-bit text, JIS escape sequences, then a length score. An
	    // empty array passes every loop untouched and comes back as ASCII; null means no guess.
	    int len = bytes.Length;
		byte b1, b2, b3, b4;
		bool hit_00 = false;

		for (int i = 0; i < len; i++)
		{
			b1 = bytes[i];
			if (b1 <=0x06 || b1 == 0x7F || b1 == 0xFF)
			{
				// 制御コードあり
				hit_00 = true;
				// Example: 41 00 42 00 meets 00 at index 1 followed by 42, so it is taken as
				// UTF-16 (Encoding.Unicode). A lone 00 at the last index has no next byte and only
				// sets hit_00.
				if (b1 == 0x00 && i < len - 1 && bytes[i+1] <= 0x7F)
				{
					return System.Text.Encoding.Unicode;
				}
			}
		}
		
		// Any control byte that did not trigger the UTF-16 case, such as 01 or FF anywhere, ends
		// the search with no guess.
		if (hit_00)
		{
			return null;
		}

		// Stays true only when every byte is below 0x80 and none is ESC (0x1B), which is plain
		// ASCII.
		bool hit_nl = true;
		for (int i = 0; i < len; i++)
		{
			b1 = bytes[i];
			if (b1 == 0x1b || (0x80 <= b1))
			{
				hit_nl = false;
				break;
			}
		}
		if (hit_nl)
		{
			return System.Text.Encoding.ASCII;
		}

		for (int i = 0; i < len - 2; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			b3 = bytes[i + 2];

			// Every escape sequence recognised below returns code page 50220, the one these
			// branches use for each JIS variant.
			if (b1 == 0x1b)
			{
				if (b2 == '$' && b3 == '@')
				{
					// JIS_0208 1978
					return System.Text.Encoding.GetEncoding(50220);
				}
				else if (b2 == '$' && b3 == 'B')
				{
					// JIS_0208 1983
					return System.Text.Encoding.GetEncoding(50220);
				}
				else if (b2 == '(')
				{
					if (b3 == 'B' || b3 == 'J')
					{
						// JIS_ASC
						return System.Text.Encoding.GetEncoding(50220);
					}
				}
				if (b2 == '(' && b3 == 'I')
				{
					// JIS_KANA
					return System.Text.Encoding.GetEncoding(50220);
				}
				if (i < len - 3)
				{
					b4 = bytes[i + 3];
					if (b2 == '$' && b3 == '(' && b4 == 'D')
					{
						// JIS_0212
						return System.Text.Encoding.GetEncoding(50220);	// JISに0212対応はないので0208で對應
					}
					// This six-byte form needs indexes up to i + 5, hence the extra length test
					// beyond the one for b4.
					if (i < len - 5 &&
						b2 == '&' && b3 == '@' && b4 == 0x1B && bytes[i + 4] == '$' && bytes[i + 5] == 'B')
					{
						// JIS_0208 1990
						return System.Text.Encoding.GetEncoding(50220);	// JISに1990対応はないので0208で対応
					}
				}
			}
		}

		// 文字コードを指定するに足る制御コードが見つからなかった場合のみ、
		// (KOI8-UやVISCIIと見分ける術が無くなるが仕方ない)
		// 文字ごとのbyteの出現傾向から類推する。
		int sjis_len = 0;
		// Each of the three passes below counts how many bytes form valid multibyte sequences for
		// one encoding; the strict largest count wins, and any tie for first place returns null.
		int euc_len = 0;
		int utf8_len = 0;
		
		//最初にSJISとして妥当なバイト列はどのくらいの長さなのかを調べる。
		for (int i = 0; i < len - 1; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			// SJIS 全角（1バイト目）
			if ((0x81 <= b1 && b1 <= 0x9F) || (0xE0 <= b1 && b1 <= 0xFC))
			{
				// SJIS 全角（２バイト目）
				if ((0x40 <= b2 && b2 <= 0x7E) || (0x80 <= b2 && b2 <= 0xFC))
				{
					// A matched pair skips its trail byte so it isn't reread as the lead byte of
					// another pair.
					sjis_len = sjis_len + 2;
					i++;
				}
			}
		}
		//EUCとして妥当なバイト列はどのくらいの長さなのかを調べる。
		for (int i = 0; i < len - 1; i++)
		{
			b1 = bytes[i];
			b2 = bytes[i + 1];
			// EUC-JP 全角（1バイト目 2バイト目）
			if ((0xA1 <= b1 && b1 <= 0xFE && 0xA1 <= b2 && b2 <= 0xFE) || (b1 == 0x8E && 0xA1 <= b2 && b2 <= 0xDF))
			{
				euc_len = euc_len + 2;
				i++;
			}
			// EUC-JP 半角
			else if (i < len - 2)
			{
				b3 = bytes[i + 2];
				// EUC-JP 拡張（3バイト）
				if (b1 == 0x8F && ((0xA1 <= b2 && b2 <= 0xFE) && (0xA1 <= b3 && b3 <= 0xFE)))
				{
					// The three-byte EUC-JP form is tried only when the two-byte forms fail at
					// this position.
					euc_len = euc_len + 3;
					i = i + 2;
				}		
			}
			
		}
		//UTF-8として妥当なバイト列はどのくらいの長さなのかを調べる。
		for (int i = 0; i < len - 1; i++)
		{
			// Example E3 81 82: the Shift_JIS pass counts E3 81 as a pair (2), the EUC pass
			// matches nothing (0), and this pass counts all three bytes (3), so UTF-8 is returned.
			b1 = bytes[i];
			b2 = bytes[i + 1];
			// UTF-8 2バイト
			if ((0xC0 <= b1 && b1 <= 0xDF) && (0x80 <= b2 && b2 <= 0xBF))
			{
				utf8_len = utf8_len + 2;
				i++;
			}
			else if (i < len - 2)
			{
				b3 = bytes[i + 2];
				// UTF-8 3バイト
				if ((0xE0 <= b1 && b1 <= 0xEF) && (0x80 <= b2 && b2 <= 0xBF) && (0x80 <= b3 && b3 <= 0xBF))
				{
					utf8_len = utf8_len + 3;
					i = i + 2;
				}		
			}
			
		}
		
		//上記それぞれで、もっとも妥当な長さが多いのを採用する
		if(sjis_len < euc_len && utf8_len < euc_len)
		{
			// EUC-JP
			return System.Text.Encoding.GetEncoding(51932);		// EUCに拡張JISをマップ
		}
		else if(utf8_len < sjis_len && euc_len < sjis_len)
		{
			// Shift_JIS
			return System.Text.Encoding.GetEncoding(932);		// シフトJISに拡張JISをマップ
		}
		else if(sjis_len < utf8_len && euc_len < utf8_len)
		{
			// UTF-8
			return System.Text.Encoding.UTF8;
		}
		else
		{
			// 全て同じ場合はわからない。
			return null;
		}
	}
	
	/// <summary>
	/// URLを生成
	/// </summary>
	public static string makeURL(string appname,string page)
	{
		string strURL = string.Empty;
		
		//  domainがnullでないかどうか
		string baseDomain = ConnectionData.getInstance().getBaseDomain();
		if(baseDomain != string.Empty)
		{
			strURL = _makeURL(appname,page,baseDomain);
		}
		else
		{
			strURL = _makeURL(appname,page,"game-server.example/neigh_en");
		}		
		return strURL;
	}
	
	/// <summary>
	/// URLを生成
	/// </summary>
	//"http://" + ドメイン +"/"+ アプリID +"/"+ アクセスページ
	private static string _makeURL(string appname,string page,string baseDomain)
	{
		string strURL = string.Empty;		
		// Parts are joined as given, with no escaping and no trimming of slashes.
		strURL = "http://" + baseDomain +"/"+ appname +"/"+ page;
		
		return strURL;
	}
	
	/// <summary>
	/// URLを生成(進化系)
	/// </summary>
	//"http://" + ドメイン +"/"+ アプリID +"/"+ アクセスページ
	private static string _makeURLEvnName(string appname,string page,string evn_name)
	{
		string strURL = string.Empty;		
		// The environment name takes the place of the domain path, under the fixed host.
		strURL = "http://game-server.example/" + evn_name +"/"+ appname +"/"+ page;
		
		return strURL;
	}

	/// <summary>
	/// ヘルメットの色を取得
	/// </summary>
	public static string getHelmetColor(int horseNumber, int horseAmount){
		// Up to eight runners each number has its own color; from nine to twelve the first numbers
		// keep theirs and the highest numbers pair up, so the palette stays at eight colors.
		if(horseAmount <= 8){
			if(horseNumber == 1){
				return "white";
			}
			if(horseNumber == 2){
				return "black";
			}
			if(horseNumber == 3){
				return "red";
			}
			if(horseNumber == 4){
				return "blue";
			}
			if(horseNumber == 5){
				return "yellow";
			}
			if(horseNumber == 6){
				return "green";
			}
			if(horseNumber == 7){
				return "orange";
			}
			if(horseNumber == 8){
				return "pink";
			}
		}else if(horseAmount == 9){
			if(horseNumber == 1){
				return "white";
			}
			if(horseNumber == 2){
				return "black";
			}
			if(horseNumber == 3){
				return "red";
			}
			if(horseNumber == 4){
				return "blue";
			}
			if(horseNumber == 5){
				return "yellow";
			}
			if(horseNumber == 6){
				return "green";
			}
			if(horseNumber == 7){
				return "orange";
			}
			if(horseNumber == 8){
				return "pink";
			}
			// Nine runners: 8 and 9 both wear pink.
			if(horseNumber == 9){
				return "pink";
			}
		}else if(horseAmount == 10){
			if(horseNumber == 1){
				return "white";
			}
			if(horseNumber == 2){
				return "black";
			}
			if(horseNumber == 3){
				return "red";
			}
			if(horseNumber == 4){
				return "blue";
			}
			if(horseNumber == 5){
				return "yellow";
			}
			if(horseNumber == 6){
				return "green";
			}
			if(horseNumber == 7){
				return "orange";
			}
			// Ten runners: 7 and 8 share orange, 9 and 10 share pink.
			if(horseNumber == 8){
				return "orange";
			}
			if(horseNumber == 9){
				return "pink";
			}
			if(horseNumber == 10){
				return "pink";
			}
		}else if(horseAmount == 11){
			if(horseNumber == 1){
				return "white";
			}
			if(horseNumber == 2){
				return "black";
			}
			if(horseNumber == 3){
				return "red";
			}
			if(horseNumber == 4){
				return "blue";
			}
			if(horseNumber == 5){
				return "yellow";
			}
			if(horseNumber == 6){
				return "green";
			}
			// Eleven runners: 6 and 7 share green, 8 and 9 orange, 10 and 11 pink.
			if(horseNumber == 7){
				return "green";
			}
			if(horseNumber == 8){
				return "orange";
			}
			if(horseNumber == 9){
				return "orange";
			}
			if(horseNumber == 10){
				return "pink";
			}
			if(horseNumber == 11){
				return "pink";
			}

		}else if(horseAmount == 12){
			if(horseNumber == 1){
				return "white";
			}
			if(horseNumber == 2){
				return "black";
			}
			if(horseNumber == 3){
				return "red";
			}
			if(horseNumber == 4){
				return "blue";
			}
			if(horseNumber == 5){
				return "yellow";
			}
			// Twelve runners: pairs start at 5 and 6, so every number from 5 shares its color with
			// a neighbour.
			if(horseNumber == 6){
				return "yellow";
			}
			if(horseNumber == 7){
				return "green";
			}
			if(horseNumber == 8){
				return "green";
			}
			if(horseNumber == 9){
				return "orange";
			}
			if(horseNumber == 10){
				return "orange";
			}
			if(horseNumber == 11){
				return "pink";
			}
			if(horseNumber == 12){
				return "pink";
			}
		}
		// Reached when horseNumber has no entry for the given count, such as 0 or a number above 8
		// with eight or fewer runners, or when horseAmount is above 12.
		return "error";
	}
	
	/// <summary>
	/// メンタリティ増減アイコン変更
	/// </summary>
	
	public static void changeMentalityIcon(ref GameObject trainingIcon, int MentalityForce, int Mentality, int pulsNum = 0){
		// 現在のアイコンスプライト名を取得
		string nowSprite = trainingIcon.GetComponent<UISprite>().sprite.name;					
		
		// pulsNum shifts the value before the icon is chosen; MentalityForce 0 means the value is
		// falling and any other value means rising.
		if(pulsNum != 0){
			if(MentalityForce == 0){
				// メンタリティへの引き算の補正
				if((Mentality - pulsNum) < 0){
					// Subtracting past zero flips the direction: Mentality 2, pulsNum 5 gives -3,
					// so Force becomes 1 and Mentality 3, showing "Mentality3Up".
					MentalityForce = 1;
				}		
				
				//負のときは絶対値に
				Mentality = Mathf.Abs(Mentality - pulsNum);
			}else{
				// メンタリティへの足し算の補正
				if((Mentality + pulsNum) > 10){
					// Adding past 10 reflects off the top and flips to falling: Mentality 8,
					// pulsNum 4 gives 12, so Mentality becomes 8 and the icon "Mentality8Down".
					Mentality = 10 - ((Mentality + pulsNum) - 10);
					MentalityForce = 0;
				}else{
					Mentality = Mentality + pulsNum;
				}
			}
		}	
		//プラスマイナスのスプライト名取得
		string MiliSprite = string.Empty;
		if(MentalityForce == 0){					
			MiliSprite = "Down";
		}else{					
			MiliSprite = "Up";
		}					

		// The ends use their own sprites, 10 as Max and 0 as Min, with no Up or Down suffix;
		// values between get "Mentality" + value + suffix.
		if(Mentality == 10){
			if(nowSprite.CompareTo("Mentality10Max") != 0){
				NGUISupport.changeSpriteImage(trainingIcon, "Mentality10Max");
			}
		}else if(Mentality == 0){
			if(nowSprite.CompareTo("Mentality0Min") != 0){
				NGUISupport.changeSpriteImage(trainingIcon, "Mentality0Min");
			}
		}else{
			// The sprite is swapped only when the name differs from the current one.
			if(nowSprite.CompareTo("Mentality" + Mentality.ToString() + MiliSprite.ToString()) != 0){
				NGUISupport.changeSpriteImage(trainingIcon, "Mentality" + Mentality.ToString() + MiliSprite.ToString());
			}
		}
	}
	
	/// <summary>
	/// Jsonから変換してHashtabを返す
	/// </summary>
	public static Hashtable jsonStringToHashtable(string str)
	{
		JSONObject json = new JSONObject(str);
		Hashtable retHashtable = new Hashtable();
		
		// keys and list are read as parallel lists; each value is the child's str field.
		// Hashtable.Add throws if a key is already present.
		for(int i = 0; i < json.list.Count; i++){
			string key = (string)json.keys[i];
			string value = ((JSONObject)json.list[i]).str;					
			retHashtable.Add(key, value);
		}
		return retHashtable;
	}
	
	///<summary>
	///オブジェクトのレイヤーを設定する、子要素込みで
	///</summary>
	public static void setlayer(GameObject obj, int layerNo){
		obj.layer = layerNo;
		// GetComponentsInChildren includes the object's own Transform and by default skips
		// inactive children, so those keep their layer.
		Transform[] ts = obj.transform.GetComponentsInChildren<Transform>();
		foreach (Transform n in ts) {
			n.transform.gameObject.layer = layerNo;
		}
	}
	
	/// <summary>
	/// 画質設定を変更する
	/// </summary>
	public static void changeQuality(int qualityLevel){
		// The quality level is set only when it differs; the second argument applies expensive
		// changes, such as anti-aliasing, at once.
		if(QualitySettings.GetQualityLevel() != qualityLevel){
			QualitySettings.SetQualityLevel(qualityLevel, true);
		}
	}
	
	/// <summary>
	/// OSのバージョンを取得
	/// </summary>
	public static string getOsVersion(){
		string version = SystemInfo.operatingSystem;
		return version;
	}
	
	/// <summary>
	/// 馬の年齢を進化後の年齢カウントに変換する
	/// </summary>
	public static int getAgeToDate(int age){
		// getDateToAge undoes this offset: age 3 becomes count 11 and count 11 returns to 3.
		return age + 8;
	}
	
	/// <summary>
	/// メタモデート以降の馬の年齢を、メタモ前の年齢カウントに変換する
	/// </summary>
	public static int getDateToAge(int date){
		return date - 8;
	}
	
	/// <summary>
	/// 端末スリープ停止
	/// </summary>
	public static void setSleepNever(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// 端末スリープ設定
	/// </summary>
	public static void setSleepDefault(){
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	
	/// <summary>
	/// 3Desによる暗号化
	/// </summary>
	public static string tdesEncrypt(string data){
		// Both directions take the key from ConnectionData, so text decrypts only under the key it
		// was encrypted with.
		return TripleDes.Encrypt(data, ConnectionData.getInstance().getHashKey());
	}
	
	/// <summary>
	/// 3Desによる復号化
	/// </summary>
	public static string tdesDecrypt(string data){
		return TripleDes.Decrypt(data, ConnectionData.getInstance().getHashKey());
	}
	
	/// <summary>
	/// 端末サイズの取得
	/// </summary>
	public static double getScreenInch(){
		float inchWith =  Screen.width / Screen.dpi;
		float inchHeight = Screen.height / Screen.dpi;
		// Diagonal in inches from pixel size over dpi: 1080x1920 at 480 dpi is 2.25 by 4 inches,
		// about 4.59 diagonal.
		double inchSize = Mathf.Sqrt(Mathf.Pow(inchWith, 2) + Mathf.Pow(inchHeight, 2));
		return inchSize;
	}
	
	public static bool isTablet(){
		// Screens of 6 inches diagonal or more count as tablets.
		if(getScreenInch() < 6){
			return false;
		}else{
			return true;
		}
	}
	
	//width値のdip値（画面の横幅、dipに補正して返す）
	public static double getWidthRealDisplaySize(){
		return calcPixelToRealDisplaySize(Screen.width);	
	}
	
	//height値のdip値（画面の高さ、dipに補正して返す）	
	public static int getHeightRealDisplaySize(){
		return calcPixelToRealDisplaySize(Screen.height);			
	}
	//pixel値をdip値に前算
	//i_value	：	pixel値
	//Return　　：　pixel値からdip値に変算
	public static int calcPixelToRealDisplaySize(float i_value){
    	float dpi = Screen.dpi / 160.0f;
    	// Scales pixels to a 160-dpi base and rounds half up: 1080 px at 480 dpi is 1080 / 3 = 360
    	// (360.5 truncates to 360).
    	return (int)((i_value / dpi) + 0.5f);
	}
	
	public static float getIOSVersion()
	{
		float version = -1f;
		return version;
	}
	
	/// <summary>
	/// Facebook対応端末化の調査
	/// </summary>
	public static bool isSupportFacebookSDK()
	{
		// Returns false only when getIOSVersion reports exactly 5.0; getIOSVersion as shown
		// returns -1.
		if(5.0f == getIOSVersion())
		{
			return false;	
		}
		return true;	
	}	
		
}
