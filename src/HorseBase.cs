using UnityEngine;
using System.Collections;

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
		public int total_max_percent;
		public int GrowthGauge;

		public float getTotalMaxPercent(int v)
		{
			return 0f;
		}
	}

	private STATUS status;
	private AnimationBase anime;

	public bool loadingHideFlag;

	public STATUS Status
	{
		get { return status; }
	}

	public AnimationBase Anime
	{
		get { return anime; }
	}

	/// <summary>
	/// Makes the horse model modelName under parent with the script scriptName, from a server hash.
	/// </summary>
	public static HorseBase createHorse(Hashtable hash, Transform parent, string scriptName, string modelName)
	{
		return null;
	}

	/// <summary>
	/// Makes the horse model modelName under parent with the script scriptName, from a STATUS.
	/// </summary>
	public static HorseBase createHorse(STATUS status, Transform parent, string scriptName, string modelName)
	{
		return null;
	}

	/// <summary>
	/// Puts the script scriptName on an existing horse model.
	/// </summary>
	public static HorseBase setHorse(STATUS status, GameObject horse, string scriptName)
	{
		return null;
	}

	public void changeLayer(int layer)
	{
	}

	public void setMaterialBabyBody(int hairColor)
	{
	}

	public void setMaterialBabyMark(int head, int fl, int fr, int bl, int br)
	{
	}

	public void setMaterialNakedBody(int bodyColour)
	{
	}

	public void setMaterialNakedMark(int head, int fr, int fl, int br, int bl)
	{
	}

	public void setMaterialRaceHiMenkoWithShadowRoll(int menko, int shadowRoll)
	{
	}

	public void setMaterialRaceHiMenkoWithShadowRoll2(int menko, int shadowRoll)
	{
	}

	public void setMaterialRaceHiBodyWithBandage(int body, int bandage, int menko)
	{
	}

	public void setMaterialRaceHiBodyWithBandage2(int body, int bandage, int menko)
	{
	}

	public void setMaterialRaceHiDressDesignWithDressPattern(int design, int patternColor)
	{
	}

	public void setMaterialRaceHiHelmetWithDressColor(int helmet, int dressColor)
	{
	}

	public void setMaterialRaceHiMark(int head, int fr, int fl, int br, int bl)
	{
	}

	public void setMaterialRaceHiMark2(int head, int fr, int fl, int br, int bl)
	{
	}
}
