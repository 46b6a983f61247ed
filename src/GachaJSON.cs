/*
 * Static helpers that read one field of a JSONObject and return an empty string, 0 or null when
 * the field is absent.
 */
using UnityEngine;

public class GachaJSON : MonoBehaviour
{
	public static string getByJsonToString(JSONObject json, string fieldname)
	{
		JSONObject field = json.GetField(fieldname);
		if (!field)
		{
			return string.Empty;
		}
		return field.str;
	}

	public static int getByJsonToInteger(JSONObject json, string fieldname)
	{
		JSONObject field = json.GetField(fieldname);
		if (!field)
		{
			return 0;
		}
		// The field's str text is parsed, so a field that is present must hold integer text or
		// int.Parse throws.
		return int.Parse(field.str);
	}

	public static JSONObject getByJsonToJSONObject(JSONObject json, string fieldname)
	{
		JSONObject field = json.GetField(fieldname);
		if (!field)
		{
			return null;
		}
		return field;
	}
}
