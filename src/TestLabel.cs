/*
 * Exposes a TextMesh's text as a string property; without a label, reads return "null" and writes
 * are ignored.
 */
using UnityEngine;

public class TestLabel : MonoBehaviour {
    public TextMesh label;

    public string value {
	get {
	    return label != null ? label.text : "null";
	}
	set {
	    if (label != null) {
	    label.text = value;
	    }
	}
    }
}
