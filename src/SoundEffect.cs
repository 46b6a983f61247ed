/*
 * Keeps an object with an AudioSource alive across scene loads until its sound stops, then
 * destroys it.
 */
using UnityEngine;

// GameObject.AddComponent<SoundEffect>()
// された1回分1回限定で効果音を再生するために使用

public class SoundEffect : MonoBehaviour {
    public AudioSource audioSource;

    void Awake () {
        this.audioSource = this.gameObject.GetComponent<AudioSource>();

        if (this.audioSource == null) {
            // Destroy takes effect at the end of the frame, so the DontDestroyOnLoad call below
            // still runs.
            DestroyObject (this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }
    void Update () {
        // The object is removed on the first frame the source is not playing, including a sound
        // that never started.
        if (this.audioSource.isPlaying == false) {
            DestroyObject (this.gameObject);
        }
    }
}
