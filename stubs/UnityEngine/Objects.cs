// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, Coroutine, WaitForSeconds, SerializeField): a headless scene graph with
// Unity's null rules, deferred Destroy, hierarchy cloning and blank placeholders for scene data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.m_go != null ? c.m_go.m_name : "") : m_name; }
			set
			{
				Component c = this as Component;
				GameObject go = c != null ? c.m_go : this as GameObject;
				if (go != null) { go.m_name = value; go.m_fieldChild = false; }
				else m_name = value;
			}
		}

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other == null) return m_destroyed;
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return (IsNull(this) ? "null" : name) + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return World.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)World.Clone(original); }
		public static void Destroy(Object obj) { World.Destroy(obj); }
		public static Object FindObjectOfType(Type type) { return World.FindObjectOfType(type); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_template;     // root of a prefab-like template kept outside the scene
		internal bool m_placeholder;  // blank stand-in for scene data: grows children/components on demand
		internal bool m_fieldChild;   // placeholder made for a GameObject field, not yet cloned

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool template)
		{
			m_name = name;
			m_template = template;
			m_transform = new Transform();
			m_transform.m_go = this;
			m_components.Add(m_transform);
			if (!template) World.roots.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || !m_activeSelf) return false;
				Transform p = m_transform.m_parent;
				return p == null ? !m_template : p.m_go.activeInHierarchy;
			}
		}
		/// <summary>
		/// Only the flag changes in this stub, so no OnEnable or OnDisable message is sent, unlike
		/// Unity, which sends them to the object's behaviours when its active state in the
		/// hierarchy flips.
		/// </summary>
		public void SetActive(bool value) { m_activeSelf = value; }
		public bool active { get { return activeInHierarchy; } set { m_activeSelf = value; } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			// On a placeholder object a missing concrete component type is added and filled in
			// this stub, unlike Unity, where GetComponent returns null when the object has no such
			// component.
			if (m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
				&& !type.ContainsGenericParameters && type != typeof(Transform))
			{
				Component added = AddComponent(type);
				World.FillPlaceholders(added);
				return added;
			}
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			return m_components.FindAll(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (activeInHierarchy)
			{
				foreach (Component c in m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			}
			foreach (Transform child in m_transform.m_children)
			{
				Component c = child.m_go.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) World.behaviours.Add(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Matches only a whole name in this stub, unlike Unity, which also accepts a
		/// slash-separated path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in World.roots.ToArray())
			{
				GameObject found = FindActive(root, name);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject FindActive(GameObject go, string name)
		{
			if (go.m_destroyed || !go.activeInHierarchy) return null;
			if (go.m_name == name) return go;
			foreach (Transform child in go.m_transform.m_children)
			{
				GameObject found = FindActive(child.m_go, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go == null ? null : m_go.m_transform; } }
		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
		public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it sends no message, unlike Unity, where enabled
		/// is a property whose change calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;
		internal bool m_filled;

		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return World.StartCoroutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return World.StartCoroutine(this, methodName, value, true); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition;
		Vector3 m_localScale = new Vector3(1, 1, 1);
		Quaternion m_localRotation = Quaternion.identity;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

		internal Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		// Setting the parent keeps the world position, rotation and (approximately) scale, as Unity does.
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			for (Transform t = p; t != null; t = t.m_parent) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (m_parent != null) m_parent.m_children.Remove(this);
			else World.roots.Remove(m_go);
			m_parent = p;
			if (p != null) { p.m_children.Add(this); m_go.m_template = false; }
			else if (!m_go.m_template) World.roots.Add(m_go);
			if (!worldPositionStays) return;
			position = wp;
			rotation = wr;
			Vector3 ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
			m_localScale = new Vector3(ps.x == 0 ? m_localScale.x : ws.x / ps.x, ps.y == 0 ? m_localScale.y : ws.y / ps.y,
				ps.z == 0 ? m_localScale.z : ws.z / ps.z);
		}

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		/// <summary>
		/// Only the direct children's names are compared in this stub, unlike Unity, which treats a
		/// slash-separated argument as a path down the hierarchy; a placeholder also grows a
		/// missing child here, where Unity returns null.
		/// </summary>
		public Transform Find(string n)
		{
			foreach (Transform c in m_children)
				if (c.m_go.m_name == n) return c;
			// a placeholder grows the child asked for, unless the game's code builds children under that name
			if (m_go.m_placeholder && !m_destroyed && !World.BuiltByGame(n)) return World.MakePlaceholderChild(m_go, n).m_transform;
			return null;
		}

		public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 t) { position = position + rotation * t; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal int advancedIn;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> doneCheck;
		internal System.Threading.Tasks.Task task;
		public bool isDone { get { return doneCheck == null || doneCheck(); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
