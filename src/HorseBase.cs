using UnityEngine;
using System.Collections;

/// <summary>
/// A horse model with its status and animation. The factories put the named script (HorseBase or
/// a subclass) on a model of prefabs/horses/ and give it Status and Anime; the setMaterial*
/// methods put the coat, white mark and gear textures on the model's materials.
/// Models: horseBabyHi has Reference (body, hair); horseBody has HorseSkeleton2/Reference (body);
/// horseJockeyHi has horse and horse2 (menko/shadow roll, body/bandage) and jockey (helmet, dress).
/// </summary>
public class HorseBase : MonoBehaviour
{
	public class STATUS
	{
		public int Id;
		public string Name = string.Empty;
		public int Sex;
		public int Age;
		public int rankCapacity;
		public int lifeRank;
		public int hairColor;
		public int headWhitespot;
		public int legWhitespotFL;
		public int legWhitespotFR;
		public int legWhitespotBL;
		public int legWhitespotBR;
		public int Mentality;
		public int MentalityForce;
		public int Weight;
		public int WeightBest;
		public int Tired;
		public int min_age;
		public int fin_peak_age;
		// 成長率 (1/10 %)
		public int total_max_percent;
		public int GrowthGauge;

		/// <summary>
		/// The growth total in tenths of a percent once v more tenths are added.
		/// </summary>
		public float getTotalMaxPercent(int v)
		{
			return total_max_percent + v;
		}
	}

	private STATUS status;
	private AnimationBase anime;
	private bool _loadingHideFlag = false;

	public STATUS Status
	{
		get { return status; }
	}

	public AnimationBase Anime
	{
		get { return anime; }
	}

	/// <summary>
	/// While true the model's renderers are off (the model is still being dressed).
	/// </summary>
	public bool loadingHideFlag
	{
		get { return _loadingHideFlag; }
		set {
			_loadingHideFlag = value;
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
				r.enabled = !value;
			}
		}
	}

	/// <summary>
	/// Makes the horse model modelName under parent with the script scriptName, from the server's
	/// horse record (string values).
	/// </summary>
	public static HorseBase createHorse(Hashtable hash, Transform parent, string scriptName, string modelName)
	{
		return createHorse(getStatus(hash), parent, scriptName, modelName);
	}

	/// <summary>
	/// The STATUS of a server's horse record (string values).
	/// </summary>
	public static STATUS getStatus(Hashtable hash)
	{
		STATUS s = new STATUS();
		s.Id = getInt(hash, "horse_id");
		s.Name = hash.ContainsKey("name") ? (string)hash["name"] : string.Empty;
		s.Sex = getInt(hash, "sex");
		s.Age = getInt(hash, "age");
		s.rankCapacity = getInt(hash, "rank_capacity");
		s.lifeRank = getInt(hash, "life_rank");
		s.hairColor = getInt(hash, "hair_color");
		s.headWhitespot = getInt(hash, "head_whitespot");
		s.legWhitespotFL = getInt(hash, "leg_whitespot_fl");
		s.legWhitespotFR = getInt(hash, "leg_whitespot_fr");
		s.legWhitespotBL = getInt(hash, "leg_whitespot_bl");
		s.legWhitespotBR = getInt(hash, "leg_whitespot_br");
		s.Mentality = getInt(hash, "mentality");
		s.MentalityForce = getInt(hash, "mentality_force");
		s.Weight = getInt(hash, "weight");
		s.WeightBest = getInt(hash, "weight_best");
		s.Tired = getInt(hash, "tired");
		s.min_age = getInt(hash, "min_age");
		s.fin_peak_age = getInt(hash, "fin_peak_age");
		s.total_max_percent = getInt(hash, "total_max_percent");
		s.GrowthGauge = getInt(hash, "growth_gauge");
		return s;
	}

	/// <summary>
	/// Makes the horse model modelName under parent with the script scriptName, from a STATUS.
	/// </summary>
	public static HorseBase createHorse(STATUS status, Transform parent, string scriptName, string modelName)
	{
		GameObject horse = (GameObject)Instantiate(Resources.Load("prefabs/horses/" + modelName));
		horse.name = modelName;
		horse.transform.parent = parent;
		return setHorse(status, horse, scriptName);
	}

	/// <summary>
	/// Puts the script scriptName on an existing horse model.
	/// </summary>
	public static HorseBase setHorse(STATUS status, GameObject horse, string scriptName)
	{
		HorseBase horseBase = (HorseBase)horse.AddComponent(scriptName);
		horseBase.status = status;
		horseBase.anime = horse.GetComponent<AnimationBase>();
		if (horseBase.anime == null) {
			horseBase.anime = horse.AddComponent<AnimationBase>();
		}
		return horseBase;
	}

	// A missing or empty value is 0.
	static int getInt(Hashtable hash, string key)
	{
		string v = hash[key] as string;
		return string.IsNullOrEmpty(v) ? 0 : int.Parse(v);
	}

	public void changeLayer(int layer)
	{
		UtilityFunction.setlayer(gameObject, layer);
	}

	public void setMaterialBabyBody(int hairColor)
	{
		UtilityProject.setHorseTextureBaby(gameObject, hairColor);
	}

	public void setMaterialBabyMark(int head, int fl, int fr, int bl, int br)
	{
		setMark(getMaterial("Reference", 0), "textures/horseBaby/mark/horsebaby_", head, fl, fr, bl, br);
	}

	public void setMaterialNakedBody(int bodyColour)
	{
		getMaterial("HorseSkeleton2/Reference", 0).SetTexture("_MainTex", loadTexture("textures/horseAdult/body/horse_body", bodyColour));
	}

	public void setMaterialNakedMark(int head, int fr, int fl, int br, int bl)
	{
		setMark(getMaterial("HorseSkeleton2/Reference", 0), "textures/horseAdult/mark/horse_", head, fl, fr, bl, br);
	}

	public void setMaterialRaceHiMenkoWithShadowRoll(int menko, int shadowRoll)
	{
		setMenkoWithShadowRoll("horse", menko, shadowRoll);
	}

	public void setMaterialRaceHiMenkoWithShadowRoll2(int menko, int shadowRoll)
	{
		setMenkoWithShadowRoll("horse2", menko, shadowRoll);
	}

	public void setMaterialRaceHiBodyWithBandage(int body, int bandage, int menko)
	{
		setBodyWithBandage("horse", body, bandage, menko);
	}

	public void setMaterialRaceHiBodyWithBandage2(int body, int bandage, int menko)
	{
		setBodyWithBandage("horse2", body, bandage, menko);
	}

	public void setMaterialRaceHiDressDesignWithDressPattern(int design, int patternColor)
	{
		getMaterial("jockey", 1).SetTexture("_MainTex", loadTexture("textures/horseJockeyJockey/jockey_dress", design, patternColor));
	}

	public void setMaterialRaceHiHelmetWithDressColor(int helmet, int dressColor)
	{
		getMaterial("jockey", 0).SetTexture("_MainTex", loadTexture("textures/horseJockeyJockey/jockey_helmet_tops", dressColor, helmet));
	}

	public void setMaterialRaceHiMark(int head, int fr, int fl, int br, int bl)
	{
		setMark(getMaterial("horse", 1), "textures/horseAdult/mark/horse_", head, fl, fr, bl, br);
	}

	public void setMaterialRaceHiMark2(int head, int fr, int fl, int br, int bl)
	{
		setMark(getMaterial("horse2", 1), "textures/horseAdult/mark/horse_", head, fl, fr, bl, br);
	}

	void setMenkoWithShadowRoll(string mesh, int menko, int shadowRoll)
	{
		getMaterial(mesh, 0).SetTexture("_DecalTex", loadTexture("textures/horseJockeyHorse/horse_menko_shadowroll", menko, shadowRoll));
	}

	// A body under a menko ("m") has its face drawn by the menko; without one it is "n".
	void setBodyWithBandage(string mesh, int body, int bandage, int menko)
	{
		string path = "textures/horseJockeyHorse/Horse_body_bandage_" + (menko > 0 ? "m" : "n");
		getMaterial(mesh, 1).SetTexture("_MainTex", loadTexture(path, body, bandage));
	}

	Material getMaterial(string mesh, int index)
	{
		Renderer r = transform.FindChild(mesh).renderer;
		return index == 0 ? r.material : r.materials[index];
	}

	// path_NN[_NN...]
	static Texture loadTexture(string path, params int[] numbers)
	{
		foreach (int n in numbers) {
			path += "_" + string.Format("{0:D2}", n);
		}
		return Resources.Load(path) as Texture;
	}

	// White marks <path>head_NN, fl_NN, fr_NN, bl_NN, br_NN as _MarkHead ... _MarkBR; 0 is none.
	static void setMark(Material material, string path, int head, int fl, int fr, int bl, int br)
	{
		string[] parts = { "Head", "FL", "FR", "BL", "BR" };
		int[] marks = { head, fl, fr, bl, br };
		for (int i = 0; i < parts.Length; i++) {
			Texture tex = marks[i] > 0 ? loadTexture(path + parts[i].ToLower(), marks[i]) : null;
			material.SetTexture("_Mark" + parts[i], tex);
		}
	}
}
