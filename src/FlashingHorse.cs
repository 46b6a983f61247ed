/*
 * Cycles a horse's material colour through six preset colours, picking one at random about every
 * tenth of a second; GachaReceipt attaches it to the glow horse when the rank is 52.
 */
using System;
using UnityEngine;

public class FlashingHorse : MonoBehaviour
{
	private float time;

	private Color[] colorArr = new Color[]
	{
		new Color(0.3f, 0f, 1f),
		Color.blue,
		Color.green,
		Color.red,
		Color.yellow,
		Color.magenta
	};

	public Color glowChildColour
	{
		set
		{
			Transform reference = base.gameObject.transform.Find("HorseSkeleton2/Reference");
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

	private void Update()
	{
		this.time += Time.deltaTime;
		// The timer resets to zero instead of subtracting 0.1, so any overshoot past the interval
		// is dropped.
		if (this.time > 0.1)
		{
			this.time = 0f;
			this.glowChildColour = this.colorArr[UnityEngine.Random.Range(0, this.colorArr.Length)];
		}
	}
}
