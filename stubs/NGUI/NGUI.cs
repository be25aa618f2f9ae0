// Stand-in for the NGUI plug-in: widgets keep their state, grids lay out children, tweens run on unscaled time.
using System;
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
/// <summary>
/// ResetPosition does nothing in this stub, unlike NGUI, which moves the scroll view back to its
/// starting position.
/// </summary>
public class UIScrollView : MonoBehaviour { public void ResetPosition() { } }
// NGUI's default layout: the active children in one row
public class UIGrid : MonoBehaviour
{
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform) if (t.gameObject.activeSelf) t.localPosition = new Vector3(200 * i++, 0, t.localPosition.z);
	}
}
public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, BounceIn }
	public Method method;
	public float duration = 1, delay;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float _f, _waited;
	protected abstract void Sample(float t);
	public void ResetToBeginning() { _waited = _f = 0; Apply(); }
	public void PlayForward() => enabled = true;
	protected static T Begin<T>(GameObject go, float duration, float delay = 0) where T : UITweener
	{
		T t = go.GetComponent<T>() ?? go.AddComponent<T>();
		t.duration = duration; t.delay = delay; t._waited = t._f = 0;
		t.eventReceiver = null; t.callWhenFinished = null; t.enabled = true;
		return t;
	}
	protected void Update()
	{
		float dt = Time.unscaledDeltaTime;
		if (_waited < delay) { _waited += dt; return; }
		_f += duration > 0 ? dt / duration : 1;
		if (_f > 1)
		{
			_f = 1; Apply(); enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
			return;
		}
		Apply();
	}
	void Apply()
	{
		float t = _f;
		if (method == Method.EaseIn) t = 1 - (float)Math.Sin(Math.PI / 2 * (1 - t));
		else if (method == Method.BounceIn) t = Bounce(t);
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
	protected override void Sample(float t) => GetComponent<UIWidget>().color = new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		var c = Begin<TweenColor>(go, duration); c.from = go.GetComponent<UIWidget>().color; c.to = color; return c;
	}
}
