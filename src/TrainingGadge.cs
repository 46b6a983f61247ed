using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Two-layer gauge: sliderNow is set directly, and sliderThen eases toward its target over 101
/// frames.
/// </summary>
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
    // Children are optional; a missing one leaves its slider null, and setting now or then on a
    // gauge without it will throw.
    Transform child1 = this.gameObject.transform.FindChild("gadgeContainer/dark");
    if ((bool) ((UnityEngine.Object) child1))
      this.sliderNow = child1.GetComponent<UISlider>();
    Transform child2 = this.gameObject.transform.FindChild("gadgeContainer/light");
    if (!(bool) ((UnityEngine.Object) child2))
      return;
    this.sliderThen = child2.GetComponent<UISlider>();
  }

  private void Update()
  {
    // Before then is first set, tweenData is null, and the enterFrame guard keeps it from being
    // read.
    if (!this.enterFrame || (bool) this.tweenData[(object) "done"])
      return;
    // Indices 0 to steps are written one per frame; on steps + 1 the tween ends and currentThen
    // records the reached value.
    if ((int) this.tweenData[(object) "index"] == (int) this.tweenData[(object) "steps"] + 1)
    {
      this.tweenData[(object) "done"] = (object) true;
      this.currentThen = (float) this.tweenData[(object) "end"];
    }
    else
    {
      this.sliderThen.sliderValue = (float) ((float[]) this.tweenData[(object) "values"])[(int) this.tweenData[(object) "index"]];
      this.tweenData[(object) "index"] = (object) ((int) this.tweenData[(object) "index"] + 1);
    }
  }

  /// <summary>
  /// A new assignment replaces any tween in progress, restarting from currentThen, the value the
  /// previous tween ended on or started from.
  /// </summary>
  private void makeTweenData()
  {
    this.tweenData = new Hashtable();
    this.tweenData[(object) "start"] = (object) this.currentThen;
    this.tweenData[(object) "end"] = (object) this.then;
    this.tweenData[(object) "steps"] = (object) 100;
    this.tweenData[(object) "index"] = (object) 0;
    this.tweenData[(object) "done"] = (object) false;
    this.tweenData[(object) "values"] = (object) this.calculateValues((float) this.tweenData[(object) "start"], (float) this.tweenData[(object) "end"], (int) this.tweenData[(object) "steps"]);
    this.enterFrame = true;
  }

  /// <summary>
  /// Returns d + 1 samples from b to c inclusive; d must be at least 0.
  /// </summary>
  private float[] calculateValues(float b, float c, int d)
  {
    float[] numArray = new float[d + 1];
    for (int index = 0; index <= d; ++index)
      numArray[index] = (float) this.outExpo((float) index, b, c - b, (float) d);
    return numArray;
  }

  /// <summary>
  /// Ease-out exponential: covers about 50% of the distance by t = d/10 and returns exactly b + c
  /// at t = d, where the formula alone would stop short by c/1024.
  /// </summary>
  private float outExpo(float t, float b, float c, float d)
  {
    if ((double) t == (double) d)
      return b + c;
    return (float) ((double) c * (-(double) Mathf.Pow(2f, (float) (-10.0 * (double) t / (double) d)) + 1.0) + (double) b);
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
      // The old target is saved before overwrite so the new tween starts from it rather than from
      // the slider.
      this.currentThen = (float) this.then;
      this._then = value;
      this.makeTweenData();
    }
  }
}
