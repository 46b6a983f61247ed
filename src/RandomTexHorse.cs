/*
 * Picks random textures for one race horse and its jockey when the object wakes up. The horse's
 * number comes from the name of the object three levels up, and that number fixes the number cloth
 * and the cap colour. Random draws choose the remaining texture indexes. Each texture is loaded
 * from Resources by a built name and set on one of three material slots of this renderer.
 */
using System;

using UnityEngine;

/// <summary>
/// ランダム馬テクスチャ
/// </summary>

public class RandomTexHorse : MonoBehaviour {
    // テクスチャディレクトリ
    private const String TEXTURE_DIRECTORY = "textures/horseJockeyHorse/";
    private const String TEXTURE_DIRECTORY2 = "textures/horseJockeyJockey/";

    // 適用テクスチャ
    public Texture tex;

    // テクスチャパラメータ
    private int ichi;
    private int ju;
    private int hyaku;
    private int sen;
    private int man;
    public String texname_leg;

    private int number;
    public int number_color;
    public String texname_number;

    // One generator for every horse: generators made in the same frame would share a time seed.
    private static System.Random r = new System.Random();

    /// <summary>
    /// 開始
    /// </summary>
    void Awake() {
	// 親の名前「raceHorse**」から番号を取得
	string raceHorseName = transform.parent.parent.parent.name;

	// A parent named "raceHorse07" becomes "07" and then 7; whatever follows the prefix must parse
	// as an integer or int.Parse throws.
	int id = int.Parse (raceHorseName.Replace ("raceHorse", string.Empty));
	// 馬服・帽子
	int color = 0;
	// Ids 1 to 5 map to colours 1 to 5, and ids 6 to 12 share colours in pairs: 6 gets 5, 7 and 8
	// get 6, 9 and 10 get 7, 11 and 12 get 8. Any other id keeps colour 0.
	switch (id) {
	case 1:	color = 1;	break;
	case 2:	color = 2;	break;
	case 3:	color = 3;	break;
	case 4:	color = 4;	break;
	case 5:	color = 5;	break;
	case 6:	color = 5;	break;
	case 7:	color = 6;	break;
	case 8:	color = 6;	break;
	case 9:	color = 7;	break;
	case 10:color = 7;	break;
	case 11:color = 8;	break;
	case 12:color = 8;	break;
	}

	// Next(12) returns 0 to 11, so each index here runs 1 to 12 after the increment; Next(6) and
	// Next(8) below likewise give 1 to 6 and 1 to 8.
	int first = r.Next (12);
	first++;

	int second = r.Next (12);
	second++;

	// last feeds both the bandage texture and the helmet texture, so those two always share the
	// same second index.
	int last = r.Next (12);
	last++;

	// ゼッケン
	int third = r.Next (6);
	third++;

	// 馬脚
	int fourth = r.Next (12);
	fourth++;

	// 包帯
	int fifth = r.Next (8);
	fifth++;

	// D2 pads to two digits, so third 3 and id 7 give "03_07".
	texname_number = string.Format("{0:D2}",        third)	+ "_"
		+ string.Format("{0:D2}", id);

	tex = Resources.Load(TEXTURE_DIRECTORY + "horse_zekken_number_"
			     + texname_number) as Texture;
	// Slot 0 takes the number cloth as main texture and the face gear as decal, slot 1 the body
	// with bandage, slot 2 the jockey helmet; the renderer needs at least three materials.
	transform.renderer.materials[0].SetTexture("_MainTex", tex);

	tex = Resources.Load(TEXTURE_DIRECTORY + "horse_menko_shadowroll_"
			     + string.Format("{0:D2}", first)   + "_"
			     + string.Format("{0:D2}", second)) as Texture;
	transform.renderer.materials[0].SetTexture("_DecalTex", tex);

	tex = Resources.Load(TEXTURE_DIRECTORY + "Horse_body_bandage_n_"
			     + string.Format("{0:D2}", fifth)	+ "_"
			     + string.Format("{0:D2}", last)) as Texture;
	transform.renderer.materials[1].SetTexture("_MainTex", tex);

	tex = Resources.Load (TEXTURE_DIRECTORY2 + "jockey_helmet_tops_"
			      + string.Format("{0:D2}", color) + "_"
			      + string.Format("{0:D2}", last)) as Texture;
	transform.renderer.materials[2].SetTexture("_MainTex", tex);
    }

    // フレーム更新
    void Update () {
    }
}
