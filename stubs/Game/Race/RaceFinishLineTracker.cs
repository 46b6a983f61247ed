// Stand-in for the player's finish-line tracker in a race: only the members the scripts call. A
// timed tracker fades out by itself once its horse crosses the line; fading out ends with
// DEATH_EVENT and the tracker's removal.
using UnityEngine;
using System.Collections;

public class RaceFinishLineTracker : MonoBehaviour
{
	public bool timed;

	public event System.Action DEATH_EVENT;

	private bool dying;

	void Update()
	{
		if (timed && GetComponent<RaceHorse>().distanceTravelled >= transform.parent.GetComponent<RaceManager>().courseLength) {
			fadeOutAndDie();
		}
	}

	public void fadeOutAndDie()
	{
		if (!dying) {
			dying = true;
			StartCoroutine(fadeOut());
		}
	}

	private IEnumerator fadeOut()
	{
		yield return new WaitForSeconds(1f);
		if (DEATH_EVENT != null) {
			DEATH_EVENT();
		}
		Destroy(this);
	}
}
