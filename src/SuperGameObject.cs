using UnityEngine;

// Base of SuperCamera.
public class SuperGameObject : MonoBehaviour
{
}
