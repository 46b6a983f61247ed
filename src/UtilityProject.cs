/*
 * Turns horse game data into display values: localized strings for gender, race title, coat color,
 * month, popularity and comment, NGUI color-tagged weight changes, money in B/M/K units, sprite
 * names for class and rank, and textures loaded from Resources by numbered path. Texture setters
 * build a two-digit path, load it, and set it on a named child's renderer, doing nothing when the
 * load fails. Strings come from the Localiz and LocalizEn tables, so those must be filled before
 * these methods run.
 */
using UnityEngine;

public class UtilityProject
{
	public UtilityProject(){}
	
	/// <summary>
	/// Filled from Localiz.str once when the class's statics initialize; the array keeps the
	/// strings it held then, even if Localiz.str changes afterwards.
	/// </summary>
	public static string[] SexString = new string[3]
	{
		Localiz.str[683],
		Localiz.str[684],
		Localiz.str[777]
	};
	
	public static string getGenderString(int gender)
	{
		string strGender = string.Empty;
		
		// 0 and 2 have their own strings; every other value, including negatives, falls to
		// Localiz.str[1].
		if(0 == gender)
		{
			strGender = Localiz.str[0];
		}
		else if(2 == gender)
		{
			strGender = Localiz.str[777];
		}
		else
		{
			strGender = Localiz.str[1];
		}
		
		return strGender;
	}
	
	public static string getRaceTitleString(int runNum, int winNum, long totalPrize)
	{
		string strTitle = string.Empty;
	
		// Checks run top down: no races, then races but no wins, then prize bands. Example: 5
		// runs, 1 win, prize 8,000,000 passes the first band and stops at the 10,000,000 one.
		if(0 == runNum)
		{
			strTitle = Localiz.str[671];	//ROOKIE
			return strTitle;
		}
		
		if(0 < runNum && 0 == winNum)
		{
			strTitle = Localiz.str[672];	//NO WIN
			return strTitle;
		}
		
		if(totalPrize <= 5000000)
		{
			strTitle = Localiz.str[673];//500 HORSES
			return strTitle;
		}
		else if(totalPrize <= 10000000)
		{
			strTitle = Localiz.str[674];//1,000 HORSES
			return strTitle;
		}
		else if(totalPrize <= 16000000)
		{
			strTitle = Localiz.str[675];//1,600 HORSES
			return strTitle;
		}
		
		// Prizes above 16,000,000 get the literal "OP", not a localized string.
		return "OP";//OPEN TYPE
	}
	
	public static string getHorseHairColor(int horseHairColor)
	{
		string strHorseHairColor = string.Empty;
		if(2 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[676];
		}
		else if(1 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[703];
		}
		else if(5 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[677];
		}
		else if(6 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[678];
		}
		else if(3 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[679];
		}
		else if(4 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[680];
		}
		else if(7 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[681];
		}
		else if(8 == horseHairColor)
		{
			strHorseHairColor = Localiz.str[682];
		}
		// Codes outside 1 to 8 return the empty string.
		return strHorseHairColor;
	}
	
	public static void setHorseTextureBody(GameObject horseObject, int color)
	{
		// Body and baby textures number from 01: color 0 loads "horse_body_01".
		string strColor = string.Format("{0:D2}", color + 1);
		string strTexPath = "textures/horseAdult/body/horse_body_" + strColor;
		Texture resTexture = Resources.Load(strTexPath) as Texture;
		if(resTexture)
		{
			// Setting through renderer.material works on the renderer's own material instance, so
			// other horses sharing the material are unaffected.
			Renderer renderer = horseObject.transform.FindChild("body").renderer;
			if(renderer)
			{
				renderer.material.SetTexture("_MainTex", resTexture);
			}
		}
	}
	
	public static void setHorseTextureBaby(GameObject horseObject, int color)
	{
		string strColor = string.Format("{0:D2}", color + 1);
		Texture resTextureBody = Resources.Load("textures/horseBaby/body/horsebaby_body_" + strColor) as Texture;
		Texture resTextureHair = Resources.Load("textures/horseBaby/body/horsebaby_hair_" + strColor) as Texture;
		// Both textures must load; the body goes on material slot 0 and the hair on slot 1.
		if(resTextureBody && resTextureHair)
		{
			Renderer renderer = horseObject.transform.FindChild("Reference").renderer;
			if(renderer)
			{
				renderer.materials[0].SetTexture("_MainTex", resTextureBody);
				renderer.materials[1].SetTexture("_MainTex", resTextureHair);
			}
		}
	}
	
	public static void setHorseTextureMenko(GameObject horseObject, int color)
	{
		// Unlike body and baby, these accessory textures use color as is: color 3 loads
		// "horse_menko_03".
		string strColor = string.Format("{0:D2}", color);
		string strTexPath = "textures/horseAdult/menko/horse_menko_" + strColor;
		Texture resTexture = Resources.Load(strTexPath) as Texture;
		if(resTexture)
		{
			Renderer renderer = horseObject.transform.FindChild("menko_shadowroll").renderer;
			if(renderer)
			{
				// Menko and shadow roll share the "menko_shadowroll" child; menko sets the decal
				// slot and the shadow roll the main texture, so both can show together.
				renderer.material.SetTexture("_DecalTex", resTexture);
			}
		}
	}
	
	public static void setHorseTextureShadowRoll(GameObject horseObject, int color)
	{
		string strColor = string.Format("{0:D2}", color);
		string strTexPath = "textures/horseAdult/shadowroll/horse_ShadowRoll_" + strColor;
		Texture resTexture = Resources.Load(strTexPath) as Texture;
		if(resTexture)
		{
			Renderer renderer = horseObject.transform.FindChild("menko_shadowroll").renderer;
			if(renderer)
			{
				renderer.material.SetTexture("_MainTex", resTexture);
			}
		}
	}
	
	public static void setHorseTextureVantage(GameObject horseObject, int color)
	{
		string strColor = string.Format("{0:D2}", color);
		string strTexPath = "textures/horseAdult/vantage/horse_bandage_" + strColor;
		Texture resTexture = Resources.Load(strTexPath) as Texture;
		if(resTexture)
		{
			Renderer renderer = horseObject.transform.FindChild("bantage").renderer;
			if(renderer)
			{
				renderer.material.SetTexture("_MainTex", resTexture);
			}
		}
	}
	
	public static void setHorseTextureSaddleCloth(GameObject horseObject, int color)
	{
		string strColor = string.Format("{0:D2}", color);
		string strTexPath = "textures/horseAdult/zekken/horse_zekken_" + strColor;
		Texture resTexture = Resources.Load(strTexPath) as Texture;
		if(resTexture)
		{
			Renderer renderer = horseObject.transform.FindChild("zekken").renderer;
			if(renderer)
			{
				renderer.material.SetTexture("_MainTex", resTexture);
			}
		}
	}
	
	public static void setHorseTextureZekkenNumber(GameObject horseObject, int color, int number)
	{
		string strNumber = string.Format("{0:D2}", number);
		string strColorPreFix = string.Empty;
		// Colors 2, 1 and 5 select a B_, W_ or Y_ digit set; any other color leaves no prefix.
		if(2 == color)
		{
			strColorPreFix = "B_";
		}
		else if(1 == color)
		{
			strColorPreFix = "W_";
		}
		else if(5 == color)
		{
			strColorPreFix = "Y_";
		}
		
		// Example: color 1, number 7 loads "horse_numberW_07"; no separator sits between "number"
		// and the prefix.
		string strTexPath = "textures/horseAdult/number/horse_number" + strColorPreFix + strNumber;
		Texture resTexture = Resources.Load(strTexPath) as Texture;
		if(resTexture)
		{
			Renderer renderer = horseObject.transform.FindChild("zekken").renderer;
			if(renderer)
			{
				renderer.material.SetTexture("_DecalTex", resTexture);
			}
		}
	}
	
	public static string getWeightString(int now, int best, string defaultColor = "FFFFFF")
	{
		string weight = string.Empty + now + "kg";
		
		//bestが0だったり、今と同じだったらスルー
		if(best == 0 || now == best){
			weight += Localiz.str[685]; // (±0)
		}else{
			// Changes of 4 kg or more are wrapped in NGUI color tags, red for gains and blue for
			// losses, and defaultColor restores the text color after the number. Example: now 480,
			// best 474 gives "480kg([FF0000]+6[FFFFFF])"; 477 gives "480kg(+3)".
			if(Mathf.Abs(now - best) >= 4){
				if(now >= best){
					weight += "([FF0000]+" + (now - best) + "[" + defaultColor + "])";
				}else{
					weight += "([1E90FF]-" + (best - now)+ "[" + defaultColor + "])";
				}
			}else{
				if(now >= best){
					weight += "(+" + (now - best) + ")";
				}else{
					weight += "(-" + (best - now)+ ")";
				}
			}
		}
		
		return weight;
	}
	
	//　体重の数値を付けないヴァージョン
	public static string getWeightPulsMinusString(int now, int best, string defaultColor = "FFFFFF")
	{
		string strWeight = string.Empty;
		
		//bestが0だったり、今と同じだったらスルー
		if(best == 0 || now == best){
			// Same rules as getWeightString without the leading weight, and the no-change text
			// comes from a different Localiz entry.
			strWeight = Localiz.str[686]; // ±0
		}else{
			if(Mathf.Abs(now - best) >= 4){
				if(now >= best){
					strWeight = "([FF0000]+" + (now - best) + "[" + defaultColor + "])";
				}else{
					strWeight = "([1E90FF]-" + (best - now)+ "[" + defaultColor + "])";
				}
			}else{
				if(now >= best){
					strWeight = "(+" + (now - best) + ")";
				}else{
					strWeight = "(-" + (best - now)+ ")";
				}
			}
		}
		
		return strWeight;
	}
	
	public static string getHorseModelName(int state, int age, int date = 0)
	{
		string name = "horseAdultHi";
		// Only state 0 can use the baby model, and only while the age count is under one year.
		if(state == 0){
			int gotAge = getHorseAge(age, date);
			if(gotAge < 1){
				name = "horseBabyHi";
			}
		}
		return name;
	}
	
	public static int getHorseAge(int age, int date = 0)
	{
		// Integer division in steps of 48 after adding 8: age 39 gives 0 and age 40 gives 1.
		return (age + 8) / 48;
	}
	
	//　機種IDの取得
	public static int getPlatformId()
	{
		return 2;
	}
	
	///　所持金表示で使っている、単位変換
	public static string getShellString(int shell, bool unitFlag = false)
	{
		string strShell = string.Empty;
		// One unit of shell is 10 K; 100 units make 1 M and 100,000 make 1 B. Example: 123456
		// gives bb 1, mb 234, kb 560.
		int bb = shell / 100000;
		int mb = (shell - (bb * 100000)) / 100;
		int kb = ((shell - (bb * 100000)) - (mb * 100)) * 10;
		// At most the two largest nonzero units are shown: 123456 prints "1B 234M " and 2345
		// prints "23M 450K ", each with a trailing space.
		if(bb > 0)
		{
			strShell += bb + "B ";
			if(mb > 0)
			{
				strShell += mb + "M ";
			}
		}
		else if(mb > 0)
		{
			strShell += mb + "M ";
			if(kb > 0)
			{
				strShell += kb + "K ";
			}
		}
		else if(kb > 0)
		{
			strShell += kb + "K ";
		}
		else
		{
			// Zero and negative amounts both print "0", since no unit count is above zero.
			strShell += "0";
		}
		
		//　末尾に単位をつける
		if(unitFlag)
		{
			strShell += Localiz.str[689];
		}
		
		return strShell;
	}
	
	///　英語の月文字列取得
	public static string getMonthFullString(int month)
	{
		string strMonth = string.Empty;
		// Months 1 to 12 map to LocalizEn entries 0 to 11; any other value gives the empty string.
		switch(month)
		{		
			case 1:
				strMonth = LocalizEn.str[0];
				break;
			case 2:
				strMonth = LocalizEn.str[1];
				break;
			case 3:
				strMonth = LocalizEn.str[2];
				break;
			case 4:
				strMonth = LocalizEn.str[3];
				break;
			case 5:
				strMonth = LocalizEn.str[4];
				break;
			case 6:
				strMonth = LocalizEn.str[5];
				break;
			case 7:
				strMonth = LocalizEn.str[6];
				break;
			case 8:
				strMonth = LocalizEn.str[7];
				break;
			case 9:
				strMonth = LocalizEn.str[8];
				break;
			case 10:
				strMonth = LocalizEn.str[9];
				break;
			case 11:
				strMonth = LocalizEn.str[10];
				break;
			case 12:
				strMonth = LocalizEn.str[11];
				break;
			default:
				strMonth = string.Empty;
				break;
		}
		
		return strMonth;
	}
	
	public static string getMonthShortString(int month)
	{
		string strMonth = string.Empty;
		// Short names sit twelve entries after the full names, at 12 to 23.
		switch(month)
		{		
			case 1:
				strMonth = LocalizEn.str[12];
				break;
			case 2:
				strMonth = LocalizEn.str[13];
				break;
			case 3:
				strMonth = LocalizEn.str[14];
				break;
			case 4:
				strMonth = LocalizEn.str[15];
				break;
			case 5:
				strMonth = LocalizEn.str[16];
				break;
			case 6:
				strMonth = LocalizEn.str[17];
				break;
			case 7:
				strMonth = LocalizEn.str[18];
				break;
			case 8:
				strMonth = LocalizEn.str[19];
				break;
			case 9:
				strMonth = LocalizEn.str[20];
				break;
			case 10:
				strMonth = LocalizEn.str[21];
				break;
			case 11:
				strMonth = LocalizEn.str[22];
				break;
			case 12:
				strMonth = LocalizEn.str[23];
				break;
			default:
				strMonth = string.Empty;
				break;
		}
		
		return strMonth;
	}
	
	///　人気順位の文字列取得
	public static string getPopularString(int place)
	{
		string popular = string.Empty;
		// Places 1 to 3 get their own suffix entry; every other place, including 0 or negatives,
		// gets entry 27.
		switch(place)
		{
			case 1:
				popular = place + " " + LocalizEn.str[24] ;
				break;
			case 2:
				popular = place + " " + LocalizEn.str[25] ;
				break;
			case 3:
				popular = place + " " + LocalizEn.str[26] ;
				break;				
			default:
				popular = place + " " + LocalizEn.str[27] ;
				break;				
		}
		
		return popular;
	}
	
	//農場一覧の階級画像の設定
	public static string getClassSpriteName(HorseBase.STATUS status)
	{
		string strClassSpriteName = string.Empty;
		//農場一覧の左上のレアリティ、階級の表示設定
		switch(status.lifeRank)
		{
			// lifeRank 0 and any unlisted value both show the child class sprite.
			case 0:		//使用不明
				strClassSpriteName = "FarmStatusClassChild";
				break;
			case 1://駆け出し
				strClassSpriteName = "FarmStatusClassNew";
				break;
			case 2://無勝
		        strClassSpriteName = "FarmStatusClassNoWin";
				break;
			case 3://500馬
		        strClassSpriteName = "FarmStatusClass500";
				break;
			case 4://1000馬
				strClassSpriteName = "FarmStatusClass1000";
				break;
			case 5://1600馬
				strClassSpriteName = "FarmStatusClass1600";
				break;
			case 6://オープン
				strClassSpriteName = "FarmStatusClassOpen";
				break;
			case 7://繁殖馬
				strClassSpriteName = "FarmStatusClassBreeding";
				break;
			default:
				strClassSpriteName = "FarmStatusClassChild";
				break;
		}
		
		return strClassSpriteName;
	}
	
	//農場一覧、レースホースのランクの画像設定
	public static string getRankSpriteName(int rank)
	{
		string strRankSpriteName = string.Empty;
		//農場一覧の右上のランクの表示設定
		switch(rank)
		{
			// Tens give the letter and ones the modifier (+ or doubled letter); 0 is P, and any
			// unlisted code shows the Unknown sprite.
			case 10: //D
		        strRankSpriteName = "FarmStatusRankD";
				break;
			case 11: //D+
				strRankSpriteName = "FarmStatusRankDPlus";
				break;			
			case 20: //C
				strRankSpriteName = "FarmStatusRankC";
				break;			
			case 21: //C+
				strRankSpriteName = "FarmStatusRankCPlus";
				break;			
			case 30: //B
				strRankSpriteName = "FarmStatusRankB";
				break;			
			case 31: //B+
				strRankSpriteName = "FarmStatusRankBPlus";
				break;			
			case 40: //A
				strRankSpriteName = "FarmStatusRankA";
				break;			
			case 41: //A+
				strRankSpriteName = "FarmStatusRankAPlus";
				break;			
			case 42: //AA
				strRankSpriteName = "FarmStatusRankAA";
				break;			
			case 50: //S
				strRankSpriteName = "FarmStatusRankS";
				break;			
			case 51: //S+
				strRankSpriteName = "FarmStatusRankSPlus";
				break;			
			case 52: //SS
				strRankSpriteName = "FarmStatusRankSS";
				break;			
			case 0:	 //P
				strRankSpriteName = "FarmStatusRankP";
				break;
			default:
				strRankSpriteName = "FarmStatusRankUnknown";
				break;
		}
		
		return strRankSpriteName;
	}
	
	/// <summary>
	/// 農場一覧における、ランクによって出てくる有り難いお言葉のコメントベースを生成
	/// </summary>
	public static string getComment(int rankCapacity, out string windowName)
	{
		string comment = string.Empty;
		// windowName is set to empty on every path and returned that way.
		windowName = string.Empty;
		
		switch(rankCapacity)
		{
			case 52://SS
		        comment += Localiz.str[690];
				break;
			case 51://S+
				comment += Localiz.str[691]	;
				break;
			case 50://S
				comment += Localiz.str[692];
				break;
			case 40://A
			case 41://A+
			case 42://AA
				comment += Localiz.str[693];
				break;
			case 30://B
			case 31://B+
				comment += Localiz.str[694];
				break;
			case 20://C
			case 21://C+
				comment += Localiz.str[695];
				break;
			case 11://D+
			case 10://D
			// D, D+ and any code not listed above share the lowest comment.
			default:
				comment += Localiz.str[696];
				break;		
		}
		
		return comment;
	}
}
