/*
 * Runs a looping strip of ground made from two copies of the same grass prefab. While convey is
 * set, both copies slide toward negative z every frame. Each copy jumps back to z 100 once it
 * passes -18, so one copy trails the other. The copies are created at the scene root, so OnDestroy
 * removes them itself.
 */
using UnityEngine;

public class ConveyorGrass : MonoBehaviour {
    public bool convey = false;
    GameObject grassPrefab1 = null;
    GameObject grassPrefab2 = null;
	// Use this for initialization
	void Awake () {
        grassPrefab1 = (GameObject)(Instantiate(Resources.Load("prefabs/effects/gacha/grass")));
        grassPrefab2 = (GameObject)(Instantiate(Resources.Load("prefabs/effects/gacha/grass")));
        grassPrefab1.name = "grass1";
        grassPrefab2.name = "grass2";
        // Only the first copy loses its child named Directional light, which leaves a single light
        // across the pair.
        Destroy(grassPrefab1.transform.FindChild("Directional light").transform.gameObject);
        // The second copy starts at z 100, the same place a wrapped copy reenters.
        grassPrefab2.transform.localPosition = new Vector3(grassPrefab1.transform.localPosition.x,
                                                          grassPrefab1.transform.localPosition.y,
                                                          (100));
	}
    private void OnDestroy()
    {
        Destroy(grassPrefab1);
        Destroy(grassPrefab2);
    }

	// Update is called once per frame
	void Update () {
           if (convey)
           {
               // The step is 0.4 per frame and is not scaled by time, so the speed follows the
               // frame rate. Starting from z 100, a copy wraps after about 296 frames.
               grassPrefab1.transform.localPosition = new Vector3(grassPrefab1.transform.localPosition.x,
                                                                grassPrefab1.transform.localPosition.y,
                                                                (grassPrefab1.transform.localPosition.z - 0.4f));

               // The second copy takes its x and y from the first, which keeps the two in line.
               grassPrefab2.transform.localPosition = new Vector3(grassPrefab1.transform.localPosition.x,
                                                          grassPrefab1.transform.localPosition.y,
                                                          (grassPrefab2.transform.localPosition.z - 0.4f));

               if (grassPrefab1.transform.localPosition.z < -18)
               {

                   grassPrefab1.transform.localPosition = new Vector3(grassPrefab1.transform.localPosition.x,
                                                                    grassPrefab1.transform.localPosition.y,
                                                                    (100));
               }
               if (grassPrefab2.transform.localPosition.z < -18)
               {

                   grassPrefab2.transform.localPosition = new Vector3(grassPrefab2.transform.localPosition.x,
                                                                    grassPrefab2.transform.localPosition.y,
                                                                    (100));
               }
           }
	}
}
