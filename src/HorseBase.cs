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
	}
}
