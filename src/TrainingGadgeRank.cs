/*
 * Shows a rank badge by mapping a rank code to a sprite name on this object's UISprite, and can
 * step the rank to the next code. Setting rank refreshes the sprite through updateRank.
 */
using UnityEngine;

public class TrainingGadgeRank : MonoBehaviour
{
  public int _rank;

  private string getRankTexture(int textureInt)
  {
    switch (textureInt)
    {
      case 10:
        return "FarmStatusRankD";
      case 11:
        return "FarmStatusRankDPlus";
      case 20:
        return "FarmStatusRankC";
      case 21:
        return "FarmStatusRankCPlus";
      case 30:
        return "FarmStatusRankB";
      case 31:
        return "FarmStatusRankBPlus";
      case 40:
        return "FarmStatusRankA";
      case 41:
        return "FarmStatusRankAPlus";
      case 42:
        return "FarmStatusRankAA";
      case 50:
        return "FarmStatusRankS";
      case 51:
        return "FarmStatusRankSPlus";
      case 52:
        return "FarmStatusRankSS";
      default:
        // A code that is not listed here and is not 0 returns null, which updateRank takes as a
        // signal to leave the sprite unchanged.
        if (textureInt != 0)
          return null;
        return "FarmStatusRankP";
    }
  }

  public void getNextRank()
  {
    // Each test assigns the code that follows its bound. Negative values and 0 become 10, 15
    // passes the <= 20 test and becomes 21, and 52 or above is left unchanged.
    if (this.rank <= 0)
      this.rank = 10;
    else if (this.rank <= 10)
      this.rank = 11;
    else if (this.rank <= 11)
      this.rank = 20;
    else if (this.rank <= 20)
      this.rank = 21;
    else if (this.rank <= 21)
      this.rank = 30;
    else if (this.rank <= 30)
      this.rank = 31;
    else if (this.rank <= 31)
      this.rank = 40;
    else if (this.rank <= 40)
      this.rank = 41;
    else if (this.rank <= 41)
      this.rank = 42;
    else if (this.rank <= 42)
      this.rank = 50;
    else if (this.rank <= 50)
      this.rank = 51;
    else if (this.rank <= 51)
      this.rank = 52;
  }

  private void updateRank()
  {
    string rankTexture = this.getRankTexture(this._rank);
    if (rankTexture == null)
      return;
    UISprite sprite = this.gameObject.GetComponent<UISprite>();
    if (!sprite)
      return;
    sprite.spriteName = rankTexture;
    // Resizes the sprite to the new image's native size.
    sprite.MakePixelPerfect();
  }

  public int rank
  {
    get
    {
      return this._rank;
    }
    set
    {
      this._rank = value;
      this.updateRank();
    }
  }
}
