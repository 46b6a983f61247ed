// Stand-in for a running horse of the race simulation: only the members the scripts call. It runs
// the waypoints of courseExtension from tailIndex, then those of course from courseEntryIndex,
// going round course as a loop, maxSpeed units a step.
using UnityEngine;

public class RaceHorse : MonoBehaviour
{
	public bool isPlayer;
	public GameObject self;
	public GameObject modelHorse;
	public float[,] course;
	public float[,] courseExtension;
	public uint courseEntryIndex;
	public uint tailIndex;
	public int horseNumber;
	public float maxSpeed;
	public float distanceTravelled;

	private bool onExtension;
	private int nextPoint;

	// Puts the horse at its start, facing the next waypoint, with nothing travelled.
	public void reset()
	{
		distanceTravelled = 0f;
		onExtension = courseExtension != null && courseExtension.GetLength(0) > (int)tailIndex;
		float[,] path = onExtension ? courseExtension : course;
		int start = onExtension ? (int)tailIndex : (int)courseEntryIndex;
		transform.localPosition = new Vector3(path[start, 0], 0f, path[start, 1]);
		nextPoint = start + 1;
		face();
	}

	public void move(int n)
	{
		for (int i = 0; i < n; i++) {
			float step = maxSpeed;
			while (step > 0f) {
				Vector3 target = point();
				float gap = Vector3.Distance(transform.localPosition, target);
				if (gap > step) {
					transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, step);
					distanceTravelled += step;
					break;
				}
				transform.localPosition = target;
				distanceTravelled += gap;
				step -= gap;
				nextPoint++;
			}
			face();
		}
	}

	// The waypoint ahead: off the end of the extension the horse joins course at its entry index.
	private Vector3 point()
	{
		if (onExtension && nextPoint >= courseExtension.GetLength(0)) {
			onExtension = false;
			nextPoint = (int)courseEntryIndex;
		}
		float[,] path = onExtension ? courseExtension : course;
		if (!onExtension) nextPoint %= path.GetLength(0);
		return new Vector3(path[nextPoint, 0], transform.localPosition.y, path[nextPoint, 1]);
	}

	private void face()
	{
		Vector3 d = point() - transform.localPosition;
		if (d.x != 0f || d.z != 0f) transform.localEulerAngles = new Vector3(0f, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
	}
}
