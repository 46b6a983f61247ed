/*
 * Builds and manages the horses for the draw scene. createHorse and createDummyHorse load prefabs,
 * loop a run animation and attach a hoof sound, and the caller stores the results in horses. The
 * first createHorse call creates a single glow copy, which glowChildIndex parents to a chosen
 * horse and glowChildColour tints. Each horse's visible mesh sits under HorseSkeleton2/Reference,
 * which the activate methods toggle. horses must be assigned before positions or glowChildIndex,
 * because both index into it.
 */
using System;
using UnityEngine;

public class GachaHorses : MonoBehaviour
{
	private GameObject _starHorse;

	private int _horseAmount;

	private GameObject[] _horses;

	private float[,] _positions;

	private int _glowChildIndex;

	private Color _glowChildColour = Color.blue;

	private GameObject _horseGlow;

	private GameObject mainHorseRef;

	private void OnDestroy()
	{
		for (int i = 0; i < this.horses.Length; i++)
		{
			UnityEngine.Object.Destroy(this.horses[i]);
		}
	}

	public GameObject createHorse(int index, int bodyColour, int headMark, int legFR, int legFL, int legBR, int legBL)
	{
		// The glow is made only while horseGlow is null, so later calls reuse the first glow and
		// the animation chosen by its index.
		this.createHorseGlow(index);
		GameObject horse = this.createHorseBody(index);
		this.assignTextures(horse, bodyColour, headMark, legFR, legFL, legBR, legBL);
		return horse;
	}

	public GameObject createDummyHorse(int index)
	{
		GameObject horse = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/horses/glowHorse", typeof(GameObject)));
		horse.animation.AddClip((AnimationClip)Resources.Load("animations/horse/horseBody/horseBodyRun", typeof(AnimationClip)), "run");
		horse.animation["run"].speed = 1f;
		horse.animation["run"].wrapMode = WrapMode.Loop;
		horse.animation.Play("run");
		// This uses the glow prefab at the glow's scale, tinted white, and gets no coat textures.
		horse.transform.localScale = new Vector3(1.06f, 1.03f, 1.06f);
		Transform reference = horse.transform.Find("HorseSkeleton2/Reference");
		if (reference != null)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = reference.GetComponent<SkinnedMeshRenderer>();
			if (skinnedMeshRenderer != null)
			{
				skinnedMeshRenderer.material.color = Color.white;
			}
		}
		GachaHorseSound gachaHorseSound = horse.AddComponent<GachaHorseSound>();
		// offset both delays the first hoof beat and spaces later ones, because GachaHorseSound
		// waits for time to exceed offset after every reset. Index 5 beats about every 0.5 s, and
		// index 1 about every 0.2 s.
		gachaHorseSound.offset = index * 0.1f;
		return horse;
	}

	private GameObject createHorseBody(int index)
	{
		GameObject horse = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/horses/horseBody", typeof(GameObject)));
		// Index 1 gives the name horse1, which activateMainHorseBody looks up by path. Only index
		// 1 runs the spurt clip.
		horse.name = "horse" + index;
		if (index == 1)
		{
			horse.animation.AddClip((AnimationClip)Resources.Load("animations/horse/horseBody/horseBodySpurt", typeof(AnimationClip)), "run");
		}
		else
		{
			horse.animation.AddClip((AnimationClip)Resources.Load("animations/horse/horseBody/horseBodyRun", typeof(AnimationClip)), "run");
		}
		horse.animation["run"].speed = 1f;
		horse.animation["run"].wrapMode = WrapMode.Loop;
		horse.animation.Play("run");
		GachaHorseSound gachaHorseSound = horse.AddComponent<GachaHorseSound>();
		gachaHorseSound.offset = index * 0.1f;
		return horse;
	}

	private void assignTextures(GameObject horse, int bodyColour, int headMark, int legFR, int legFL, int legBR, int legBL)
	{
		// Outside SceneMain no textures are set and all the colour and mark arguments are ignored.
		if (Application.loadedLevelName == "SceneMain")
		{
			HorseBase.STATUS param = new HorseBase.STATUS();
			HorseBase horseBase = HorseBase.setHorse(param, horse, "HorseBase");
			// A body colour of 0 means no data: the body and all four leg marks are randomised,
			// while the head mark keeps the value passed in.
			if (bodyColour == 0)
			{
				bodyColour = (int)Mathf.Floor(1f + UnityEngine.Random.value * 8f);
				legFR = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
				legFL = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
				legBR = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
				legBL = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
			}
			horseBase.setMaterialNakedBody(bodyColour);
			horseBase.setMaterialNakedMark(headMark, legFR, legFL, legBR, legBL);
		}
	}

	private void createHorseGlow(int index)
	{
		if (this.horseGlow == null)
		{
			this.horseGlow = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/horses/glowHorse", typeof(GameObject)));
			if (index == 1)
			{
				this.horseGlow.animation.AddClip((AnimationClip)Resources.Load("animations/horse/horseBody/horseBodySpurt", typeof(AnimationClip)), "run");
			}
			else
			{
				this.horseGlow.animation.AddClip((AnimationClip)Resources.Load("animations/horse/horseBody/horseBodyRun", typeof(AnimationClip)), "run");
			}
			this.horseGlow.animation["run"].speed = 1f;
			this.horseGlow.animation["run"].wrapMode = WrapMode.Loop;
			this.horseGlow.animation.Play("run");
			this.horseGlow.transform.localScale = new Vector3(1.06f, 1.03f, 1.06f);
		}
	}

	public void destroyGlowHorse()
	{
		UnityEngine.Object.Destroy(this.horseGlow);
	}

	public void activateMainHorseBody(bool activate)
	{
		if (this.mainHorseRef == null)
		{
			// The object is found by global path and cached. It matches whatever object is named
			// horse1, so createHorse must have been called with index 1 beforehand.
			this.mainHorseRef = GameObject.Find("horse1/HorseSkeleton2/Reference");
		}
		if (this.mainHorseRef != null)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = this.mainHorseRef.GetComponent<SkinnedMeshRenderer>();
			if (skinnedMeshRenderer != null)
			{
				// This toggles the mesh's whole GameObject, not just the renderer, so any children
				// of that object are hidden too.
				skinnedMeshRenderer.gameObject.SetActive(activate);
			}
		}
		else
		{
			Debug.LogWarning("Was null");
		}
	}

	public void activateHorseBody(GameObject horse, bool activate)
	{
		Transform reference = horse.transform.FindChild("HorseSkeleton2/Reference");
		if (reference != null)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = reference.GetComponent<SkinnedMeshRenderer>();
			if (skinnedMeshRenderer != null)
			{
				skinnedMeshRenderer.gameObject.SetActive(activate);
			}
		}
		else
		{
			Debug.LogWarning("Was null");
		}
	}

	public void activateGlowHorse(bool value)
	{
		this.activateHorseBody(this.horseGlow, value);
	}

	public GameObject[] horses
	{
		get
		{
			return this._horses;
		}
		set
		{
			this._horses = value;
		}
	}

	public GameObject starHorse
	{
		get
		{
			return this._starHorse;
		}
		set
		{
			this._starHorse = value;
		}
	}

	public float[,] positions
	{
		get
		{
			return this._positions;
		}
		set
		{
			this._positions = value;
			// Row i gives the x and z of horses[i], with y fixed at 0. Every slot of horses must
			// hold an object.
			for (int i = 0; i < this.horses.Length; i++)
			{
				this.horses[i].transform.position = new Vector3(this.positions[i, 0], 0f, this.positions[i, 1]);
			}
		}
	}

	public int glowChildIndex
	{
		get
		{
			return this._glowChildIndex;
		}
		set
		{
			this._glowChildIndex = value;
			if (this.horseGlow != null)
			{
				// The glow is parented to the chosen horse just below its origin, so it follows
				// that horse as it moves. The index must be within horses.
				this.horseGlow.transform.parent = this.horses[value].transform;
				this.horseGlow.transform.localPosition = new Vector3(0f, -0.03f, 0f);
			}
		}
	}

	public Color glowChildColour
	{
		get
		{
			return this._glowChildColour;
		}
		set
		{
			// The colour is stored even when there is no glow, but it only reaches a material once
			// a glow exists.
			this._glowChildColour = value;
			if (this.horseGlow != null)
			{
				Transform reference = this.horseGlow.transform.Find("HorseSkeleton2/Reference");
				if (reference != null)
				{
					SkinnedMeshRenderer skinnedMeshRenderer = reference.GetComponent<SkinnedMeshRenderer>();
					if (skinnedMeshRenderer != null)
					{
						skinnedMeshRenderer.material.color = value;
					}
				}
			}
		}
	}

	public int horseAmount
	{
		get
		{
			return this._horseAmount;
		}
		set
		{
			this._horseAmount = value;
			// This replaces horses with an array of empty slots and drops any existing references.
			this.horses = new GameObject[value];
		}
	}

	public GameObject horseGlow
	{
		get
		{
			return this._horseGlow;
		}
		set
		{
			this._horseGlow = value;
		}
	}
}
