using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the name chosen for a foal; resultNo 0 is accepted, other values name the refusal.
/// </summary>
public class HttpConnectionScriptPonyName : HttpConnectionScriptBase {

	public int resultNo;

	public HttpConnectionScriptPonyName() : base () {
	}

	public bool initSendData(int horseId, string name, bool breedingCountFlag) {

		setUrl(UtilityFunction.makeURL(
			"game",
			"pony/setname"
		));

		Hashtable form = new Hashtable();
		form.Add("horse_id", horseId.ToString());
		form.Add("name", WWW.EscapeURL(name));
		form.Add("breeding_count_flag", breedingCountFlag ? "1" : "0");

		setFormData(form);

		return true;
	}

	override public bool reciveResultData(Hashtable reciveData) {

		resultNo		= int.Parse(((JSONObject)reciveData["result_no"]).str);

		return true;
	}

}
