/*
 * Turns a set of child marker objects into a course path of x and z points. When isActive is set,
 * Start copies the children's world positions into coursePoints and then destroys this object.
 * OnDrawGizmos draws the children as a yellow line, with a green sphere on one stored point while
 * debugging.
 */
using UnityEngine;

public class VectorCourse : MonoBehaviour
{

	public bool isActive;
	public float[,] coursePoints;

	private bool debugging = false;
	private int indexer = 0;

	// Use this for initialization
	void Start ()
	{
		if (isActive) {
			coursePoints = this.retrievePath ();
		}
	}
	
	public float[,] retrievePath ()
	{
		// One row per child in transform order, with y dropped. Example: children at (10, 0, 5)
		// and (20, 3, 8) give rows {10, 5} and {20, 8}; with no children the array is 0 by 2.
		int result = this.transform.childCount;
		float[,] retArray = new float[result, 2];
		if (result > 0) {
			result = 0;
			// ゲームオブジェクトの子オブジェクトを全て取得する
			foreach (Transform child in this.transform) {
				retArray [result, 0] = child.transform.position.x;
				retArray [result, 1] = child.transform.position.z;
				++result;
			}
		}
		// The course object is destroyed at the end of the frame on every call, even with no
		// children, so the caller must keep the returned points.
		Destroy (this.gameObject);
		return retArray;
	}
	
	void OnDrawGizmos ()
	{
		if (this.isActive) {
			// 設定ポイントの開始設定ポイント
			if ((this.coursePoints != null) && (this.debugging == true)) {
				Gizmos.color = Color.green;
				// indexer picks the marked point; nothing here changes it from 0, so the first
				// point gets the radius 10 sphere.
				Gizmos.DrawSphere (new Vector3 (0f + this.coursePoints [this.indexer, 0], 0f, 0f + this.coursePoints [this.indexer, 1]), 10f);
			}

			Gizmos.color = Color.yellow;
			Vector3 end;
			Vector3 start;
			int points = this.transform.childCount;
			float[,] retArray = new float[points, 2];
			if (points > 0) {
				points = 0;
				// The line starts at the first child lifted to y = 1, so the first segment runs
				// from there to the first child itself before joining the children in order.
				start = base.gameObject.transform.GetChild (0).transform.position;
				start = new Vector3 (start.x, 1f, base.gameObject.transform.GetChild (0).transform.position.z);
				// ゲームオブジェクトの子オブジェクトを全て取得する
				foreach (Transform child in this.transform) {
					end = child.transform.position;
					Gizmos.DrawLine (start, end);
					start = end;
					retArray [points, 0] = end.x;
					retArray [points, 1] = end.z;
					++points;
				}
			}
		}
	}
}
