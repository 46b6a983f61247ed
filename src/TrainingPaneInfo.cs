/*
 * Fills the training preview panel for one horse: condition, weight, fatigue and growth panes plus
 * a growth gauge, each with an animated arrow showing the predicted change. setData stores a
 * status snapshot and raises loopCheck, so the next Update shows the snapshot's current values
 * with every arrow cleared. After that, each Update until selectionComplete builds a key from the
 * three TrainingSelect slot values, looks up the row index in TrainingSelectData, and redraws each
 * pane from data.status plus the changes getParamArray returns for that row. The properties at the
 * end find child UI components by path on every access.
 */
using UnityEngine;

public class TrainingPaneInfo : MonoBehaviour
{
  /// <summary>
  /// Both are taken from the trainingSelect object in Start. Update does nothing beyond the
  /// snapshot refresh until they and data.status exist.
  /// </summary>
  public TrainingSelectData data;
  public TrainingSelect select;
  /// <summary>
  /// Once this is true, Update returns at once and the panel stays as last drawn.
  /// </summary>
  public bool selectionComplete;
  public Transform conditionState;
  public Transform weightState;
  public Transform fatigueState;
  public Transform growthState;
  public Transform growthGadge;
  /// <summary>
  /// Row of the training table for the current slot selection, refreshed on every Update.
  /// </summary>
  private int index;
  private bool updatedTitle;
  /// <summary>
  /// Snapshot from setData, used only by the loopCheck refresh.
  /// </summary>
  private HorseBase.STATUS oneTimeStatus;
  /// <summary>
  /// Pending-refresh flag raised by setData. It stays set until all five pane children have been
  /// found.
  /// </summary>
  private bool loopCheck;
  private bool titleInfoExist = true;
  /// <summary>
  /// Projected condition after the selected training, computed by advancesMentality. A
  /// MentalityForce of 0 means the value is moving down, and any other value means it is moving up.
  /// </summary>
  private int nowMentality;
  private int nowMentalityForce;

  private void Awake()
  {
    // Missing children are left null, and the loopCheck refresh waits until all five are present.
    this.conditionState = this.transform.FindChild("condition");
    this.weightState = this.transform.FindChild("weight");
    this.fatigueState = this.transform.FindChild("fatigue");
    this.growthState = this.transform.FindChild("growth");
    this.growthGadge = this.transform.FindChild("gadge");
  }

  private void Start()
  {
    GameObject dataObject = GameObject.Find("trainingSelect");
    GameObject selectObject = GameObject.Find("trainingSelect");
    if (dataObject == null || selectObject == null)
      return;
    this.data = dataObject.GetComponent<TrainingSelectData>();
    this.select = selectObject.GetComponent<TrainingSelect>();
  }

  private void Update()
  {
    if (this.selectionComplete)
      return;
    if (this.loopCheck)
    {
      if (this.conditionState == null || this.fatigueState == null || this.weightState == null || this.growthState == null || this.growthGadge == null)
        return;
      this.loopCheck = false;
      this.updateScreenObjects();
      this.alignTextIfHasArrow();
      // Seeded from the snapshot so that the icon matches it before data is available.
      this.nowMentalityForce = this.oneTimeStatus.MentalityForce;
      this.updateConditionIcon();
    }
    if (this.data == null || this.data.status == null || this.select == null)
      return;
    // The value read with 7 is the condition change. advancesMentality folds it into nowMentality
    // before the condition label and arrow use it.
    this.advancesMentality(this.data.getParamArray(this.index, 7, this.data.attenuationFlag));
    if (!this.updatedTitle)
    {
      this.updateTitleItems();
      // Runs once. The gauge's month range and date labels are set from the live status, and the
      // horse name is set only while the title child exists.
      this.growthGadgeScript.minMonth = this.data.status.min_age / 4;
      this.growthGadgeScript.maxMonth = this.data.status.fin_peak_age / 4;
      this.gadgeStartDate = this.monthsToFormattedYearString(this.data.status.min_age);
      this.gadgeEndDate = this.monthsToFormattedYearString(this.data.status.fin_peak_age);
      this.updatedTitle = true;
    }
    // The key joins the three slot values with underscores, for example "1_0_2", and the stored
    // value is cast to int to give the row index.
    this.index = (int) this.data.trainingDataArray[this.select.slot1.value + "_" + this.select.slot2.value + "_" + this.select.slot3.value];
    this.updateConditionIcon();
    this.updateConditionLabel();
    this.updateConditionArrow();
    this.updateWeightLabel();
    this.updateWeightArrow();
    this.updateFatigueLabel();
    this.updateFatigueArrow();
    this.updateGrowthLabel();
    this.updateGrowthArrow();
    // Passed again on every frame, with the age from getAgeToDate divided by 4 in the same way as
    // the min and max bounds.
    this.growthGadgeScript.setProposedGrowth(UtilityFunction.getAgeToDate(this.data.status.Age) / 4, this.data.status.total_max_percent);
    this.updateGrowthGadge();
    // Runs last, because the label positions depend on the arrows and texts just written.
    this.alignTextIfHasArrow();
  }

  public void setData(HorseBase.STATUS status)
  {
    this.oneTimeStatus = status;
    // The dark gauge is cleared only when there is no growth yet. The light gauge is always
    // cleared until the next refresh redraws it.
    if (status.total_max_percent <= 0.0)
      this.growthGadgePercent = 0.0f;
    this.growthGadgeExtratPercent = 0.0f;
    // The actual redraw waits for the next Update so that it runs after Awake has found the pane
    // children.
    this.loopCheck = true;
  }

  private void updateScreenObjects()
  {
    // Shows the snapshot as it stands, with no training change applied and every arrow cleared.
    this.growthGadgeScript.reset = true;
    this.growthGadgeScript.minMonth = this.oneTimeStatus.min_age / 4;
    this.growthGadgeScript.maxMonth = this.oneTimeStatus.fin_peak_age / 4;
    // Condition shows Mentality * 5 + 50, so a Mentality of 4 shows 70.
    this.conditionStatePercent = (this.oneTimeStatus.Mentality * 5 + 50).ToString();
    this.weightStateValue = this.oneTimeStatus.Weight.ToString();
    this.weightStateDeficit = UtilityProject.getWeightPulsMinusString(this.oneTimeStatus.Weight, this.oneTimeStatus.WeightBest, "FFFFFF");
    // Fatigue is rounded up to a whole number, so 37.2 shows 38.
    this.fatigueStatePercent = Mathf.Ceil(this.oneTimeStatus.Tired * 10f / 10f).ToString();
    this.splitPercentDecimal();
    this.gadgeStartDate = this.monthsToFormattedYearString(this.oneTimeStatus.min_age);
    this.gadgeEndDate = this.monthsToFormattedYearString(this.oneTimeStatus.fin_peak_age);
    this.growthGadgeScript.setProposedGrowth(UtilityFunction.getAgeToDate(this.oneTimeStatus.Age) / 4, this.oneTimeStatus.total_max_percent);
    // In each pair the type is set before the texture. ARROW_NONE hides the arrow object at once,
    // and ARROW_TYPE_NONE keeps it hidden.
    this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
    this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
    this.weightStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
    this.weightStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
    this.fatigueStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
    this.fatigueStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
    this.growthStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
    this.growthStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
  }

  private void updateConditionIcon()
  {
    // A MentalityForce of 0 shows the down icon, and any other value shows the up icon.
    if (this.nowMentalityForce == 0)
      this.conditionStateIconTexture = "trainingConditionIconDown";
    else
      this.conditionStateIconTexture = "trainingConditionIconUp";
  }

  private void updateConditionLabel()
  {
    // Uses the same scale as the snapshot, so 8 shows 90.
    this.conditionStatePercent = (this.nowMentality * 5 + 50).ToString();
    this.conditionStatePercent = Mathf.Floor(float.Parse(this.conditionStatePercent)).ToString();
  }

  private void updateConditionArrow()
  {
    // A change of 0, 1, 2, or 3 or more maps to no arrow, a small one, a medium one or a large
    // one. The direction and the BAD sprites follow nowMentalityForce. A negative change returns
    // early and leaves the previous arrow in place.
    if (this.nowMentalityForce == 0)
    {
      if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) == 0)
      {
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
      }
      else if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) == 1)
      {
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_SMALL;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_BAD_SMALL_DOWN;
      }
      else if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) == 2)
      {
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_MEDIUM;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_BAD_MEDIUM_DOWN;
      }
      else
      {
        if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) < 3)
          return;
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_LARGE;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_BAD_LARGE_DOWN;
      }
    }
    else
    {
      if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) == 0)
      {
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
      }
      else if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) == 1)
      {
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_SMALL;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_SMALL_UP;
      }
      else if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) == 2)
      {
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_MEDIUM;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_MEDIUM_UP;
      }
      else
      {
        if (this.data.getParamArray(this.index, 7, this.data.attenuationFlag) < 3)
          return;
        this.conditionStateArrow = TrainingArrowEffect.ARROW_TYPE_LARGE;
        this.conditionStateArrowTexture = TrainingArrowEffect.ARROW_LARGE_UP;
      }
    }
  }

  private void updateWeightLabel()
  {
    // The value read with 8 is the weight change. The label shows the projected weight and its
    // difference from WeightBest.
    int weightChange = this.data.getParamArray(this.index, 8, this.data.attenuationFlag);
    int weightBest = this.data.status.WeightBest;
    this.weightStateValue = (this.data.status.Weight + weightChange).ToString();
    this.weightStateDeficit = UtilityProject.getWeightPulsMinusString(this.data.status.Weight + weightChange, weightBest, "FFFFFF");
  }

  /// <summary>
  /// Only 0, -2, -4 and -6 are mapped; any other change leaves the previous arrow. Case 0 clears
  /// the arrow, as every other pane does.
  /// </summary>
  private void updateWeightArrow()
  {
    switch (this.data.getParamArray(this.index, 8, this.data.attenuationFlag))
    {
      case 0:
        this.weightStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
        this.weightStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
        break;
      case -2:
        this.weightStateArrow = TrainingArrowEffect.ARROW_TYPE_SMALL;
        this.weightStateArrowTexture = TrainingArrowEffect.ARROW_BAD_SMALL_DOWN;
        break;
      case -4:
        this.weightStateArrow = TrainingArrowEffect.ARROW_TYPE_MEDIUM;
        this.weightStateArrowTexture = TrainingArrowEffect.ARROW_BAD_MEDIUM_DOWN;
        break;
      case -6:
        this.weightStateArrow = TrainingArrowEffect.ARROW_TYPE_LARGE;
        this.weightStateArrowTexture = TrainingArrowEffect.ARROW_BAD_LARGE_DOWN;
        break;
    }
  }

  private void updateFatigueLabel()
  {
    // The change is integer-divided by 10 before the float division, so its last digit is dropped.
    // Example: Tired 40 and a change of 100 give (40 + 10) / 100 = 0.5, then Floor(500) * 0.1 =
    // 50, which is shown as "50".
    float fatigue = (this.data.status.Tired + this.data.getParamArray(this.index, 9, this.data.attenuationFlag) / 10) / 100f;
    float fatiguePercent = Mathf.Floor(fatigue * 1000f) * 0.1f;
    // The displayed fatigue is capped at "100".
    if (fatiguePercent >= 100.0)
    {
      this.fatigueStatePercent = "100";
    }
    else
    {
      string str = (fatiguePercent * 10f / 10f).ToString();
      this.fatigueStatePercent = Mathf.Floor(float.Parse(str)).ToString();
    }
  }

  private void updateFatigueArrow()
  {
    // The change becomes a fraction by dividing it by 1000: 10 gives 0.01 and a small arrow, and
    // 60 gives 0.06 and a medium one. Values between 0 and 10, and negative values, match no
    // branch and keep the previous arrow.
    float fatigueChange = this.data.getParamArray(this.index, 9, this.data.attenuationFlag) / 10f / 100f;
    if (fatigueChange >= 0.120000001788139)
    {
      this.fatigueStateArrow = TrainingArrowEffect.ARROW_TYPE_LARGE;
      this.fatigueStateArrowTexture = TrainingArrowEffect.ARROW_BAD_LARGE_UP;
    }
    else if (fatigueChange >= 0.0599999986588955)
    {
      this.fatigueStateArrow = TrainingArrowEffect.ARROW_TYPE_MEDIUM;
      this.fatigueStateArrowTexture = TrainingArrowEffect.ARROW_BAD_MEDIUM_UP;
    }
    else if (fatigueChange >= 0.00999999977648258)
    {
      this.fatigueStateArrow = TrainingArrowEffect.ARROW_TYPE_SMALL;
      this.fatigueStateArrowTexture = TrainingArrowEffect.ARROW_BAD_SMALL_UP;
    }
    else
    {
      if (fatigueChange != 0.0)
        return;
      this.fatigueStateArrow = TrainingArrowEffect.ARROW_TYPE_NONE;
      this.fatigueStateArrowTexture = TrainingArrowEffect.ARROW_NONE;
    }
  }

  private void updateGrowthLabel()
  {
    // The added growth from TrainingSelect is scaled by 100 and floored before getTotalMaxPercent
    // turns it into a total, which is then floored and scaled by 0.1.
    float addedTotal = this.select.calcValueToBeAddedTotal(1f);
    int totalTenths = (int) Mathf.Floor(this.data.status.getTotalMaxPercent((int) Mathf.Floor(addedTotal * 100f)));
    float percent = totalTenths * 0.1f;
    // The shown value is capped at GrowthGauge. If the projection reaches it, GrowthGauge's own
    // text is split instead.
    string percentText = percent >= (double) this.data.status.GrowthGauge ? this.data.status.GrowthGauge.ToString() : percent.ToString();
    // Example: 457 gives 45.7, so the decimal label shows ".7" and the percent label "45". A whole
    // value such as 45 gets ".0".
    this.growthStateDecimal = percentText.IndexOf(".") == -1 ? ".0" : percentText.Substring(percentText.IndexOf("."), 2);
    this.growthStatePercent = Mathf.Floor(float.Parse(percentText)).ToString();
  }

  private void updateGrowthArrow()
  {
  }

  private void updateGrowthGadge()
  {
    if (this.data.status.total_max_percent / 10.0 <= this.data.status.total_max_percent / 10.0)
    {
      // The dark fill is the current total, and the light fill adds calcValueToBeAddedPercent to
      // it, both divided by 1000. For example, 450 and 30 give 0.45 and 0.48.
      this.growthGadgePercent = this.data.status.total_max_percent / 1000f;
      this.growthGadgeExtratPercent = (float) (((double) this.data.status.total_max_percent + (double) this.select.calcValueToBeAddedPercent()) / 1000.0);
    }
    else
    {
      this.growthGadgePercent = this.data.status.total_max_percent / 1000f;
      this.growthGadgeExtratPercent = (float) (((double) this.data.status.total_max_percent + (double) this.select.calcValueToBeAddedPercent()) / 1000.0);
    }
    // A negative total empties both fills.
    if (this.data.status.total_max_percent / 1000.0 >= 0.0)
      return;
    this.growthGadgePercent = 0.0f;
    this.growthGadgeExtratPercent = 0.0f;
  }

  private void updateTitleItems()
  {
    // Skipped after deleteTitleItems. Otherwise it needs a HorseInfo component on this object.
    if (!this.titleInfoExist)
      return;
    this.gameObject.GetComponent<HorseInfo>().setHorseName(this.data.status);
  }

  private void splitPercentDecimal()
  {
    // Uses the same split as updateGrowthLabel but takes it from the snapshot, so 457 shows "45"
    // and ".7" with the dark fill at 0.457. A negative total shows "0" and an empty fill but keeps
    // the decimal already computed.
    float percent = this.oneTimeStatus.total_max_percent / 10f;
    this.growthStatePercent = Mathf.Floor(percent).ToString();
    this.growthGadgePercent = this.oneTimeStatus.total_max_percent / 1000f;
    string percentText = percent.ToString();
    this.growthStateDecimal = percentText.IndexOf(".") == -1 ? ".0" : percentText.Substring(percentText.IndexOf("."), 2);
    if (this.oneTimeStatus.total_max_percent / 10.0 >= 0.0)
      return;
    this.growthStatePercent = "0";
    this.growthGadgePercent = 0.0f;
  }

  public void deleteTitleItems()
  {
    Object.Destroy(this.transform.FindChild("titleinfo").gameObject);
    // Keeps updateTitleItems from reaching for the destroyed child.
    this.titleInfoExist = false;
  }

  /// <summary>
  /// Reloads from data.status on every call, so changes never accumulate across frames. Condition
  /// moves down while MentalityForce is 0 and up otherwise, reflecting once off 0 or 10 and
  /// flipping the force. Examples: 2 falling by 3 gives -1, which is mirrored to 1 and starts
  /// rising, and 9 rising by 3 gives 12, which is mirrored to 8 and starts falling.
  /// </summary>
  public void advancesMentality(int addMentality)
  {
    this.nowMentality = this.data.status.Mentality;
    this.nowMentalityForce = this.data.status.MentalityForce;
    if (this.nowMentalityForce == 0)
    {
      this.nowMentality -= addMentality;
      if (this.nowMentality >= 0)
        return;
      this.nowMentality *= -1;
      this.nowMentalityForce = 1;
    }
    else
    {
      this.nowMentality += addMentality;
      if (10 >= this.nowMentality)
        return;
      this.nowMentality = 10 - (this.nowMentality - 10);
      this.nowMentalityForce = 0;
    }
  }

  private void alignTextIfHasArrow()
  {
    string[] paneNames = new string[4]
    {
      "condition",
      "fatigue",
      "weight",
      "growth"
    };
    for (int i = 0; i < paneNames.Length; ++i)
    {
      int arrowType = this.getArrowIntByStringName(paneNames[i]);
      Transform label = this.getLabelByStringName(paneNames[i]);
      if (label != null)
      {
        // The label moves right from 40 to 60 while the pane's arrow is showing.
        if (arrowType != TrainingArrowEffect.ARROW_TYPE_NONE)
          label.transform.localPosition = new Vector3(60f, label.transform.localPosition.y, label.transform.localPosition.z);
        else
          label.transform.localPosition = new Vector3(40f, label.transform.localPosition.y, label.transform.localPosition.z);
      }
      // The weight pane has no decimal or percent sign, so paneState stays null and only its label
      // group moves.
      Transform paneState = null;
      Transform decimalLabel = null;
      string percentText = null;
      if (paneNames[i] == "growth")
      {
        paneState = this.growthState;
        decimalLabel = this.growthState.transform.FindChild("decimal");
        percentText = this.growthStatePercent;
      }
      else if (paneNames[i] == "condition")
      {
        paneState = this.conditionState;
        decimalLabel = this.conditionState.transform.FindChild("decimal");
        percentText = this.conditionStatePercent;
      }
      else if (paneNames[i] == "fatigue")
      {
        paneState = this.fatigueState;
        decimalLabel = this.fatigueState.transform.FindChild("decimal");
        percentText = this.fatigueStatePercent;
      }
      if (paneState != null)
      {
        // Each character of the percent text is taken as 18 units wide. With an arrow and "45",
        // the decimal goes to 96 and the percent sign to 118, or to 96 when the decimal label is
        // empty.
        decimalLabel.localPosition = new Vector3(label.transform.localPosition.x + percentText.Length * 18, decimalLabel.localPosition.y, 0.0f);
        if (decimalLabel.GetComponent<UILabel>().text.Length > 0)
          paneState.transform.FindChild("percentsign").localPosition = new Vector3(decimalLabel.transform.localPosition.x + 22f, decimalLabel.localPosition.y, 0.0f);
        else
          paneState.transform.FindChild("percentsign").localPosition = new Vector3(decimalLabel.transform.localPosition.x, decimalLabel.localPosition.y, 0.0f);
      }
    }
  }

  private Transform getLabelByStringName(string name)
  {
    // Weight uses its labelGroup because that pane has no percent label, and an unknown name
    // returns null.
    Transform label = null;
    switch (name)
    {
      case "condition":
        label = this.conditionState.transform.FindChild("percent");
        break;
      case "fatigue":
        label = this.fatigueState.transform.FindChild("percent");
        break;
      case "growth":
        label = this.growthState.transform.FindChild("percent");
        break;
      case "weight":
        label = this.weightState.transform.FindChild("labelGroup");
        break;
    }
    return label;
  }

  private int getArrowIntByStringName(string name)
  {
    // Reads the type back from the pane's arrow component, and an unknown name gives 0, which is
    // ARROW_TYPE_NONE.
    int arrowType = 0;
    switch (name)
    {
      case "condition":
        arrowType = this.conditionState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType;
        break;
      case "fatigue":
        arrowType = this.fatigueState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType;
        break;
      case "growth":
        arrowType = this.growthState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType;
        break;
      case "weight":
        arrowType = this.weightState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType;
        break;
    }
    return arrowType;
  }

  private string monthsToFormattedYearString(float monthAmount)
  {
    // The amount is divided by 4 and then by 12 to get the year, and divided by 4, taken modulo 12
    // and increased by 1 to get the month passed to getMonthShortString. Example: 200 gives year 4
    // and month 3, joined with spaces around Localiz.str entry 668.
    return ((int) (monthAmount / 4f / 12f)).ToString() + " " + Localiz.str[668] + " " + UtilityProject.getMonthShortString((int) (monthAmount / 4f) % 12 + 1);
  }

  /// <summary>
  /// These pane properties search the child path on every access. The percent getters return the
  /// label text, which alignTextIfHasArrow measures.
  /// </summary>
  public string conditionStatePercent
  {
    get
    {
      return this.conditionState.transform.FindChild("percent").GetComponent<UILabel>().text;
    }
    set
    {
      this.conditionState.transform.FindChild("percent").GetComponent<UILabel>().text = value;
    }
  }

  public int conditionStateArrow
  {
    set
    {
      // Setting ARROW_TYPE_NONE makes the arrow's own Update hide it, and any other type starts
      // the bobbing.
      this.conditionState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value;
    }
  }

  public int conditionStateArrowTexture
  {
    set
    {
      // A nonzero code swaps the arrow sprite and shows it, and ARROW_NONE hides it.
      this.conditionState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value;
    }
  }

  public string conditionStateIconTexture
  {
    set
    {
      this.conditionState.transform.FindChild("icon").GetComponent<UISprite>().spriteName = value;
    }
  }

  public string conditionStateDecimal
  {
    set
    {
      this.conditionState.transform.FindChild("decimal").GetComponent<UILabel>().text = value;
    }
  }

  public string weightStateValue
  {
    set
    {
      this.weightState.transform.FindChild("labelGroup/value").GetComponent<UILabel>().text = value;
    }
  }

  public string weightStateDeficit
  {
    set
    {
      this.weightState.transform.FindChild("labelGroup/deficit").GetComponent<UILabel>().text = value;
    }
  }

  public int weightStateArrow
  {
    set
    {
      this.weightState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value;
    }
  }

  public int weightStateArrowTexture
  {
    set
    {
      this.weightState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value;
    }
  }

  public string fatigueStatePercent
  {
    get
    {
      return this.fatigueState.transform.FindChild("percent").GetComponent<UILabel>().text;
    }
    set
    {
      this.fatigueState.transform.FindChild("percent").GetComponent<UILabel>().text = value;
    }
  }

  public int fatigueStateArrow
  {
    set
    {
      this.fatigueState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value;
    }
  }

  public int fatigueStateArrowTexture
  {
    set
    {
      this.fatigueState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value;
    }
  }

  public string fatigueStateDecimal
  {
    set
    {
      this.fatigueState.transform.FindChild("decimal").GetComponent<UILabel>().text = value;
    }
  }

  public string growthStatePercent
  {
    get
    {
      return this.growthState.transform.FindChild("percent").GetComponent<UILabel>().text;
    }
    set
    {
      this.growthState.transform.FindChild("percent").GetComponent<UILabel>().text = value;
    }
  }

  public int growthStateArrow
  {
    set
    {
      this.growthState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().arrowType = value;
    }
  }

  public int growthStateArrowTexture
  {
    set
    {
      this.growthState.transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture = value;
    }
  }

  public string growthStateDecimal
  {
    set
    {
      this.growthState.transform.FindChild("decimal").GetComponent<UILabel>().text = value;
    }
  }

  public TrainingSelectGrowthGadge growthGadgeScript
  {
    get
    {
      // Fetched on each access. setProposedGrowth, reset and the month bounds all go to this
      // component.
      return this.growthGadge.GetComponent<TrainingSelectGrowthGadge>();
    }
  }

  public string gadgeStartDate
  {
    set
    {
      this.growthGadge.transform.FindChild("startDate").GetComponent<UILabel>().text = value;
    }
  }

  public string gadgeEndDate
  {
    set
    {
      this.growthGadge.transform.FindChild("endDate").GetComponent<UILabel>().text = value;
    }
  }

  public float growthGadgePercent
  {
    set
    {
      // fillAmount runs from 0 to 1, so callers divide totals by 1000.
      this.growthGadge.transform.FindChild("gadgeClipping/growthGadge/dark").GetComponent<UIFilledSprite>().fillAmount = value;
    }
  }

  public float growthGadgeExtratPercent
  {
    set
    {
      this.growthGadge.transform.FindChild("gadgeClipping/growthGadge/light").GetComponent<UIFilledSprite>().fillAmount = value;
    }
  }
}
