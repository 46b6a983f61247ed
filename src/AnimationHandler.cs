using UnityEngine;

// Receiver of the animation events that LayerHallOfFame adds to the horse's clips.
public class AnimationHandler : MonoBehaviour
{
}
