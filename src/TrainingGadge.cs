/*
 * Drives a two-layer gauge: now sets the dark slider at once, while then eases the light slider to
 * its new value along an out-exponential curve. Setting then precomputes 101 samples into
 * tweenData and sets enterFrame. Update then copies one sample per frame onto sliderThen and, one
 * frame after the last sample, marks the tween done and records its end as currentThen. A new
 * tween starts from the previous target value, not from the slider's current position.
 */
using System;
using System.Collections;
using UnityEngine;

public class TrainingGadge : MonoBehaviour
{
  public UISlider sliderNow;
  public UISlider sliderThen;
  private float _now;
  private float _then;
  private float currentThen;
  private bool enterFrame;
  private Hashtable tweenData;

  private void Awake()
  {
    Transform darkChild = this.gameObject.transform.FindChild("gadgeContainer/dark");
    if (darkChild)
      this.sliderNow = darkChild.GetComponent<UISlider>();
    Transform lightChild = this.gameObject.transform.FindChild("gadgeContainer/light");
    if (!lightChild)
      return;
    this.sliderThen = lightChild.GetComponent<UISlider>();
  }

  private void Update()
  {
    // enterFrame stays false until then is first assigned, which keeps tweenData from being read
    // while it is null.
    if (!this.enterFrame || (bool) this.tweenData["done"])
      return;
    if ((int) this.tweenData["index"] == (int) this.tweenData["steps"] + 1)
    {
      this.tweenData["done"] = true;
      this.currentThen = (float) this.tweenData["end"];
    }
    else
    {
      this.sliderThen.sliderValue = ((float[]) this.tweenData["values"])[(int) this.tweenData["index"]];
      this.tweenData["index"] = (int) this.tweenData["index"] + 1;
    }
  }

  private void makeTweenData()
  {
    this.tweenData = new Hashtable();
    this.tweenData["start"] = this.currentThen;
    this.tweenData["end"] = this.then;
    this.tweenData["steps"] = 100;
    this.tweenData["index"] = 0;
    this.tweenData["done"] = false;
    this.tweenData["values"] = this.calculateValues((float) this.tweenData["start"], (float) this.tweenData["end"], (int) this.tweenData["steps"]);
    this.enterFrame = true;
  }

  private float[] calculateValues(float b, float c, int d)
  {
    // The array holds d + 1 samples so that both t = 0 and t = d are included, and with d = 100
    // the tween takes 101 frames.
    float[] values = new float[d + 1];
    for (int index = 0; index <= d; ++index)
      values[index] = this.outExpo(index, b, c - b, d);
    return values;
  }

  private float outExpo(float t, float b, float c, float d)
  {
    // Returns the exact end value on the last step, because the curve alone only gets within 2^-10
    // of it.
    if (t == d)
      return b + c;
    // Example with b = 0, c = 1 and d = 100: t = 10 gives 0.5, and t = 50 gives 0.96875.
    return (float) (c * (-Mathf.Pow(2f, (float) (-10.0 * t / d)) + 1.0) + b);
  }

  public float now
  {
    get
    {
      return this._now;
    }
    set
    {
      this._now = value;
      this.sliderNow.sliderValue = this.now;
    }
  }

  public float then
  {
    get
    {
      return this._then;
    }
    set
    {
      this.currentThen = this.then;
      this._then = value;
      this.makeTweenData();
    }
  }
}
