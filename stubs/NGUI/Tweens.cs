// Stand-in for the NGUI 2.x UI library: UITweener and TweenPosition/TweenScale/TweenRotation. A tween moves its
// local value from -> to over its duration in real time (Engine.UnscaledDeltaTime: NGUI's tweens ignore
// Time.timeScale), eased by method, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public Method method = Method.Linear;
	internal float duration = 1f, elapsed;

	// Back to the start: time 0 and the "from" value.
	public void Reset()
	{
		elapsed = 0f;
		Sample(0f);
	}

	void Update()
	{
		elapsed += Engine.UnscaledDeltaTime;
		float f = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		Sample(Ease(f));
		if (f >= 1f) enabled = false;
	}

	float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseIn: return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
			case Method.EaseOut: return Mathf.Sin(f * Mathf.PI * 0.5f);
			case Method.EaseInOut: return (1f - Mathf.Cos(f * Mathf.PI)) * 0.5f;
			default: return f;
		}
	}

	internal abstract void Sample(float f);

	internal static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.duration = duration;
		t.elapsed = 0f;
		return t;
	}
	internal void Go()
	{
		if (duration <= 0f) { Sample(1f); enabled = false; }
		else enabled = true;
	}
}

public class TweenPosition : UITweener
{
	internal Vector3 from, to;
	internal override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		t.Go();
		return t;
	}
}

public class TweenScale : UITweener
{
	internal Vector3 from, to = Vector3.one;
	internal override void Sample(float f) { transform.localScale = from + (to - from) * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		t.Go();
		return t;
	}
}

public class TweenRotation : UITweener
{
	internal Quaternion from = Quaternion.identity, to = Quaternion.identity;
	internal override void Sample(float f) { transform.localRotation = Quaternion.Slerp(from, to, f); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation t = Begin<TweenRotation>(go, duration);
		t.from = go.transform.localRotation;
		t.to = rot;
		t.Go();
		return t;
	}
}
