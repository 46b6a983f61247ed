// Stand-in for the NGUI 2 widgets the scripts call. Nothing is drawn: widgets keep their text,
// sprite name and colour, which the driver prints; buttons react to the OnClick the driver sends.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>
	/// Does nothing here, whereas NGUI resizes the widget to the native size of its sprite, texture
	/// or text.
	/// </summary>
	public void MakePixelPerfect()
	{
	}

	// Size in units of the widget's scale.
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public UIFont font;

	public string text
	{
		get { return mText; }
		set { mText = value == null ? string.Empty : value; }
	}

	// Size in font heights; a glyph is taken as half as wide as it is high.
	public override Vector2 relativeSize
	{
		get { return new Vector2(mText.Length * 0.5f, 1f); }
	}
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = string.Empty;
	public UIAtlas atlas;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public UIAtlas.Sprite sprite
	{
		get { return atlas != null ? atlas.GetSprite(mSpriteName) : new UIAtlas.Sprite(mSpriteName); }
	}
}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;

		public Sprite(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Every name gives a new sprite of that name, so a missing sprite goes unnoticed; NGUI's atlas
	/// returns null for a name it does not hold.
	/// </summary>
	public Sprite GetSprite(string name)
	{
		return new Sprite(name);
	}
}

public class UIFont : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	// NGUI 2: a disabled button is one whose collider is off, so taps don't reach it.
	public bool isEnabled
	{
		get { Collider c = collider; return c != null && c.enabled; }
		// Only the collider is switched here; NGUI's button also changes to its disabled or normal
		// colour.
		set { Collider c = collider; if (c != null) c.enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren) {
			foreach (Transform t in target.GetComponentsInChildren<Transform>()) t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		} else {
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
}

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Empty here; NGUI moves the panel's contents back to their starting position.
	/// </summary>
	public void ResetPosition()
	{
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	public float sliderValue
	{
		get { return rawValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == rawValue) return;
			rawValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, rawValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;

	void Update()
	{
		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		bool finished = mFactor >= 1f;
		OnUpdate(Mathf.Clamp01(mFactor), finished);
		if (finished) {
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Reset()
	{
		mFactor = 0f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = go.GetComponent<TweenScale>();
		if (comp == null) comp = go.AddComponent<TweenScale>();
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.duration = duration;
		comp.Reset();
		comp.enabled = true;
		// The scale is set at once, but the tweener stays enabled, so its next Update ends it and
		// sends callWhenFinished; NGUI's Begin samples the end and disables the tweener instead.
		if (duration <= 0f) {
			go.transform.localScale = scale;
		}
		return comp;
	}
}

public static class NGUITools
{
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		// Sized as NGUI does: the bounds of the active widgets under go, in go's space (a widget is
		// its relative size times its scale, centred on its position).
		Vector3 min = Vector3.zero, max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) {
			Vector2 s = w.relativeSize;
			for (int i = 0; i < 4; i++) {
				Vector3 p = go.transform.InverseTransformPoint(w.transform.TransformPoint(new Vector3(((i & 1) - 0.5f) * s.x, ((i >> 1) - 0.5f) * s.y, 0f)));
				min = any ? Vector3.Min(min, p) : p;
				max = any ? Vector3.Max(max, p) : p;
				any = true;
			}
		}
		box.isTrigger = true;
		box.center = (min + max) * 0.5f;
		box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
		return box;
	}
}
