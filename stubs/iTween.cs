// Replacement for iTween, written from the game's calls: tweens of scale, position, rotation, a value,
// audio volume, a widget's alpha, a shake and a camera fade, each a component on the tweened object that
// honours time, delay, pingpong loops and ignoretimescale, and sends oncomplete at its end. Easing is linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>The camera fade's object; its amount is 0 (clear) to 1 (black).</summary>
	public class CameraFade : Behaviour { public float amount; }

	static GameObject cameraFade;

	string kind;
	Hashtable args;
	float delay, duration, elapsed;
	bool ignoreTimeScale, pingpong, begun;
	float[] from, to;
	Func<float[]> read;
	Action<float[]> write;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	static float F(object o) { return Convert.ToSingle(o); }
	static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }
	static Vector3 V(float[] f) { return new Vector3(f[0], f[1], f[2]); }

	static iTween Add(GameObject target, string kind, Hashtable args, Func<float[]> read, Action<float[]> write, float[] to)
	{
		foreach (var old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) Engine.Kill(old);
		var t = target.AddComponent<iTween>();
		t.kind = kind; t.args = args; t.read = read; t.write = write; t.to = to;
		t.duration = args.ContainsKey("time") ? F(args["time"]) : 1;
		t.delay = args.ContainsKey("delay") ? F(args["delay"]) : 0;
		t.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		t.pingpong = "pingpong".Equals(args["looptype"]);
		return t;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var tr = target.transform;
		Add(target, "scale", args, () => V(tr.localScale), v => tr.localScale = V(v), V((Vector3)args["scale"]));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tr = target.transform;
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Add(target, "move", args, () => V(local ? tr.localPosition : tr.position), v => { if (local) tr.localPosition = V(v); else tr.position = V(v); }, V((Vector3)args["position"]));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		var tr = target.transform;
		Add(target, "rotate", args, () => V(tr.eulerAngles), v => tr.eulerAngles = V(v), V((Vector3)args["rotation"]));
	}

	/// <summary>Sends onupdate with each value to the tweened object.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		float start = F(args["from"]);
		Add(target, "value", args, () => new[] { start }, v => target.SendMessage((string)args["onupdate"], v[0], SendMessageOptions.DontRequireReceiver), new[] { F(args["to"]) });
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		var source = target.GetComponent<AudioSource>();
		Add(target, "audio", args, () => new[] { source ? source.volume : 0 }, v => { if (source) source.volume = v[0]; }, new[] { F(args["volume"]) });
	}

	static float Alpha(Hashtable args) { return F(args.ContainsKey("alpha") ? args["alpha"] : args["amount"]); }

	public static void FadeTo(GameObject target, Hashtable args)
	{
		var sprite = target.GetComponent<UISprite>();
		Add(target, "fade", args, () => new[] { sprite ? sprite.alpha : 1 }, v => { if (sprite) sprite.alpha = v[0]; }, new[] { Alpha(args) });
	}

	/// <summary>Sets the alpha given and tweens back to the alpha the object had.</summary>
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		var sprite = target.GetComponent<UISprite>();
		float now = sprite ? sprite.alpha : 1;
		if (sprite) sprite.alpha = Alpha(args);
		Add(target, "fade", args, () => new[] { sprite ? sprite.alpha : 1 }, v => { if (sprite) sprite.alpha = v[0]; }, new[] { now });
	}

	/// <summary>No movement is drawn: the shake only takes its time, and the position stays.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Add(target, "shake", args, () => new float[0], v => { }, new float[0]);
	}

	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade) { cameraFade = new GameObject("iTween Camera Fade"); cameraFade.AddComponent<CameraFade>(); }
		return cameraFade;
	}

	/// <summary>Nothing is drawn: the fade's depth is not kept.</summary>
	public static void CameraFadeDepth(int depth) { }

	public static void CameraFadeTo(Hashtable args)
	{
		var fade = CameraFadeAdd().GetComponent<CameraFade>();
		Add(cameraFade, "camerafade", args, () => new[] { fade.amount }, v => fade.amount = v[0], new[] { Alpha(args) });
	}

	/// <summary>Sets the amount given and tweens back to the amount the fade had.</summary>
	public static void CameraFadeFrom(Hashtable args)
	{
		var fade = CameraFadeAdd().GetComponent<CameraFade>();
		float now = fade.amount;
		fade.amount = Alpha(args);
		Add(cameraFade, "camerafade", args, () => new[] { fade.amount }, v => fade.amount = v[0], new[] { now });
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.components.OfType<iTween>().ToList()) Engine.Kill(t);
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; }
		if (!begun) { begun = true; from = read(); }
		elapsed += dt;
		float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		write(from.Select((f, i) => f + (to[i] - f) * p).ToArray());
		if (p < 1) return;
		if (pingpong) { var s = from; from = to; to = s; elapsed = 0; return; }
		Engine.Kill(this);
		if (args.ContainsKey("oncomplete"))
			((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
	}
}
