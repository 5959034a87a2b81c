// Stand-in for NGUI (the UI library): the widgets, buttons, click listener and tweens that the
// project's files use. Widgets only hold their values (nothing is drawn); a click reaches an object
// when the host sends it "OnClick"; tweens advance in Update by Time.deltaTime.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	/// <summary>The alpha of color.</summary>
	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

/// <summary>A disabled button takes no clicks (NGUI turns its collider off).</summary>
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIImageButton : MonoBehaviour { }
public class UIPanel : MonoBehaviour { }
public class UIGrid : MonoBehaviour { }
public class UIScrollBar : MonoBehaviour { }
public class SpringPanel : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 640;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	/// <summary>Called by the host's click (go.SendMessage("OnClick")).</summary>
	void OnClick()
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
			return;
		if (onClick != null)
			onClick(gameObject);
	}
}

/// <summary>
/// Runs for duration seconds from its (re)start; at the end it disables itself and, when both are
/// set, sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	protected abstract void Apply(float factor);

	protected void Restart(float seconds)
	{
		duration = seconds;
		elapsed = 0f;
		enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float factor = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(factor);
		if (factor < 1f)
			return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}

	protected static T Get<T>(GameObject go) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	/// <summary>Reuses the object's tween (keeping its receiver) or adds one; from = where it is now.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Get<TweenPosition>(go);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.Restart(duration);
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>Reuses the object's tween or adds one; from = the widget's alpha now.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Get<TweenAlpha>(go);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1f;
		tween.to = alpha;
		tween.Restart(duration);
		return tween;
	}
}
