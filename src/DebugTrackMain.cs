/*
 * Sets up a race in a debug scene without server data. Start first registers asset bundle names
 * from a text table in Resources. It then reads horse stats from the XML that LoadHorseStatus
 * provides. It fills a OneRaceData with race settings from the inspector fields plus one horse
 * entry per race slot, and hands it to the RaceAllManager on the same object. The track ID comes
 * from dynamicRetrieval, which looks for a known course object in the scene.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using UnityEngine;


/// <summary>
/// [ デバッグ用シーンで使います ]
/// </summary>
public class DebugTrackMain : MonoBehaviour {

	/// <summary>
	/// Copied unchanged into raceData.ground. The value is not range-checked here.
	/// </summary>
	public int	grassdirt;
	/// <summary>
	/// Copied unchanged into raceData.inout.
	/// </summary>
	public int	inout;
	public int	raceType;						// レースの種類
	/// <summary>
	/// Sent as the race distance. The default of 2000 applies only when the inspector value is left
	/// unchanged.
	/// </summary>
	public int	courseLength = 2000;			// base length of 2000
	
	/// <summary>
	/// Fetched from this same GameObject in Start, so RaceAllManager must sit beside this script or
	/// the createRaceObj call fails on null.
	/// </summary>
	private RaceAllManager	raceAllManager;
	
	void Start() {
		
		//アセットハウスに情報を登録
		assetHelper();
		
		// The XML string is read once, and every horse and track value below is parsed from it.
		LoadHorseStatus loadHorseData = new LoadHorseStatus();
		loadHorseData.setHorseData();
		string statusXml = loadHorseData.getStatusXml();
		
		// 文字列を解析する為のXMLクラスを作成し、
		// チェックしたいノードのXpathを渡し指すノードを指す
		XMLStringParser xsp = new XMLStringParser( statusXml, "/root/horseStatus" );
		
		// テストデータ作成
		//XML from loadHorseStatus.cs bascially it determines horse stats for its debug
		OneRaceData oneRaceData = new OneRaceData();
		oneRaceData.raceData = new OneRaceRaceData();
		
		// dynamic retrieval of track from current loaded course prefab - need to add/append new courses if implemented
		oneRaceData.raceData.racetrack_id	= dynamicRetrieval();
		
		// the ground (grass or dirt) & track conditions (for later development)
		oneRaceData.raceData.ground				= grassdirt; 			// Surface Type
		oneRaceData.raceData.inout				= inout;				// Elevation Type
		
		oneRaceData.raceData.distance					= courseLength;
		
		oneRaceData.raceData.race_type					= raceType;
		oneRaceData.raceData.weather					= 0;
		oneRaceData.raceData.open_id					= 0;
		oneRaceData.raceData.race_id					= 0;			// Race ID
		oneRaceData.raceData.date						= 0;
		oneRaceData.raceData.number						= 0;
		oneRaceData.raceData.name						= "DEBUG RACE"; // Name
		
		oneRaceData.raceData.rank						= 0;
		oneRaceData.raceData.age_lower					= 0;
		oneRaceData.raceData.age_apper					= 0;
		// All three condition fields take the same trackCondition value from node 0, so grass and
		// dirt share one condition. int.Parse throws FormatException on non-integer text, which
		// ends Start before the race is created.
		oneRaceData.raceData.special_condition			= 
			int.Parse(xsp.getNodeString(0, "trackCondition"));
		oneRaceData.raceData.dirt_condition				= 
			int.Parse(xsp.getNodeString(0, "trackCondition"));
		oneRaceData.raceData.grass_condition			= 
			int.Parse(xsp.getNodeString(0, "trackCondition"));
		
		oneRaceData.raceData.money		= 0;
		
		// The list receives RaceUtility.HORSE_AMOUNT entries, and entry i reads its values from
		// node index i of /root/horseStatus.
		oneRaceData.horseDataList = new ArrayList();
		// RaceUtility.HORSE_AMOUNT: number of horses in a race
		for ( int i = 0 ; i < RaceUtility.HORSE_AMOUNT ; i++ ) {
			
			OneRaceHorseData oneRaceHorseData = new OneRaceHorseData();
			
			//Which is your horse? ( Just makes it the first horse return to racestartcanvas )
			if(i == 0){
				// Only slot 0 is flagged as the player's own horse.
				oneRaceHorseData.mine_flg				= true;
			}
			else{
				oneRaceHorseData.mine_flg				= false;
			}
			
			// General information parsed out of the debug xml.
			oneRaceHorseData.number					= i;
			oneRaceHorseData.horse_id				= 0;
			// The name is kept as text. Every other stat below is parsed with int.Parse, and
			// fields with no XML source are set to 0.
			oneRaceHorseData.name					= xsp.getNodeString(i, "horseName");
			oneRaceHorseData.phylesis_id			= 0;
			oneRaceHorseData.sex					= 0;
			oneRaceHorseData.hair_color				= 0;
			oneRaceHorseData.head_whitespot			= 0;
			oneRaceHorseData.leg_whitespot_fl		= 0;
			oneRaceHorseData.leg_whitespot_fr		= 0;
			oneRaceHorseData.leg_whitespot_bl		= 0;
			oneRaceHorseData.leg_whitespot_br		= 0;
			oneRaceHorseData.generation				= 0;
			oneRaceHorseData.all_money				= 0;
			oneRaceHorseData.reception_money		= 0;
			oneRaceHorseData.running_style			= 
				int.Parse(xsp.getNodeString(i, "runningStyle"));
			oneRaceHorseData.age					= 0;
			oneRaceHorseData.g1_win_count			= 0;
			// mentality is filled from the condition node.
			oneRaceHorseData.mentality				=
				int.Parse(xsp.getNodeString(i, "condition"));
			oneRaceHorseData.tired					= 
				int.Parse(xsp.getNodeString(i, "tired"));
			oneRaceHorseData.old_weight				= 0;
			oneRaceHorseData.weight					= 
				int.Parse(xsp.getNodeString(i, "nowWeight"));
			oneRaceHorseData.stamina				= 
				int.Parse(xsp.getNodeString(i, "stamina"));
			oneRaceHorseData.distance				= 
				int.Parse(xsp.getNodeString(i, "distance"));
			oneRaceHorseData.speed					=
				int.Parse(xsp.getNodeString(i, "speed"));
			oneRaceHorseData.accelerate				= 
				int.Parse(xsp.getNodeString(i, "accelerate"));
			oneRaceHorseData.spirit					= 
				int.Parse(xsp.getNodeString(i, "spirit"));
			oneRaceHorseData.temperament			= 
				int.Parse(xsp.getNodeString(i, "temperament"));
			oneRaceHorseData.gate					= 
				int.Parse(xsp.getNodeString(i, "gate"));
			oneRaceHorseData.fr						= 
				int.Parse(xsp.getNodeString(i, "fr"));
			oneRaceHorseData.stalker				= 
				int.Parse(xsp.getNodeString(i, "stalker"));
			oneRaceHorseData.sotp					= 
				int.Parse(xsp.getNodeString(i, "sotp"));
			oneRaceHorseData.offer					= 
				int.Parse(xsp.getNodeString(i, "offer"));
			oneRaceHorseData.dirt					= 
				int.Parse(xsp.getNodeString(i, "dirt"));
			oneRaceHorseData.bad_track				= 
				int.Parse(xsp.getNodeString(i, "badTrack"));
			oneRaceHorseData.small_turning_circle	= 
				int.Parse(xsp.getNodeString(i, "smallTurningCircle"));
			oneRaceHorseData.anti_clockwise			= 
				int.Parse(xsp.getNodeString(i, "antiClockwise"));
			oneRaceHorseData.clockwise				= 
				int.Parse(xsp.getNodeString(i, "clockwise"));
			oneRaceHorseData.slope					= 
				int.Parse(xsp.getNodeString(i, "slope"));
			oneRaceHorseData.best_weight			= 
				int.Parse(xsp.getNodeString(i, "bestWeight"));
			oneRaceHorseData.good_distance			= 
				int.Parse(xsp.getNodeString(i, "goodDistance"));
			oneRaceHorseData.growth_peak			= 0;
			oneRaceHorseData.growth_duration		= 0;
			oneRaceHorseData.health					= 0;
			
			oneRaceData.horseDataList.Add(oneRaceHorseData);
		}
		
		// Debug: Create instance of the race
		raceAllManager = GetComponent<RaceAllManager>();
		// Called only after the whole race data object is built. Only the race data is supplied,
		// and the remaining arguments are null and false.
		raceAllManager.createRaceObj( oneRaceData , null , null, null, false );
	}
	
	/// <summary>
	/// [ course ID retrieval ]
	/// (created exclusively for debug purposes)
	/// 
	/// Changes the track course ID based on the model prefab currently within the scene.
	/// </summary>
	public int dynamicRetrieval(){
		
		// Checks course object names in a fixed order and returns the ID paired with the first one
		// found. If both courseTokyo and courseChukyo are loaded, courseChukyo is checked first,
		// so the result is 6.
		if(GameObject.Find ("courseChukyo")){
			
			Debug.Log ("course Chukyo");
			return 6;
			
		}
		
		if(GameObject.Find ("courseFukushima")){
			
			Debug.Log ("course Fukushima");
			return 2;
			
		}
		
		if(GameObject.Find ("courseHakodate")){
			
			Debug.Log ("course Hakodate");
			return 1;
			
		}
		
		if(GameObject.Find ("courseHanshin")){
			
			Debug.Log ("course Hanshin");
			return 8;
			
		}
		
		if(GameObject.Find ("courseKokura")){
			
			Debug.Log ("course Kokura");
			return 9;
			
		}
		
		if(GameObject.Find ("courseKyoto")){
			
			Debug.Log ("course Kyoto");
			return 7;
			
		}
		
		if(GameObject.Find ("courseLongChamp")){
			
			Debug.Log ("course LongChamp");
			return 12;
			
		}
		
		if(GameObject.Find ("courseMeydan")){
			
			Debug.Log ("course Meydan");
			return 11;
			
		}
		
		if(GameObject.Find ("courseNakayama")){
			
			Debug.Log ("course Nakayama");
			return 5;
			
		}
		if(GameObject.Find ("courseNiigata")){
			
			Debug.Log ("course Niigata");
			return 3;
			
		}
		
		if(GameObject.Find ("courseSapporo")){
			
			Debug.Log ("course Sapporo");
			return 0;
			
		}
		
		if(GameObject.Find ("courseTokyo")){
			
			Debug.Log ("course Tokyo");
			return 4;
			
		}
		
		if(GameObject.Find ("courseFunabashi")){
			
			Debug.Log ("course Funabashi");
			return 13;
			
		}
		
		if(GameObject.Find ("courseOi")){
			
			Debug.Log ("course Oi");
			return 14;
			
		}
		
		if(GameObject.Find ("courseKawasaki")){
			
			Debug.Log ("course Kawasaki");
			return 16;
			
		}
		
		if(GameObject.Find ("courseMorioka")){
			
			Debug.Log ("course Morioka");
			return 18;
			
		}
		
		if(GameObject.Find ("courseUrawa")){
			
			Debug.Log ("course Urawa");
			return 19;
			
		}
		
		if(GameObject.Find ("courseSeoul")){
			
			Debug.Log ("course Seoul");
			return 20;
			
		}
		
		if(GameObject.Find ("coursePusan")){
			
			Debug.Log ("course Pusan");
			return 21;
			
		}
		
		if(GameObject.Find ("courseJeju")){
			
			Debug.Log ("course Jeju");
			return 22;
			
		}
		
		if(GameObject.Find ("courseSantaanita")){
			
			Debug.Log ("course Santaanita");
			return 26;
			
		}
		
		if(GameObject.Find ("courseShatin")){
			
			Debug.Log ("course Shatin");
			return 27;
			
		}
		
		if(GameObject.Find ("courseAscot")){
			
			Debug.Log ("course Ascot");
			return 28;
			
		}
		
		if(GameObject.Find ("courseHappyvalley")){
			
			Debug.Log ("course Happyvalley");
			return 29;
			
		}
		// With no known course object, an error is logged and -1 is returned. Start stores that as
		// racetrack_id without checking it.
		Debug.LogError("You have not set a course prefab");
		return -1;
	}
	
	// 概要 アセットバンドルの参照テーブルをセットする
	private void assetHelper() {
		
        // Resources.Load returns null when text/bat is missing, and reading .text then throws.
        TextAsset batAsset = (TextAsset)Resources.Load("text/bat");
        // Windows line endings become \n, so splitting on \n leaves no trailing \r on the last
        // column.
        string txt = Regex.Replace( batAsset.text, "\\r\\n", "\n" );
		
        string[] lines = txt.Split('\n');
        
        // The table is cleared before it is filled, so a second call keeps only the entries from
        // the latest read.
        AssetBundleManager.Instance.clearTable();
        
        foreach ( string line in lines ) {
            string[] columns = line.Split( ',' );
            
            //要素数エラー処理
            if( columns.Length < 3 ) {
                // Lines with fewer than three columns are skipped, such as a blank final line.
                continue;
            }
            
            // Column 0 and any column past index 2 are ignored. For example, the line "a,b,c"
            // registers b with c.
            AssetBundleManager.Instance.setTable( columns[ 1 ], columns[ 2 ] );
        }
	}
}
