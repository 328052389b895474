// Stand-in for iTween (the tweening package): Hash and the tweens the game calls (MoveTo, ScaleTo,
// RotateTo, FadeTo, ColorTo). Each tween is an iTween component added to the tweened object; its
// Update moves the value over "time" seconds of Time.deltaTime (after "delay"), then calls the
// "onComplete" method by name on "onCompleteTarget" (else on the tweened object), with
// "onCompleteParams" where given. Keys are read case-insensitively; numbers may come boxed as any
// numeric type. FadeTo/ColorTo act on the NGUI widgets of the object and its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBack,
		easeOutElastic,
	}

	private enum Kind
	{
		Move,
		Scale,
		Rotate,
		Fade,
		Color,
	}

	/// <summary>
	/// An odd number of arguments makes this stub silently drop the last one, whereas iTween logs
	/// an error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }

	private Kind kind;
	private float duration;
	private float delay;
	private float elapsed;
	private bool isLocal;
	private EaseType easeType;
	private bool running;
	private Vector3 toVector;
	private Vector3 fromVector;
	private Quaternion fromRotation;
	private Quaternion toRotation;
	private Color toColor;
	private float toAlpha;
	private UIWidget[] widgets;
	private Color[] fromColors;
	private string onComplete;
	private GameObject onCompleteTarget;
	private bool hasCompleteTarget;
	private object onCompleteParams;

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent(typeof(iTween)) as iTween;
		tween.kind = kind;
		tween.duration = ToFloat(Get(args, "time"), 1f);
		tween.delay = ToFloat(Get(args, "delay"), 0f);
		object local = Get(args, "islocal");
		tween.isLocal = local != null && Convert.ToBoolean(local, CultureInfo.InvariantCulture);
		object ease = Get(args, "easetype");
		tween.easeType = ease is EaseType ? (EaseType)ease
			: ease is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true)
			: EaseType.linear;
		switch (kind)
		{
			case Kind.Move: tween.toVector = (Vector3)Get(args, "position"); break;
			case Kind.Scale: tween.toVector = (Vector3)Get(args, "scale"); break;
			case Kind.Rotate: tween.toVector = (Vector3)Get(args, "rotation"); break;
			case Kind.Fade: tween.toAlpha = ToFloat(Get(args, "alpha"), 0f); break;
			case Kind.Color: tween.toColor = (Color)Get(args, "color"); break;
		}
		tween.onComplete = Get(args, "oncomplete") as string;
		tween.onCompleteTarget = Get(args, "oncompletetarget") as GameObject;
		tween.hasCompleteTarget = tween.onCompleteTarget != null;
		tween.onCompleteParams = Get(args, "oncompleteparams");
	}

	private static object Get(Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args)
		{
			if (entry.Key is string && string.Equals((string)entry.Key, key, StringComparison.OrdinalIgnoreCase))
			{
				return entry.Value;
			}
		}
		return null;
	}

	private static float ToFloat(object value, float absent)
	{
		return value == null ? absent : Convert.ToSingle(value, CultureInfo.InvariantCulture);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!running)
		{
			Begin();
		}
		float t = duration > 0f ? (elapsed - delay) / duration : 1f;
		bool done = t >= 1f;
		Apply(done ? 1f : Ease(t));
		if (done)
		{
			Destroy(this);
			Complete();
		}
	}

	// Takes the starting values when the tween starts moving.
	private void Begin()
	{
		running = true;
		switch (kind)
		{
			case Kind.Move:
				fromVector = isLocal ? transform.localPosition : transform.position;
				break;
			case Kind.Scale:
				fromVector = transform.localScale;
				break;
			case Kind.Rotate:
				// This stub always turns localRotation and ignores "islocal" for rotation,
				// interpolating quaternions. iTween turns the world rotation unless islocal is
				// true, and interpolates Euler angles.
				fromRotation = transform.localRotation;
				toRotation = Quaternion.Euler(toVector);
				break;
			case Kind.Fade:
			case Kind.Color:
				List<UIWidget> found = new List<UIWidget>();
				// iTween's FadeTo and ColorTo change renderer materials, lights and GUI textures,
				// not NGUI widgets. This stub changes only the widgets it collects here.
				CollectWidgets(transform, found);
				widgets = found.ToArray();
				fromColors = new Color[widgets.Length];
				for (int i = 0; i < widgets.Length; i++)
				{
					fromColors[i] = widgets[i].color;
				}
				break;
		}
	}

	private static void CollectWidgets(Transform t, List<UIWidget> found)
	{
		foreach (Component c in t.gameObject.GetComponents(typeof(UIWidget)))
		{
			found.Add((UIWidget)c);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			CollectWidgets(t.GetChild(i), found);
		}
	}

	private void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = Lerp(fromVector, toVector, e);
				if (isLocal)
				{
					transform.localPosition = p;
				}
				else
				{
					transform.position = p;
				}
				break;
			case Kind.Scale:
				transform.localScale = Lerp(fromVector, toVector, e);
				break;
			case Kind.Rotate:
				transform.localRotation = e == 1f ? toRotation : Slerp(fromRotation, toRotation, e);
				break;
			case Kind.Fade:
				for (int i = 0; i < widgets.Length; i++)
				{
					if (widgets[i] != null)
					{
						widgets[i].alpha = fromColors[i].a + (toAlpha - fromColors[i].a) * e;
					}
				}
				break;
			case Kind.Color:
				for (int i = 0; i < widgets.Length; i++)
				{
					if (widgets[i] != null)
					{
						Color f = fromColors[i];
						widgets[i].color = new Color(f.r + (toColor.r - f.r) * e, f.g + (toColor.g - f.g) * e,
							f.b + (toColor.b - f.b) * e, f.a + (toColor.a - f.a) * e);
					}
				}
				break;
		}
	}

	// Calls the completion method by name on every component of the target that has it; a name
	// no component has is ignored.
	private void Complete()
	{
		if (string.IsNullOrEmpty(onComplete))
		{
			return;
		}
		GameObject receiver = hasCompleteTarget ? onCompleteTarget : gameObject;
		if (receiver == null)
		{
			return;
		}
		foreach (Component c in receiver.GetComponents(typeof(MonoBehaviour)))
		{
			MethodInfo m = FindMethod(c.GetType());
			if (m == null)
			{
				continue;
			}
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { onCompleteParams });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	// The most derived method of that name taking no parameter or one (given onCompleteParams).
	private MethodInfo FindMethod(Type type)
	{
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				int n = m.GetParameters().Length;
				if (m.Name == onComplete && n <= 1)
				{
					return m;
				}
			}
		}
		return null;
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeOutBack:
				float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			case EaseType.easeOutElastic:
				if (t <= 0f)
				{
					return 0f;
				}
				float period = 0.3f;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4f) * (2 * Math.PI) / period)) + 1f;
			default:
				return t;
		}
	}

	private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	// Spherical interpolation along the shorter arc; e may leave 0..1 (overshooting eases).
	private static Quaternion Slerp(Quaternion a, Quaternion b, float e)
	{
		double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		double bx = b.x, by = b.y, bz = b.z, bw = b.w;
		if (dot < 0)
		{
			dot = -dot; bx = -bx; by = -by; bz = -bz; bw = -bw;
		}
		double wa, wb;
		if (dot > 0.9999)
		{
			wa = 1 - e;
			wb = e;
		}
		else
		{
			double angle = Math.Acos(dot);
			double sin = Math.Sin(angle);
			wa = Math.Sin((1 - e) * angle) / sin;
			wb = Math.Sin(e * angle) / sin;
		}
		double x = wa * a.x + wb * bx, y = wa * a.y + wb * by, z = wa * a.z + wb * bz, w = wa * a.w + wb * bw;
		double len = Math.Sqrt(x * x + y * y + z * z + w * w);
		return new Quaternion((float)(x / len), (float)(y / len), (float)(z / len), (float)(w / len));
	}
}
