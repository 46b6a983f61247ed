/*
 * Colours a set of particle systems by a numeric level. Setting colour either picks a star texture
 * by range for each particle, hides the particles, or turns on random cycling. While allowRandom
 * is set, Update does the cycling by choosing one of the four single colours every 0.1 seconds.
 */
using UnityEngine;

public class NewBornParticleEffect : MonoBehaviour {
	public GameObject[] particles;
	private int _colour = COLOUR_NONE;
	private bool allowRandom;
	private float time;
	private const int COLOUR_NONE = 11;
	private const int COLOUR_BLUE = 21;
	private const int COLOUR_GREEN = 31;
	private const int COLOUR_RED = 42;
	private const int COLOUR_YELLOW = 51;
	private const int COLOUR_MULTI = 52;

	void Update () {
		if(this.allowRandom) {
			time += Time.deltaTime;
			if(time >= 0.1f) {
				time = 0;
				// A single colour set through the property stops the cycling, so it is turned back
				// on here and carries on every 0.1 seconds.
				int[] arr = { COLOUR_BLUE,COLOUR_GREEN,COLOUR_RED,COLOUR_YELLOW };
				int i = Random.Range(0, arr.Length);
				this.colour = arr[i];
				this.allowRandom = true;
			}
		}
	}

	/// <summary>
	/// Values up to 11 hide each particle. 12 to 21 give blue, 22 to 31 green, 32 to 42 red and 43
	/// to 51 yellow. 52 keeps the current texture and starts cycling, and any value above 52
	/// deactivates the whole object. For example, 35 loads starRed. The texture is set as _MainTex
	/// on each particle's material.
	/// </summary>
	public int colour{
		get{ return this._colour; }
		set{ 
			_colour = value;
			this.allowRandom = false;
			for(int i = 0; i < particles.Length; i++) {
				ParticleSystem particle = particles[i].GetComponent<ParticleSystem>();
				if(particle != null) {
					string image = string.Empty;
					particle.gameObject.SetActive(true);
					if(value <= COLOUR_NONE) {
						this.allowRandom = false;	
						particle.gameObject.SetActive(false);
					}
					else if(value <= COLOUR_BLUE) {
						image = "starBlue";
					}
					else if(value <= COLOUR_GREEN) {
						image = "starGreen";
					}
					else if(value <= COLOUR_RED) {
						image = "starRed";
					}
					else if(value <= COLOUR_YELLOW) {
						image = "starYellow";
					}
					else if(value <= COLOUR_MULTI) {
						this.allowRandom = true;
					}
					else {
						this.allowRandom = false;
						this.transform.gameObject.SetActive(false);
					}
					if(image.Length > 0) {
						Texture tex = (Texture)Resources.Load("prefabs/effects/newborn/" + image);
						particle.renderer.material.SetTexture("_MainTex", tex);		
					}
				}
			}	
		}
	}


}
