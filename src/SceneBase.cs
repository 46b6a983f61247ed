/*
 * Base for screens built from a stack of layer prefabs instantiated under the scene object.
 * pushLayer loads a prefab from prefabs/layers and pushes it, either at once or after a delay,
 * while popLayer and clearLayer destroy layers from the top. Subclasses push their first layer in
 * Awake or Start and may override SceneActivated and SceneInterrupted, which do nothing here.
 */
using UnityEngine;
using System.Collections;

public class SceneBase : MonoBehaviour {
    /// <summary>
    /// Arguments for clearLayer, giving how many bottom layers to keep.
    /// </summary>
    public const int CLEAR_ALL = 0;
    public const int CLEAR_REST_ONE = 1;

    /// <summary>
    /// Holds layer GameObjects with the newest on top; only createLayer pushes onto it.
    /// </summary>
    private System.Collections.Stack layerStack = new System.Collections.Stack();

    public GameObject pushLayer(string layerName, bool immediate, float waitTime) {
        if (immediate) {
            return this.createLayer(layerName);
        } else {
            // This path returns null at once, so callers that need the layer object must pass
            // immediate as true.
            StartCoroutine (this.createLayer (layerName, waitTime));
            return null;
        }
    }

    public void popLayer() {
        if (this.layerStack.Count > 0) {
            GameObject topLayerObj = this.layerStack.Pop() as GameObject;
            if (topLayerObj) {
                DestroyObject(topLayerObj);
                topLayerObj = null;
            }
            if (this.layerStack.Count > 0) {
                GameObject nextLayerObj = this.layerStack.Peek() as GameObject;
                // pushLayer does not deactivate the layer below, but popLayer still re-enables
                // whichever layer is now on top.
                nextLayerObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Pops until at most flag layers remain, so CLEAR_ALL empties the stack and CLEAR_REST_ONE
    /// keeps the bottom layer; unlike popLayer, the remaining top layer is not re-enabled.
    /// </summary>
    public void clearLayer(int flag) {
        while (this.layerStack.Count > flag) {
            GameObject topLayerObj = this.layerStack.Pop() as GameObject;
            if (topLayerObj) {
                DestroyObject(topLayerObj);
                topLayerObj = null;
            }
        }
    }

    private GameObject createLayer(string layerName) {
	Debug.Log ("googleAnalytics.LogScreen(" + layerName + ")");
	// Every layer creation is also logged as a screen view under /Analytics/.
	GA_base.googleAnalytics.LogScreen ("/Analytics/" + layerName);

        string loadPath = "prefabs/layers/" + layerName;
        Debug.Log("createLayer path = " + loadPath);
        GameObject newObj = GameObject.Instantiate(Resources.Load(loadPath)) as GameObject;

        if (newObj) {
            newObj.transform.parent = this.gameObject.transform;
            // z depends on the stack depth before the push: the first layer gets 0, the second
            // -10, the third -20. x and y are copied from the new object's world position.
            newObj.transform.localPosition = new Vector3(
        			    newObj.transform.position.x,
        			    newObj.transform.position.y,
        			    this.layerStack.Count * -10.0f);
            newObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Only objects that were instantiated are pushed, so this method never adds null to
            // the stack.
            this.layerStack.Push(newObj);
        }
        return newObj;
    }

    /// <summary>
    /// Waits waitTime seconds, then builds the layer; the created object is not returned to anyone,
    /// though it is still pushed on the stack.
    /// </summary>
    private IEnumerator createLayer(string layerName, float waitTime) {
        yield return new WaitForSeconds(waitTime);
        this.createLayer(layerName);
    }

    /// <summary>
    /// Stack.Peek throws InvalidOperationException when no layer has been pushed.
    /// </summary>
    public GameObject getPeekLayer() {
        return this.layerStack.Peek() as GameObject;
    }

    public virtual void SceneActivated() {
    }

    public virtual void SceneInterrupted() {
    }
}
