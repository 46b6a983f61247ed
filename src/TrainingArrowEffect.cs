/*
 * Animates one training-pane arrow sprite by bobbing it up and down around the local position
 * captured in Awake, at a speed chosen by arrowType. On each Update, phase 0 lowers the offset y
 * until it passes -5 and phase 1 raises it until it passes +5, and the result is written back as
 * the local Y. The texture property swaps the sprite and shows or hides the object, while
 * arrowType NONE hides it from Update, so callers set both.
 */
using UnityEngine;

public class TrainingArrowEffect : MonoBehaviour
{
  /// <summary>
  /// Arrow types 0 to 3 choose the bob speed, and NONE hides the object.
  /// </summary>
  public const int ARROW_TYPE_NONE = 0;
  public const int ARROW_TYPE_SMALL = 1;
  public const int ARROW_TYPE_MEDIUM = 2;
  public const int ARROW_TYPE_LARGE = 3;
  /// <summary>
  /// Texture codes 0 to 12 become the suffix of the sprite name, 7 to 12 are the BAD variants, and
  /// 0 hides the arrow.
  /// </summary>
  public const int ARROW_NONE = 0;
  public const int ARROW_SMALL_UP = 1;
  public const int ARROW_MEDIUM_UP = 2;
  public const int ARROW_LARGE_UP = 3;
  public const int ARROW_SMALL_DOWN = 4;
  public const int ARROW_MEDIUM_DOWN = 5;
  public const int ARROW_LARGE_DOWN = 6;
  public const int ARROW_BAD_SMALL_UP = 7;
  public const int ARROW_BAD_MEDIUM_UP = 8;
  public const int ARROW_BAD_LARGE_UP = 9;
  public const int ARROW_BAD_SMALL_DOWN = 10;
  public const int ARROW_BAD_MEDIUM_DOWN = 11;
  public const int ARROW_BAD_LARGE_DOWN = 12;
  private const float INCR_SPEED_ONE = 0.5f;
  private const float INCR_SPEED_TWO = 2f;
  private const float INCR_SPEED_THREE = 3f;
  private const float INCR_LIMIT = 5f;
  /// <summary>
  /// Current vertical offset from originalPosition. It carries over when arrowType changes, so a
  /// new arrow starts wherever the old bob stopped.
  /// </summary>
  public float y;
  public bool isEnabled = true;
  public int arrowType = ARROW_TYPE_SMALL;
  public Vector3 originalPosition = Vector3.one;
  public int _texture;
  private int phase;

  private void Awake()
  {
    this.originalPosition = this.gameObject.transform.localPosition;
  }

  private void Update()
  {
    if (this.arrowType == ARROW_TYPE_NONE)
    {
      if (this.gameObject.activeSelf)
        this.gameObject.SetActive(false);
    }
    else if (this.isEnabled)
    {
      if (this.phase == 0)
      {
        switch (this.arrowType)
        {
          case ARROW_TYPE_SMALL:
            // Example for SMALL starting from y = 0: eleven frames at 0.5 bring y to -5.5, which
            // is below -5 and switches to phase 1.
            this.y -= INCR_SPEED_ONE;
            break;
          case ARROW_TYPE_MEDIUM:
            this.y -= INCR_SPEED_TWO;
            break;
          case ARROW_TYPE_LARGE:
            this.y -= INCR_SPEED_THREE;
            break;
        }
        if (this.y < -INCR_LIMIT)
          this.phase = 1;
      }
      else if (this.phase == 1)
      {
        switch (this.arrowType)
        {
          case ARROW_TYPE_SMALL:
            this.y += INCR_SPEED_ONE;
            break;
          case ARROW_TYPE_MEDIUM:
            this.y += INCR_SPEED_TWO;
            break;
          case ARROW_TYPE_LARGE:
            this.y += INCR_SPEED_THREE;
            break;
        }
        if (this.y > INCR_LIMIT)
          this.phase = 0;
      }
      // Only Y is offset, and X and Z stay at the values captured in Awake.
      this.gameObject.transform.localPosition = new Vector3(this.originalPosition.x, this.originalPosition.y + this.y, this.originalPosition.z);
    }
  }

  public int texture
  {
    get
    {
      return this._texture;
    }
    set
    {
      this._texture = value;
      if (value != ARROW_NONE)
      {
        NGUISupport.changeSpriteImage(this.gameObject, "TrainingSelectArrow" + value, null);
        this.gameObject.SetActive(true);
      }
      else
        this.gameObject.SetActive(false);
    }
  }
}
