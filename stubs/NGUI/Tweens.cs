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
}

// A tweener of one value of the object (its local position, scale or rotation): from -> to.
public abstract class UITweener<T> : UITweener
{
	internal T from, to;

	// Starts the tween of that object (added as needed) from the value it has now to the given one.
	internal static W Begin<W>(GameObject go, float duration, T from, T to) where W : UITweener<T>
	{
		W t = go.GetComponent<W>();
		if (t == null) t = go.AddComponent<W>();
		t.duration = duration;
		t.elapsed = 0f;
		t.from = from;
		t.to = to;
		if (duration <= 0f) { t.Sample(1f); t.enabled = false; }
		else t.enabled = true;
		return t;
	}
}

public class TweenPosition : UITweener<Vector3>
{
	internal override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, go.transform.localPosition, pos); }
}

public class TweenScale : UITweener<Vector3>
{
	public TweenScale() { to = Vector3.one; }
	internal override void Sample(float f) { transform.localScale = from + (to - from) * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, go.transform.localScale, scale); }
}

public class TweenRotation : UITweener<Quaternion>
{
	public TweenRotation() { from = to = Quaternion.identity; }
	internal override void Sample(float f) { transform.localRotation = Quaternion.Slerp(from, to, f); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) { return Begin<TweenRotation>(go, duration, go.transform.localRotation, rot); }
}
