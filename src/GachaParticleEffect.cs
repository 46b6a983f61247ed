/*
 * Spawns one of two gacha particle prefabs when type is set and destroys it along with this
 * component. position moves the spawned object.
 */
using System;
using UnityEngine;

public class GachaParticleEffect : MonoBehaviour
{
	private int _type;

	private GameObject particleEffect;

	public Vector3 position
	{
		get
		{
			return this.particleEffect.transform.position;
		}
		set
		{
			if (this.particleEffect != null)
			{
				this.particleEffect.transform.position = new Vector3(value.x, value.y, value.z);
			}
		}
	}

	public int type
	{
		get
		{
			return this._type;
		}
		set
		{
			this._type = value;
			// Each assignment of 0 or 1 instantiates a new prefab. The position setter does
			// nothing until one exists, so type must be set first.
			if (this.type == 0)
			{
				this.particleEffect = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/effects/gacha/particleEffect", typeof(GameObject)));
			}
			else if (this.type == 1)
			{
				this.particleEffect = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/effects/gacha/particleEffect2", typeof(GameObject)));
			}
			this.particleEffect.name = "gachaParticleEffect";
		}
	}

	private void OnDestroy()
	{
		UnityEngine.Object.Destroy(this.particleEffect);
	}
}
