using UnityEngine;

/// <summary>
/// The horse's name bar of prefabs/Common/CommonHorseNameBar: name, sex and age, and rank.
/// </summary>
public class HorseNameBar : MonoBehaviour
{
	public void setStatus(HorseBase.STATUS status)
	{
		transform.FindChild("Label(Name)").GetComponent<UILabel>().text = status.Name;
		transform.FindChild("Label(Info)").GetComponent<UILabel>().text = UtilityProject.SexString[status.Sex] + " " + UtilityProject.getHorseAge(status.Age) + " " + Localiz.str[249];
		transform.FindChild("Sprite(Rank)").GetComponent<UISprite>().spriteName = UtilityProject.getRankSpriteName(status.rankCapacity);
	}
}
