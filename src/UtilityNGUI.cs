/*
 * Sets text, enabled state, sprite name, background color or local position on NGUI objects found
 * by name through GameObject.Find. Each helper looks the object up anew on every call, so a name
 * that matches no active object, or an object without the expected component, leaves the scene
 * unchanged.
 */
using UnityEngine;

public class UtilityNGUI
{
	public UtilityNGUI(){}
	
	public static void setTextForUILabel(string strObjectName, string strText)
	{
		GameObject kLabelObject = GameObject.Find(strObjectName);
		if(kLabelObject)
		{
			UILabel kLabel = kLabelObject.GetComponent<UILabel>();
			if(kLabel)
			{
				kLabel.text = strText;
			}
		}
	}
	
	public static void setEnableForButton(string strObjectName, string strBackgroundName, bool bEnable)
	{
		GameObject kButtonObject = GameObject.Find(strObjectName);
		if(kButtonObject)
		{
			BoxCollider kButton = kButtonObject.GetComponent<BoxCollider>();
			if(kButton)
			{
				kButton.enabled = bEnable;
			}
		}
		
		// The background is looked up as a child path under the button, "button/background".
		GameObject kBackgroundObject = GameObject.Find(strObjectName + "/" + strBackgroundName);
		if(kBackgroundObject)
		{
			UISlicedSprite kBackground = kBackgroundObject.GetComponent<UISlicedSprite>();
			// Disabling grays the background; enabling leaves its color as it is, and
			// setFocusForButton is what sets it back to white.
			if(kBackground && !bEnable)
			{
				kBackground.color = Color.gray;
			}
		}
	}
	
	public static void setFocusForButton(string strObjectName, string strBackgroundName, bool bFocus)
	{
		GameObject kBackgroundObject = GameObject.Find(strObjectName + "/" + strBackgroundName);
		if(kBackgroundObject)
		{
			UISlicedSprite kBackground = kBackgroundObject.GetComponent<UISlicedSprite>();
			if(kBackground)
			{
				// Focus toggles the background between white and gray.
				if(bFocus)
				{
					kBackground.color = Color.white;
				}
				else
				{
					kBackground.color = Color.gray;
				}
			}
		}		
	}
	
	public static void setEnableForUILabel(string strObjectName, bool bEnable)
	{
		GameObject kLabelObject = GameObject.Find(strObjectName);
		if(kLabelObject)
		{
			UILabel kLabel = kLabelObject.GetComponent<UILabel>();
			if(kLabel)
			{
				kLabel.enabled = bEnable;
			}
		}
	}

	public static void setEnableForUIPanel(string strObjectName, bool bEnable){
		GameObject kPanelObject = GameObject.Find(strObjectName);
		if(kPanelObject){
			UIPanel kPanel = kPanelObject.GetComponent<UIPanel>();
			if(kPanel){
				kPanel.enabled = bEnable;
			}
		}
	}
	
	public static void setEnableForUISprite(string strObjectName, bool bEnable)
	{
		GameObject kSpriteObject = GameObject.Find(strObjectName);
		if(kSpriteObject)
		{
			UISprite kSprite = kSpriteObject.GetComponent<UISprite>();
			kSprite.enabled = bEnable;
		}
	}
	
	public static void setEnableForUISlicedSprite(string strObjectName, bool bEnable)
	{
		GameObject kSpriteObject = GameObject.Find(strObjectName);
		if(kSpriteObject)
		{
			UISlicedSprite kSprite = kSpriteObject.GetComponent<UISlicedSprite>();
			kSprite.enabled = bEnable;
		}
	}
	
	/// <summary>
	/// 同じUIAtlas内でスプライトを変更
	/// </summary>
	public static void setSpriteForUISpriteInSameAtlas(string strObjectName, string strNewSpriteName)
	{
		GameObject kSpriteObject = GameObject.Find(strObjectName);
		if(kSpriteObject)
		{
			UISprite kSprite = kSpriteObject.GetComponent<UISprite>();
			if(kSprite)
			{
				kSprite.spriteName = strNewSpriteName;
			}
		}
	}
	
	public static void setLocalPosition(string strObjectName, Vector3 v3Position)
	{
		// Only the local position is set, relative to the object's parent.
		GameObject kSpriteObject = GameObject.Find(strObjectName);
		if(kSpriteObject)
		{
			kSpriteObject.transform.localPosition = v3Position;
		}
	}
}
