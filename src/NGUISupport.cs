using UnityEngine;

/// <summary>
/// Small NGUI helpers for the widget on a given object.
/// </summary>
public static class NGUISupport
{
	/// <summary>
	/// With an atlas path the sprite first switches to that atlas prefab's UIAtlas.
	/// </summary>
	public static void changeSpriteImage(GameObject obj, string spriteName, string atlasPath = null)
	{
		UISprite sprite = obj.GetComponent<UISprite>();
		if (atlasPath != null)
		{
			GameObject atlasObj = Resources.Load(atlasPath, typeof(GameObject)) as GameObject;
			sprite.atlas = atlasObj.GetComponent<UIAtlas>();
		}
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect();
	}

	public static void changeSpriteColor(GameObject obj, Color color)
	{
		obj.GetComponent<UISprite>().color = color;
	}

	public static void changeSimpleTextureImage(GameObject obj, Texture tex)
	{
		obj.GetComponent<UITexture>().mainTexture = tex;
	}

	/// <summary>
	/// The label's printed width: its size relative to the font times its scale.
	/// </summary>
	public static float getLabelWidth(GameObject obj)
	{
		UILabel label = obj.GetComponent<UILabel>();
		return label.relativeSize.x * obj.transform.localScale.x;
	}
}
