using UnityEngine;

/// <summary>
/// The Facebook post button, sibling of SNTwitter.
/// </summary>
public class SNFaceBook : MonoBehaviour
{
	public int type;
	public string invitationCode = "-1";
	public string postMessage = string.Empty;
}
