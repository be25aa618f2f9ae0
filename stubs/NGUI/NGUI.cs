// Stand-in for the NGUI plug-in: widgets keep their state, grids lay out children, tweens run on unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get => color.a; set => color.a = value; }
	public Transform cachedTransform => transform;
	public GameObject cachedGameObject => gameObject;
}
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}
public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}
public class UITexture : UIWidget { public Texture mainTexture; }
public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float _value = 1;
	public float value { get => _value; set => _value = Mathf.Clamp01(value); }
}
public class UIScrollView : MonoBehaviour { public void ResetPosition() { } }
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement;
	public float cellWidth = 200, cellHeight = 200;
	public int maxPerLine;
	public bool sorting;
	public void Reposition()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
		if (sorting) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++)
		{
			int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
			if (arrangement == Arrangement.Vertical) (a, b) = (b, a);
			list[i].localPosition = new Vector3(cellWidth * a, -b * cellHeight, list[i].localPosition.z);
		}
	}
}
public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}
public abstract class UITweener : MonoBehaviour
{
	public enum Method { EaseIn, BounceIn, Linear, EaseOut, EaseInOut, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public Method method = Method.Linear;
	public Style style;
	public float duration = 1, delay;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float tweenFactor;
	float _waited, _dir = 1;
	protected abstract void Sample(float t);
	public void ResetToBeginning() { _waited = 0; tweenFactor = _dir > 0 ? 0 : 1; Apply(); }
	public void PlayForward() => Play(true);
	public void Play(bool forward) { _dir = forward ? 1 : -1; enabled = true; }
	protected static T Begin<T>(GameObject go, float duration, float delay = 0) where T : UITweener
	{
		T t = go.GetComponent<T>() ?? go.AddComponent<T>();
		t.duration = duration; t.delay = delay; t.style = Style.Once; t._dir = 1; t._waited = 0; t.tweenFactor = 0;
		t.eventReceiver = null; t.callWhenFinished = null; t.enabled = true;
		return t;
	}
	protected void Update()
	{
		float dt = Time.unscaledDeltaTime;
		if (_waited < delay) { _waited += dt; return; }
		tweenFactor += duration > 0 ? _dir * dt / duration : _dir;
		if (style == Style.Loop && tweenFactor > 1) tweenFactor -= 1;
		else if (style == Style.PingPong && (tweenFactor > 1 || tweenFactor < 0)) { tweenFactor = Mathf.Clamp01(tweenFactor); _dir = -_dir; }
		else if (tweenFactor > 1 || tweenFactor < 0)
		{
			tweenFactor = Mathf.Clamp01(tweenFactor); Apply(); enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
			return;
		}
		Apply();
	}
	void Apply()
	{
		float t = tweenFactor;
		const float h = (float)Math.PI / 2;
		switch (method)
		{
			case Method.EaseIn: t = 1 - (float)Math.Sin(h * (1 - t)); break;
			case Method.EaseOut: t = (float)Math.Sin(h * t); break;
			case Method.EaseInOut: t -= (float)Math.Sin(4 * h * t) / (4 * h); break;
			case Method.BounceIn: t = Bounce(t); break;
			case Method.BounceOut: t = 1 - Bounce(1 - t); break;
		}
		Sample(t);
	}
	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
	}
}
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float t) => transform.localScale = from + (to - from) * t;
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		var c = Begin<TweenScale>(go, duration); c.from = go.transform.localScale; c.to = scale; return c;
	}
}
public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float t) => transform.localPosition = from + (to - from) * t;
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		var c = Begin<TweenPosition>(go, duration); c.from = go.transform.localPosition; c.to = pos; return c;
	}
}
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;
	protected override void Sample(float t) { var w = GetComponent<UIWidget>(); if (w != null) w.alpha = from + (to - from) * t; }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0)
	{
		var c = Begin<TweenAlpha>(go, duration, delay); var w = go.GetComponent<UIWidget>(); c.from = w != null ? w.alpha : 1; c.to = alpha; return c;
	}
}
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	Color value
	{
		get { var w = GetComponent<UIWidget>(); if (w != null) return w.color; var s = GetComponent<SpriteRenderer>(); return s != null ? s.color : Color.white; }
		set { var w = GetComponent<UIWidget>(); if (w != null) w.color = value; else { var s = GetComponent<SpriteRenderer>(); if (s != null) s.color = value; } }
	}
	protected override void Sample(float t) => value = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		var c = Begin<TweenColor>(go, duration); c.from = c.value; c.to = color; return c;
	}
}
