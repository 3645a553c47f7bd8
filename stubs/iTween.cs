// Stand-in for the iTween tween library, written from its callers: each tween is a component on the object
// it moves, waits its "delay", advances with the frames (real time with "ignoretimescale"), eases linearly,
// reaches its target after "time" and then sends "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each static call adds an iTween component to its target, and that component's Update counts down
/// the delay, calls Begin once to record starting values and to stop older running tweens of the
/// same kind, then calls Apply with a progress from zero to one before Finish removes it. Tweens
/// keep their own state, except for the one shared camera-fade object, which CameraFadeAdd must
/// create before CameraFadeFrom or CameraFadeDestroy is used.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutExpo, easeInOutExpo, easeInOutSine, easeInOutBounce }

	enum Kind { Move, Scale, Fade, Color, Punch, Shake }

	Kind kind;
	Hashtable args;
	float delay, time, elapsed = -1, lastReal;
	bool realTime, local;
	Vector3 from, to;
	List<KeyValuePair<Action<Color>, Color>> colours;
	Color targetColor;
	float targetAlpha = -1;
	bool stopped;
	static GameObject cameraFade;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// With an odd count, this stub silently drops the last item, unlike iTween, which logs an
		// error and returns null.
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			h[pairs[i]] = pairs[i + 1];
		return h;
	}

	static float Number(Hashtable h, string key, float otherwise) { return h.Contains(key) ? Convert.ToSingle(h[key]) : otherwise; }

	static iTween Launch(GameObject target, Hashtable h, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = h;
		t.delay = Number(h, "delay", 0);
		t.time = Number(h, "time", 1);
		t.realTime = h.Contains("ignoretimescale") && (bool)h["ignoretimescale"];
		t.local = h.Contains("islocal") && (bool)h["islocal"];
		t.lastReal = Time.realtimeSinceStartup;
		return t;
	}

	public static void MoveTo(GameObject target, Hashtable h) { Launch(target, h, Kind.Move); }
	public static void MoveBy(GameObject target, Hashtable h) { Launch(target, h, Kind.Move).args["by"] = true; }
	public static void ScaleTo(GameObject target, Hashtable h) { Launch(target, h, Kind.Scale); }
	public static void FadeTo(GameObject target, Hashtable h) { Launch(target, h, Kind.Fade); }
	public static void ColorTo(GameObject target, Hashtable h) { Launch(target, h, Kind.Color); }
	public static void PunchScale(GameObject target, Hashtable h) { Launch(target, h, Kind.Punch); }
	public static void ShakePosition(GameObject target, Hashtable h) { Launch(target, h, Kind.Shake); }

	// The object jumps to the given values at once and moves back to where it was.
	public static void MoveFrom(GameObject target, Hashtable h)
	{
		Vector3 back = target.transform.position;
		target.transform.position = Aim(h, back);
		Hashtable to = (Hashtable)h.Clone();
		to["position"] = back;
		Launch(target, to, Kind.Move);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Finish(false);
	}

	// A full-screen texture in front of the camera, as the fade's object.
	public static void CameraFadeAdd()
	{
		cameraFade = new GameObject("iTween Camera Fade");
		GUITexture t = cameraFade.AddComponent<GUITexture>();
		t.color = new Color(0, 0, 0, 0);
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		GUITexture t = cameraFade.guiTexture;
		t.color = new Color(0, 0, 0, amount);
		FadeTo(cameraFade, Hash("alpha", 0, "time", time));
	}

	public static void CameraFadeDestroy() { Destroy(cameraFade); }

	static Vector3 Aim(Hashtable h, Vector3 v)
	{
		if (h.Contains("position"))
			return (Vector3)h["position"];
		if (h.Contains("scale"))
			return (Vector3)h["scale"];
		return new Vector3(Number(h, "x", v.x), Number(h, "y", v.y), Number(h, "z", v.z));
	}

	Vector3 Position { get { return local ? transform.localPosition : transform.position; } set { if (local) transform.localPosition = value; else transform.position = value; } }

	// The starting values are taken when the delay is over; a newer tween of the same kind takes over.
	void Begin()
	{
		foreach (iTween t in gameObject.GetComponents<iTween>())
		{
			if (t != this && t.kind == kind && t.elapsed >= 0)
				t.Finish(false);
		}
		elapsed = 0;
		switch (kind)
		{
			case Kind.Move:
				from = Position;
				if (args.Contains("by"))
					to = from + new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
				else
					to = Aim(args, from);
				break;
			case Kind.Scale:
			case Kind.Punch:
				from = transform.localScale;
				to = kind == Kind.Scale ? Aim(args, from) : (Vector3)args["amount"];
				break;
			case Kind.Shake:
				from = Position;
				to = (Vector3)args["amount"];
				break;
			case Kind.Fade:
			case Kind.Color:
				colours = Colours(gameObject);
				if (kind == Kind.Color)
					targetColor = (Color)args["color"];
				else
					targetAlpha = Number(args, "alpha", Number(args, "amount", 0));
				break;
		}
	}

	// The GUIText, GUITexture and SpriteRenderer colours of the object and its children, each with its setter.
	static List<KeyValuePair<Action<Color>, Color>> Colours(GameObject go)
	{
		var list = new List<KeyValuePair<Action<Color>, Color>>();
		foreach (GUIText t in go.GetComponentsInChildren<GUIText>())
			list.Add(new KeyValuePair<Action<Color>, Color>(c => t.color = c, t.color));
		foreach (GUITexture t in go.GetComponentsInChildren<GUITexture>())
			list.Add(new KeyValuePair<Action<Color>, Color>(c => t.color = c, t.color));
		foreach (SpriteRenderer r in go.GetComponentsInChildren<SpriteRenderer>())
			list.Add(new KeyValuePair<Action<Color>, Color>(c => r.color = c, r.color));
		return list;
	}

	void Update()
	{
		if (stopped)
			return;
		float now = Time.realtimeSinceStartup;
		float step = realTime ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (delay > 0)
		{
			delay -= step;
			if (delay > 0)
				return;
			step = -delay;
		}
		if (elapsed < 0)
			Begin();
		elapsed += step;
		float p = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		Apply(p);
		if (p >= 1)
			Finish(true);
	}

	void Apply(float p)
	{
		switch (kind)
		{
			case Kind.Move:
				Position = Vector3.Lerp(from, to, p);
				break;
			case Kind.Scale:
				transform.localScale = Vector3.Lerp(from, to, p);
				break;
			case Kind.Punch:
				transform.localScale = from + to * (Mathf.Sin(p * Mathf.PI * 4) * (1 - p));
				break;
			case Kind.Shake:
				Position = p >= 1 ? from : from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0)) * (1 - p);
				break;
			default:
				foreach (var c in colours)
				{
					Color end = c.Value;
					if (kind == Kind.Color)
						end = targetColor;
					else
						end.a = targetAlpha;
					c.Key(Color.Lerp(c.Value, end, p));
				}
				break;
		}
	}

	void Finish(bool completed)
	{
		if (stopped)
			return;
		stopped = true;
		Destroy(this);
		if (!completed || !args.Contains("oncomplete"))
			return;
		GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		// Only the method name is sent here, and "oncompleteparams" is ignored, unlike iTween,
		// which passes that value as the message's argument.
		target.SendMessage((string)args["oncomplete"]);
	}
}
