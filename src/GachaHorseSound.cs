using System;
using UnityEngine;

/// <summary>
/// Repeating hoofbeat for one horse, played at the camera position with pitch 0.5 and volume 0.6.
/// </summary>
public class GachaHorseSound : MonoBehaviour
{
	public AudioClip clip;

	public float offset;

	private float time;

	private bool seFlag = true;

	private GameObject _camera;

	private void Awake()
	{
		this.clip = SoundManager.Instance.seList[(int)SoundManager.SE.HORSE_HOOF];
		this._camera = GameObject.Find("Camera(3D)");
		int seSetting = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE", 0);
		// Any nonzero sound-effect setting mutes playback, but the one-shot objects are still
		// created.
		if (seSetting != 0)
		{
			this.seFlag = false;
		}
	}

	private void Update()
	{
		this.time += Time.deltaTime;
		if (this.time <= this.offset)
		{
			return;
		}
		// After the start offset, it plays every 0.2 seconds. Resetting time to 0 means the offset
		// wait applies again before each beat.
		if (this.clip != null && this.time > 0.2)
		{
			this.time = 0f;
			AudioSource audioSource = this.playAudioAt(this.clip, this._camera.transform.position);
			audioSource.pitch = 0.5f;
			audioSource.volume = 0.6f;
		}
	}

	private AudioSource playAudioAt(AudioClip clip, Vector3 pos)
	{
		GameObject oneShot = new GameObject();
		oneShot.name = "customOneShot";
		oneShot.transform.position = pos;
		AudioSource audioSource = oneShot.AddComponent<AudioSource>();
		audioSource.clip = clip;
		if (this.seFlag)
		{
			audioSource.Play();
		}
		// Each beat makes a temporary object that destroys itself once the clip has played at the
		// pitch of 0.5 that Update sets, which takes twice the clip length.
		UnityEngine.Object.Destroy(oneShot, clip.length * 2f);
		return audioSource;
	}
}
