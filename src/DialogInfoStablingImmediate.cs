using UnityEngine;

/// <summary>
/// Asks whether to be told when the newborn foal can use "Quick Access to stable". Either answer
/// calls next() on the parent (LayerBorn goes on); YES first confirms the setting in a dialog.
/// </summary>
public class DialogInfoStablingImmediate : MonoBehaviour
{
	GameObject parent;

	public static GameObject start(GameObject parent, float z, int horseId, HorseBase.STATUS status)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonDialogInfoStablingImmediate"));
		obj.transform.parent = parent.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = new Vector3(0, 0, z);

		DialogInfoStablingImmediate dialog = obj.GetComponent<DialogInfoStablingImmediate>();
		dialog.parent = parent;
		obj.transform.FindChild("Panel/Label").GetComponent<UILabel>().text = Localiz.str[811] + "\n[00FF00]" + status.Name;
		return obj;
	}

	public void pushButtonYES()
	{
		SoundManager.playSe(SoundManager.SE.OK);
		Dialog.start(parent, transform.localPosition.z, Dialog.STYLE.OK, Localiz.str[810], "next");
		Destroy(gameObject);
	}

	public void pushButtonNO()
	{
		SoundManager.playSe(SoundManager.SE.OK);
		parent.SendMessage("next");
		Destroy(gameObject);
	}
}
