using UnityEngine;

// The bloom image effect on Camera(3D); nothing is drawn here.
public class BloomEffect : MonoBehaviour
{
}
