using UnityEngine;

/// <summary>
/// English strings read by index: month names, short month names, place suffixes and the
/// take-over page title.
/// </summary>
public static class LocalizEn {

	public static string[] str = {

		"January","February","March","April","May","June",
		"July","August","September","October","November","December",

		"Jan","Feb","Mar","Apr","May","Jun",
		"Jul","Aug","Sep","Oct","Nov","Dec",

		"st","nd","rd","th",

		"Data Inheritance",
	};
}
