// Stand-in for the Unity engine's player loop (internal): the scene's roots, the frame step (Start, Update,
// coroutines, OnGUI, end-of-frame Destroy), Instantiate's hierarchy copy and the blank placeholders that
// take the place of the scene and prefab data the game's scripts expect to find filled in.
#pragma warning disable SYSLIB0050 // the NotSerialized and Serializable flags are what Unity reads
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Exception> errors = new List<Exception>();

		internal const float Step = 1f / 60f;
		internal static float time;
		static int frame;

		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Reset()
		{
			foreach (GameObject r in roots.ToArray()) MarkDestroyed(r);
			foreach (MonoBehaviour b in behaviours) b.m_destroyed = true;
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			errors.Clear();
			printed.Clear();
			time = 0;
			frame = 0;
		}

		// ---------- the frame ----------

		internal static void Frame()
		{
			// Only Start, Update and OnGUI are sent, with coroutines stepped between Update and
			// OnGUI, unlike Unity, whose loop also sends Awake, OnEnable, FixedUpdate, LateUpdate,
			// OnDisable and OnDestroy.
			frame++;
			Input.BeginFrame();
			RunStarts();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!Runs(b)) continue;
				if (!b.m_started) { StartOne(b); if (!Runs(b)) continue; }
				Send(b, "Update");
			}
			StepCoroutines();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_started && Runs(b)) Send(b, "OnGUI");
			FlushDestroy();
			Input.EndFrame();
			// Game time advances by the fixed step whatever the real time taken, so a
			// WaitForSeconds of 0.5 resumes after 30 frames.
			time += Step;
		}

		internal static bool Runs(MonoBehaviour b)
		{
			return !b.m_destroyed && b.enabled && b.m_go != null && b.m_go.activeInHierarchy;
		}

		// Components made during set-up (or during earlier Starts) get Start before any Update of the frame.
		static void RunStarts()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				bool any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.m_started || !Runs(b)) continue;
					StartOne(b);
					any = true;
				}
				if (!any) return;
			}
		}

		static void StartOne(MonoBehaviour b)
		{
			b.m_started = true;
			FillPlaceholders(b);
			object r = Send(b, "Start");
			IEnumerator e = r as IEnumerator;
			if (e != null) StartCoroutine(b, e);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type t, string name, int argc)
		{
			var key = (t, name, argc);
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type c = t; c != null && m == null; c = c.BaseType)
				foreach (MethodInfo mi in c.GetMethods(Inst | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.ContainsGenericParameters) { m = mi; break; }
			methodCache[key] = m;
			return m;
		}

		// Calls a message by name, as the engine does; exceptions are printed and recorded, and the frame goes on.
		internal static object Send(Component c, string method, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), method, args.Length);
			if (m == null) return null;
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Report(ex); }
			return null;
		}

		static readonly HashSet<string> printed = new HashSet<string>();

		// Printed once per distinct place (a script failing every frame would flood the output); the first
		// thousand are kept for the host.
		internal static void Report(Exception ex)
		{
			if (errors.Count < 1000) errors.Add(ex);
			string text = ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace;
			if (printed.Add(text)) Console.Error.WriteLine(text);
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.m_go == null || !owner.m_go.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName, hasArg ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (hasArg && arg is IConvertible && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (pt.IsPrimitive) arg = Convert.ChangeType(arg, pt);
			}
			IEnumerator e;
			try { e = (IEnumerator)m.Invoke(owner, hasArg ? new[] { arg } : new object[0]); }
			catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); return null; }
			return StartCoroutine(owner, e);
		}

		// Runs the coroutine until its next wait.
		static void Advance(Coroutine co)
		{
			co.advancedIn = frame;
			co.waitingOn = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Report(ex); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.stack.Push(nested); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.resumeAt = time + w.seconds;
				co.waitingOn = y;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingOn;
			if (w == null) return true;
			if (w is WaitForSeconds) return time >= co.resumeAt - 1e-5f;
			Coroutine other = w as Coroutine;
			if (other != null) return other.done;
			AsyncOperation op = w as AsyncOperation;
			if (op != null) { Networking.Net.Await(op); return op.isDone; }
			WWW www = w as WWW;
			if (www != null) { Networking.Net.Await(www.op); return www.isDone; }
			return true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				MonoBehaviour o = co.owner;
				if (o.m_destroyed || o.m_go == null || !o.m_go.activeInHierarchy) { co.done = true; continue; }
				if (co.advancedIn != frame && Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---------- destroy ----------

		internal static void Destroy(Object obj)
		{
			if (Object.IsNull(obj) || pendingDestroy.Contains(obj)) return;
			pendingDestroy.Add(obj);
		}

		static void FlushDestroy()
		{
			if (pendingDestroy.Count == 0) return;
			Object[] list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object obj in list)
			{
				if (obj.m_destroyed) continue;
				GameObject go = obj as GameObject;
				Component c = obj as Component;
				if (go != null)
				{
					Transform p = go.m_transform.m_parent;
					if (p != null) p.m_children.Remove(go.m_transform);
					else roots.Remove(go);
					MarkDestroyed(go);
				}
				else if (c is Transform) Debug.LogError("Destroying the transform component is not allowed.");
				else if (c != null)
				{
					c.m_destroyed = true;
					if (c.m_go != null) c.m_go.m_components.Remove(c);
				}
				else obj.m_destroyed = true;
			}
			behaviours.RemoveAll(b => b.m_destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_destroyed = true;
			foreach (Component c in go.m_components) c.m_destroyed = true;
			foreach (Transform t in go.m_transform.m_children) MarkDestroyed(t.m_go);
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject r in roots.ToArray())
			{
				Component c = FindIn(r, type);
				if (c != null) return c;
			}
			return null;
		}

		static Component FindIn(GameObject go, Type type)
		{
			if (go.m_destroyed || !go.activeInHierarchy) return null;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) return c;
			foreach (Transform t in go.m_transform.m_children)
			{
				Component c = FindIn(t.m_go, type);
				if (c != null) return c;
			}
			return null;
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).m_go : null);
			if (srcGo == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				foreach (FieldInfo f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			if (srcGo.m_fieldChild) ToTemplateIfUntouched(srcGo);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyTree(srcGo, null, map);
			clone.m_name = srcGo.m_name + "(Clone)";
			clone.m_transform.localPosition = srcGo.m_transform.position;
			clone.m_transform.localRotation = srcGo.m_transform.rotation;
			foreach (var pair in map)
			{
				Component sc = pair.Key as Component;
				if (sc == null || sc is Transform) continue;
				CopyFields(sc, (Component)pair.Value, map);
			}
			return original is GameObject ? clone : (Object)map[original];
		}

		/// <summary>
		/// Copies get no Awake or OnEnable at creation, unlike Unity's Instantiate, which calls
		/// them before returning; here their first message is Start, in the next Frame's RunStarts.
		/// </summary>
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.m_name);
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			go.m_activeSelf = src.m_activeSelf;
			go.m_placeholder = src.m_placeholder;
			if (parent != null)
			{
				roots.Remove(go);
				go.m_transform.m_parent = parent;
				parent.m_children.Add(go.m_transform);
			}
			go.m_transform.localPosition = src.m_transform.localPosition;
			go.m_transform.localRotation = src.m_transform.localRotation;
			go.m_transform.localScale = src.m_transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_go = go;
				go.m_components.Add(nc);
				map[c] = nc;
			}
			// Behaviours are registered in the source's component order, children after their parent.
			foreach (Component c in go.m_components) if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (Transform t in src.m_transform.m_children.ToArray())
				if (!t.m_go.m_destroyed) CopyTree(t.m_go, go.m_transform, map);
			return go;
		}

		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (Type c = t; c != null && c != typeof(MonoBehaviour) && c != typeof(Behaviour) && c != typeof(Component)
				&& c != typeof(Object) && c != typeof(object); c = c.BaseType)
				foreach (FieldInfo f in c.GetFields(Inst | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsLiteral) yield return f;
		}

		static bool IsGameType(Type t) { return t.Assembly != typeof(World).Assembly; }

		// What Unity keeps when it copies: public or [SerializeField] fields of the game's scripts
		// (all fields of the stand-ins, whose state the real packages keep in serialized fields).
		static bool Serialized(FieldInfo f)
		{
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
			if (!IsGameType(f.DeclaringType)) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			Behaviour sb = src as Behaviour;
			if (sb != null) ((Behaviour)dst).enabled = sb.enabled;
			foreach (FieldInfo f in AllFields(src.GetType()))
			{
				if (!Serialized(f)) continue;
				object v;
				if (TryCopyValue(f.GetValue(src), f.FieldType, map, IsGameType(f.DeclaringType), 0, out v)) f.SetValue(dst, v);
			}
		}

		static bool TryCopyValue(object v, Type declared, Dictionary<object, object> map, bool strict, int depth, out object result)
		{
			result = v;
			if (v == null) return true;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				object mapped;
				if (map.TryGetValue(uo, out mapped)) result = mapped;
				return true;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return true;
			if (depth > 8) return !strict;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!TryCopyValue(a.GetValue(i), t.GetElementType(), map, strict, depth + 1, out e)) return false;
					b.SetValue(e, i);
				}
				result = b;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList a = (IList)v;
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object x in a)
				{
					object e;
					if (!TryCopyValue(x, t.GetGenericArguments()[0], map, strict, depth + 1, out e)) return false;
					b.Add(e);
				}
				result = b;
				return true;
			}
			if (t.IsValueType && !strict) return true;
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
				&& !(v is IEnumerable))
			{
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(Inst))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					object e;
					if (TryCopyValue(f.GetValue(v), f.FieldType, map, strict, depth + 1, out e)) f.SetValue(copy, e);
				}
				result = copy;
				return true;
			}
			// Not something Unity serializes: the game's scripts keep their own initial value;
			// the stand-ins' own state is shared as it is.
			return !strict;
		}

		// ---------- blank placeholders for scene and prefab data ----------

		internal static GameObject MakePlaceholderChild(GameObject owner, string name)
		{
			GameObject go = new GameObject(name);
			go.m_placeholder = true;
			roots.Remove(go);
			go.m_transform.m_parent = owner.m_transform;
			owner.m_transform.m_children.Add(go.m_transform);
			return go;
		}

		// Names that the game's own code gives to objects it builds (a string literal stored into Object.name,
		// read once from the IL of the assemblies that use the engine). Code that looks such a child up and
		// builds it when missing must find nothing until it exists, so a placeholder does not grow it.
		static HashSet<string> builtNames;

		internal static bool BuiltByGame(string name)
		{
			if (builtNames == null)
			{
				builtNames = new HashSet<string>();
				OpCode[] one = new OpCode[256], two = new OpCode[256];
				foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					OpCode o = (OpCode)f.GetValue(null);
					(o.Size == 1 ? one : two)[o.Value & 0xff] = o;
				}
				string engine = typeof(World).Assembly.GetName().Name;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a == typeof(World).Assembly || !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == engine)) continue;
					foreach (Type t in a.GetTypes())
					{
						foreach (MethodBase m in t.GetMethods(Inst | BindingFlags.Static | BindingFlags.DeclaredOnly)) ScanNames(m, one, two);
						foreach (MethodBase m in t.GetConstructors(Inst | BindingFlags.Static | BindingFlags.DeclaredOnly)) ScanNames(m, one, two);
					}
				}
			}
			return builtNames.Contains(name);
		}

		static void ScanNames(MethodBase m, OpCode[] one, OpCode[] two)
		{
			byte[] il = m.GetMethodBody()?.GetILAsByteArray();
			string literal = null;
			for (int i = 0; il != null && i < il.Length;)
			{
				OpCode op = il[i] == 0xFE ? two[il[i + 1]] : one[il[i]];
				i += op.Size;
				string s = op == OpCodes.Ldstr ? m.Module.ResolveString(BitConverter.ToInt32(il, i)) : null;
				if (literal != null && (op == OpCodes.Call || op == OpCodes.Callvirt))
				{
					try
					{
						MethodBase callee = m.Module.ResolveMethod(BitConverter.ToInt32(il, i));
						if (callee.Name == "set_name" && callee.DeclaringType == typeof(Object)) builtNames.Add(literal);
					}
					catch (ArgumentException) { }
				}
				literal = s;
				switch (op.OperandType)
				{
				case OperandType.InlineNone: break;
				case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
				case OperandType.InlineVar: i += 2; break;
				case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
				case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
				default: i += 4; break;
				}
			}
		}

		// A GameObject field's placeholder that the code clones before it has used it in any way (named,
		// moved, shown/hidden, given components or children) is a prefab: it leaves the scene as a template.
		static void ToTemplateIfUntouched(GameObject go)
		{
			go.m_fieldChild = false;
			Transform t = go.m_transform;
			if (t.m_parent == null || go.m_components.Count != 1 || t.m_children.Count != 0 || !go.m_activeSelf) return;
			if (t.localPosition != Vector3.zero || t.localScale != Vector3.one || t.localRotation != Quaternion.identity) return;
			t.m_parent.m_children.Remove(t);
			t.m_parent = null;
			go.m_template = true;
		}

		internal static GameObject MakeTemplate(string name)
		{
			GameObject go = new GameObject(name, true);
			go.m_placeholder = true;
			return go;
		}

		// A placeholder chain that already carries this component type ends here (a type with a field of its own type).
		static bool ChainHolds(GameObject go, Type ft)
		{
			for (Transform t = go.m_transform; t != null && t.m_go.m_placeholder; t = t.m_parent)
				foreach (Component k in t.m_go.m_components)
					if (k.GetType() == ft) return true;
			return false;
		}

		// Before a component first runs, its still-empty scene fields (public or [SerializeField], of
		// GameObject, component, AudioClip or Texture type) get blank stand-ins named after the field.
		internal static void FillPlaceholders(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) { if (mb.m_filled) return; mb.m_filled = true; }
			if (c.m_go == null) return;
			for (Type t = c.GetType(); t != null && IsGameType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					Type ft = f.FieldType;
					if (!typeof(Object).IsAssignableFrom(ft) || !Object.IsNull((Object)f.GetValue(c))) continue;
					try { FillField(c, f, ft); }
					catch (Exception ex) { Report(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex); }
				}
			}
		}

		static void FillField(Component c, FieldInfo f, Type ft)
		{
			object value = null;
			if (ft == typeof(GameObject))
			{
				if (f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) value = MakeTemplate(f.Name);
				else
				{
					GameObject child = MakePlaceholderChild(c.m_go, f.Name);
					child.m_fieldChild = true;
					value = child;
				}
			}
			else if (ft == typeof(Transform))
				value = MakePlaceholderChild(c.m_go, f.Name).m_transform;
			else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ChainHolds(c.m_go, ft))
			{
				GameObject child = MakePlaceholderChild(c.m_go, f.Name);
				Component added = child.AddComponent(ft);
				FillPlaceholders(added);
				value = added;
			}
			else if ((typeof(AudioClip).IsAssignableFrom(ft) || typeof(Texture).IsAssignableFrom(ft)) && !ft.IsAbstract)
			{
				Object blank = (Object)Activator.CreateInstance(ft, true);
				blank.m_name = f.Name;
				value = blank;
			}
			if (value != null) f.SetValue(c, value);
		}
	}
}
