// Stand-in for the LeanTween plug-in: tweens that move, turn and scale objects over their time
// along their ease, after their delay, then call their onComplete. The engine's frame runs them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub has only six ease types; LeanTween offers many more, such as easeInOutQuad.
/// </summary>
public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeInExpo, easeOutExpo, easeOutElastic }

public class LTDescr
{
	internal GameObject target;
	internal float time, delay, passed;
	internal LeanTweenType ease;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Func<Vector3, Vector3> to;
	internal Vector3 from, end;
	internal bool begun;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return add(gameObject, time, () => t.position, v => t.position = v, v => to);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return add(gameObject, time, () => t.position, v => t.position = v, v => new Vector3(to, v.y, v.z));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return add(gameObject, time, () => t.localPosition, v => t.localPosition = v, v => new Vector3(to, v.y, v.z));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return add(gameObject, time, () => t.localPosition, v => t.localPosition = v, v => new Vector3(v.x, to, v.z));
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return add(gameObject, time, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v.x, v.y, v.z), v => to);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return add(gameObject, time, () => t.localScale, v => t.localScale = v, v => to);
	}

	// to gives the end value from the value that the tween starts from.
	internal static LTDescr add(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to)
	{
		LTDescr d = new LTDescr { target = target, time = time, get = get, set = set, to = to };
		tweens.Add(d);
		return d;
	}

	internal static void update(float dt)
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (!d.target) {
				tweens.Remove(d);
				continue;
			}
			d.passed += dt;
			if (d.passed < d.delay) continue;
			if (!d.begun) {
				d.begun = true;
				d.from = d.get();
				d.end = d.to(d.from);
			}
			float p = d.time > 0f ? Mathf.Clamp((d.passed - d.delay) / d.time, 0f, 1f) : 1f;
			d.set(d.from + (d.end - d.from) * ease(d.ease, p));
			if (p < 1f) continue;
			tweens.Remove(d);
			if (d.onComplete != null) d.onComplete();
		}
	}

	static float ease(LeanTweenType type, float t)
	{
		switch (type) {
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
		case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
		case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		case LeanTweenType.easeOutElastic: return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
		default: return t;
		}
	}
}
