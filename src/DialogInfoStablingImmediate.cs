using UnityEngine;

/// <summary>
/// The dialog that tells the newborn foal goes to the stable at once.
/// </summary>
public class DialogInfoStablingImmediate : MonoBehaviour
{
	public static GameObject start(GameObject parent, float z, int horseId, HorseBase.STATUS status)
	{
		return null;
	}
}
