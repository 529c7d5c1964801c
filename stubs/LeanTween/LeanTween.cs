// Stand-in for the LeanTween asset: the tweens src/ starts, run frame by frame by a hidden runner object, with eases, loops and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
	easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc,
	easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

public class LTDescr
{
	static int nextId;
	public int id { get; } = ++nextId;
	internal GameObject target;
	internal bool hasTarget;
	internal float time, passed;
	internal Color from, to;
	internal Func<Color> getFrom;
	internal Action<Color> apply;
	internal Action<float> onUpdateFloat;
	internal Action<Color> onUpdateColor;
	internal Action onComplete;
	LeanTweenType ease = LeanTweenType.linear, loopType = LeanTweenType.once;
	int loopCount;
	bool started, backwards;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Color> onUpdate, object onUpdateParam = null) { onUpdateColor = onUpdate; return this; }
	public LTDescr setOnUpdateColor(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
	public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
	public LTDescr setLoopPingPong(int loops) { loopType = LeanTweenType.pingPong; loopCount = loops == -1 ? -1 : loops * 2; return this; }
	public LTDescr setLoopCount(int loopCount) { loopType = LeanTweenType.clamp; this.loopCount = loopCount; return this; }

	/// <summary> Advances by dt seconds; true once the tween is over (its target gone, or its last loop done). </summary>
	internal bool Step(float dt)
	{
		if (hasTarget && target == null) { onComplete = null; return true; }
		if (!started) { started = true; if (getFrom != null) from = getFrom(); }
		passed = Math.Min(passed + dt, time);
		float e = Ease(ease, time > 0f ? (backwards ? 1f - passed / time : passed / time) : 1f);
		Color v = new Color(from.r + (to.r - from.r) * e, from.g + (to.g - from.g) * e, from.b + (to.b - from.b) * e, from.a + (to.a - from.a) * e);
		apply?.Invoke(v);
		onUpdateFloat?.Invoke(v.r);
		onUpdateColor?.Invoke(v);
		if (passed < time) return false;
		if (loopCount == 0 || loopCount == 1) return true;
		if (loopCount > 0) loopCount--;
		passed = 0f;
		if (loopType == LeanTweenType.pingPong) backwards = !backwards;
		return false;
	}

	/// <summary> Robert Penner's easing equations as LeanTween names them; easeSpring, easeShake, punch and animationCurve run linear here. </summary>
	static float Ease(LeanTweenType type, float t)
	{
		string n = type.ToString();
		if (!n.StartsWith("ease") || type >= LeanTweenType.easeSpring) return t;
		string mode = n.StartsWith("easeInOut") ? "InOut" : n.StartsWith("easeIn") ? "In" : "Out";
		Func<float, float> f = In(n.Substring(4 + mode.Length));
		// The in-out forms mirror the plain in curve, so easeInOutBack overshoots less here than
		// in LeanTween, which scales the Back factor by a further 1.525 for the in-out form.
		return mode == "In" ? f(t) : mode == "Out" ? 1f - f(1f - t) : t < 0.5f ? f(2f * t) / 2f : 1f - f(2f - 2f * t) / 2f;
	}
	static Func<float, float> In(string family)
	{
		switch (family)
		{
			case "Quad": return t => t * t;
			case "Cubic": return t => t * t * t;
			case "Quart": return t => t * t * t * t;
			case "Quint": return t => t * t * t * t * t;
			case "Sine": return t => 1f - MathF.Cos(t * MathF.PI / 2f);
			case "Expo": return t => t == 0f ? 0f : MathF.Pow(2f, 10f * t - 10f);
			case "Circ": return t => 1f - MathF.Sqrt(1f - t * t);
			case "Back": return t => t * t * (2.70158f * t - 1.70158f);
			case "Elastic": return t => t == 0f || t == 1f ? t : -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((t * 10f - 10.75f) * 2f * MathF.PI / 3f);
			default: return t => 1f - BounceOut(1f - t);
		}
	}
	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject runner;

	class Runner : MonoBehaviour
	{
		void Update()
		{
			foreach (LTDescr d in tweens.ToArray())
				if (tweens.Contains(d) && d.Step(Time.deltaTime) && tweens.Remove(d)) d.onComplete?.Invoke();
		}
	}

	static LTDescr Add(GameObject target, float time, Color from, Color to, Func<Color> getFrom, Action<Color> apply)
	{
		if (runner == null)
		{
			tweens.Clear();
			runner = new GameObject("~LeanTween");
			runner.AddComponent<Runner>();
			UnityEngine.Object.DontDestroyOnLoad(runner);
		}
		LTDescr d = new LTDescr { target = target, hasTarget = target is object, time = time, from = from, to = to, getFrom = getFrom, apply = apply };
		tweens.Add(d);
		return d;
	}
	static Color C(Vector3 v) { return new Color(v.x, v.y, v.z, 0f); }
	static Vector3 V(Color c) { return new Vector3(c.r, c.g, c.b); }
	static void Tint(GameObject go, Func<Color, Color> change)
	{
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>()) r.material.color = change(r.material.color);
	}
	static Color MaterialColor(GameObject go)
	{
		Renderer r = go.GetComponentInChildren<Renderer>();
		return r != null ? r.material.color : Color.white;
	}

	public static LTDescr value(float from, float to, float time) { return Add(null, time, new Color(from, 0f, 0f, 0f), new Color(to, 0f, 0f, 0f), null, null); }
	public static LTDescr value(GameObject gameObject, float from, float to, float time) { return Add(gameObject, time, new Color(from, 0f, 0f, 0f), new Color(to, 0f, 0f, 0f), null, null); }
	public static LTDescr value(GameObject gameObject, Color from, Color to, float time) { return Add(gameObject, time, from, to, null, null); }

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) { Transform t = gameObject.transform; return Add(gameObject, time, default(Color), C(to), () => C(t.position), v => t.position = V(v)); }
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { Transform t = gameObject.transform; return Add(gameObject, time, default(Color), C(to), () => C(t.localPosition), v => t.localPosition = V(v)); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, default(Color), new Color(to, 0f, 0f, 0f), () => new Color(t.localPosition.y, 0f, 0f, 0f), v => t.localPosition = new Vector3(t.localPosition.x, v.r, t.localPosition.z));
	}
	public static LTDescr moveX(RectTransform rectTrans, float to, float time)
	{
		return Add(rectTrans.gameObject, time, default(Color), new Color(to, 0f, 0f, 0f), () => new Color(rectTrans.anchoredPosition.x, 0f, 0f, 0f), v => rectTrans.anchoredPosition = new Vector2(v.r, rectTrans.anchoredPosition.y));
	}
	public static LTDescr moveY(RectTransform rectTrans, float to, float time)
	{
		return Add(rectTrans.gameObject, time, default(Color), new Color(to, 0f, 0f, 0f), () => new Color(rectTrans.anchoredPosition.y, 0f, 0f, 0f), v => rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, v.r));
	}
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { Transform t = gameObject.transform; return Add(gameObject, time, default(Color), C(to), () => C(t.localScale), v => t.localScale = V(v)); }
	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return scale(rectTrans.gameObject, to, time); }
	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, default(Color), new Color(to, 0f, 0f, 0f), () => new Color(t.localScale.x, 0f, 0f, 0f), v => t.localScale = new Vector3(v.r, t.localScale.y, t.localScale.z));
	}
	/// <summary> The alpha of the material colour of every renderer on the object and its children. </summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, time, default(Color), new Color(to, 0f, 0f, 0f), () => new Color(MaterialColor(gameObject).a, 0f, 0f, 0f), v => Tint(gameObject, c => new Color(c.r, c.g, c.b, v.r)));
	}
	public static LTDescr color(GameObject gameObject, Color to, float time) { return Add(gameObject, time, default(Color), to, () => MaterialColor(gameObject), v => Tint(gameObject, c => v)); }
	public static LTDescr delayedCall(float delayTime, Action callback) { return Add(null, delayTime, default(Color), default(Color), null, null).setOnComplete(callback); }
	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback) { return Add(gameObject, delayTime, default(Color), default(Color), null, null).setOnComplete(callback); }

	public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => d.hasTarget && ReferenceEquals(d.target, gameObject)); }
	public static void cancel(RectTransform rectTransform) { cancel(rectTransform.gameObject); }
	public static void cancel(int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId); }
	public static void cancelAll() { tweens.Clear(); }
}
