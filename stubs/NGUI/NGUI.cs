// Stand-in for the NGUI 2.x widgets the game uses: plain widgets that hold what is set,
// buttons that send their message on a click, inputs, sliders and tweens that really run
// over frames. Called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
	public static void SetActiveSelf(GameObject go, bool state) { SetActive(go, state); }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform) child.gameObject.SetActive(state);
	}
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		Attach(parent, go);
		return go;
	}
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}
	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}
	public static int RandomRange(int min, int max) { return min == max ? min : UnityEngine.Random.Range(min, max + 1); }
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public Material material;
	public float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>
	/// Both do nothing in this stub, while NGUI's widget snaps itself to whole pixels and flags
	/// itself for its panel to rebuild.
	/// </summary>
	public virtual void MakePixelPerfect() { }
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int lineWidth, maxLineCount;
	public bool multiLine = true, supportEncoding = true, password;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UIFilledSprite : UISprite
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
	/// <summary>
	/// Does nothing here, and alpha is only held; NGUI's panel rebuilds its draw calls and fades
	/// its widgets by alpha.
	/// </summary>
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 800;
	public bool automatic;
}

/// <summary>
/// Only holds its settings and never moves the object, unlike NGUI's anchor, which places it
/// against a side of the camera.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
	public Side side = Side.Center;
	public Camera uiCamera;
	public Vector2 relativeOffset;
}

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1;
}

public class UIDragPanelContents : MonoBehaviour
{
	public MonoBehaviour draggablePanel;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

/// <summary>Sends functionName to target (itself when none) with the button's GameObject.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	/// <summary>
	/// Ignored in this stub; in NGUI the button also sends the message to every child of the target
	/// when this is set.
	/// </summary>
	public bool includeChildren;

	/// <summary>
	/// OnMouseOver, OnMouseOut and OnDoubleClick never fire here, since only click and press are
	/// handled; NGUI's button also sends on hover and double click.
	/// </summary>
	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	void OnPress(bool down) { if (enabled && (down ? trigger == Trigger.OnPress : trigger == Trigger.OnRelease)) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject t = target != null ? target : gameObject;
		t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int maxChars;
	public string text
	{
		get { return label != null ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1, delay;
	public int tweenGroup;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float m_factor, m_start = -1;
	bool m_forward = true;

	public float tweenFactor { get { return m_factor; } }

	void Update()
	{
		float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (m_start < 0) m_start = now + delay;
		if (now < m_start) return;
		float step = duration > 0 ? (ignoreTimeScale ? Engine.FrameStep : Time.deltaTime) / duration : 1;
		m_factor += m_forward ? step : -step;
		bool finished = false;
		if (style == Style.Once && (m_factor >= 1 || m_factor <= 0)) { m_factor = Mathf.Clamp01(m_factor); finished = true; }
		else if (style == Style.Loop && m_factor > 1) m_factor -= 1;
		else if (style == Style.PingPong && (m_factor > 1 || m_factor < 0)) { m_factor = Mathf.Clamp01(m_factor); m_forward = !m_forward; }
		OnUpdate(Sample(m_factor), finished);
		if (finished)
		{
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			enabled = false;
		}
	}

	float Sample(float f)
	{
		switch (method)
		{
		case Method.EaseIn: return 1 - Mathf.Sin(0.5f * Mathf.PI * (1 - f));
		case Method.EaseOut: return Mathf.Sin(0.5f * Mathf.PI * f);
		case Method.EaseInOut: return f - Mathf.Sin(f * 2 * Mathf.PI) / (2 * Mathf.PI);
		// BounceIn and BounceOut fall through to linear here, unlike NGUI's tweener, which bounces
		// them.
		default: return f;
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		m_forward = forward;
		m_start = -1;
		enabled = true;
	}
	public void Reset()
	{
		m_factor = m_forward ? 0 : 1;
		OnUpdate(Sample(m_factor), false);
	}
	public void Toggle() { Play(!m_forward); }

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.duration = duration;
		t.m_factor = 0;
		t.m_forward = true;
		t.m_start = -1;
		t.style = Style.Once;
		t.enabled = true;
		return t;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;
	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}
	protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.alpha;
		t.to = alpha;
		return t;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float factor, bool isFinished) { position = from * (1 - factor) + to * factor; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.position;
		t.to = pos;
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float factor, bool isFinished) { scale = from * (1 - factor) + to * factor; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = t.scale;
		t.to = scale;
		return t;
	}
}
