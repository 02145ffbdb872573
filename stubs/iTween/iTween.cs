// Stand-in for the iTween plug-in: MoveTo and MoveBy from a hash of arguments, run on the
// LeanTween stand-in's tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Keys: x, time, isLocal, easetype (a name or an EaseType); name is not used.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		float x = Convert.ToSingle(args["x"]), time = Convert.ToSingle(args["time"]);
		LTDescr d = Equals(args["isLocal"], true) ? LeanTween.moveLocalX(target, x, time) : LeanTween.moveX(target, x, time);
		d.setEase(ease(args));
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		LeanTween.move(target, position, time).setEase(LeanTweenType.easeOutExpo);
	}

	// Keys: y, time, easetype; the move is the same offset locally or in the world.
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		float y = Convert.ToSingle(args["y"]);
		LeanTween.add(target, Convert.ToSingle(args["time"]), () => t.position, v => t.position = v, v => v + new Vector3(0f, y, 0f)).setEase(ease(args));
	}

	static LeanTweenType ease(Hashtable args)
	{
		return args["easetype"] == null ? LeanTweenType.easeOutExpo : (LeanTweenType)Enum.Parse(typeof(LeanTweenType), args["easetype"].ToString());
	}
}
