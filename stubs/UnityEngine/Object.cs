// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain in-memory scene graph with Unity's lifecycle, messages and
// coroutines, stepped by UnityHost. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool m_destroyed;
		string m_name = string.Empty;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return UnityHost.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)UnityHost.Clone(original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = UnityHost.Clone(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) UnityHost.s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			// For a child object the whole root is kept; Unity keeps only root objects and, when
			// given a child, warns and does nothing.
			if (go) go.transform.root.gameObject.m_keep = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in UnityHost.s_objects.ToArray())
				if (go.activeInHierarchy) list.AddRange(go.m_components.FindAll(c => c is T).ConvertAll(c => (T)(Object)c));
			return list.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in UnityHost.s_objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_asset, m_keep;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag not defined in the project
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_asset = UnityHost.s_assetDepth > 0;
			if (!m_asset) UnityHost.s_objects.Add(this);
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.m_go = this;
			m_components.Add(transform);
			foreach (Type t in components)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return m_active && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
		}
		internal bool live { get { return !m_destroyed && !m_asset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_active == value || m_destroyed) return;
			bool was = activeInHierarchy;
			m_active = value;
			if (m_asset) return;
			if (!was && activeInHierarchy) UnityHost.Activate(this);
			if (was && !activeInHierarchy) UnityHost.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			m_components.Add(c);
			if (c is MonoBehaviour mb && !m_asset && UnityHost.s_deferDepth == 0 && activeInHierarchy) UnityHost.Awaken(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T t) return t;
			return default(T);
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(list, true);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool self)
		{
			if (!self && !m_active) return;
			foreach (Component c in m_components)
				if (c is T t) list.Add(t);
			foreach (Transform child in transform.m_children)
				child.gameObject.Collect(list, false);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed) found |= UnityHost.Call(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>
		/// The options argument is ignored, so nothing is logged when no component receives the
		/// message, unlike Unity with RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
				UnityHost.Call(mb, methodName, parameter);
		}

		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also takes a path separated by '/'.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in UnityHost.s_objects)
				if (go.name == name && go.live) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in UnityHost.s_objects)
				if (go.tag == tag && go.live) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public bool CompareTag(string tag) { return m_go.CompareTag(tag); }
		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_go.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && mb.m_awoken && m_go.live) UnityHost.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_go.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = this, m_routine = routine };
			UnityHost.s_routines.Add(co);
			co.Advance();
			return co;
		}
		public void StopAllCoroutines() { UnityHost.s_routines.RemoveAll(co => co.m_owner == this); }
		public void Invoke(string methodName, float time)
		{
			UnityHost.s_invokes.Add(new UnityHost.Invocation { target = this, method = methodName, time = Time.time + time });
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal int m_frame;
		internal float m_time;
		internal bool m_done;

		internal void Advance()
		{
			try
			{
				m_done = !m_routine.MoveNext();
			}
			catch (Exception e)
			{
				m_done = true;
				UnityHost.LogException(e);
			}
			if (m_done) { UnityHost.s_routines.Remove(this); return; }
			m_frame = Time.frameCount + 1;
			// Only WaitForSeconds gets a wait time; any other yielded value, such as a Coroutine,
			// gets just the next-frame mark, whereas Unity waits for a yielded Coroutine to
			// finish.
			m_time = m_routine.Current is WaitForSeconds w ? Time.time + w.m_seconds : 0f;
		}
	}

	public class WaitForSeconds
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return m_parent; } set { SetParent(value); } }
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		/// <summary>
		/// A root transform gives 0 here, while Unity gives its index among the scene's root
		/// objects.
		/// </summary>
		public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }
		/// <summary>
		/// Only direct children are searched, by exact name; Unity also accepts a '/'-separated
		/// path to deeper children.
		/// </summary>
		public Transform Find(string n)
		{
			foreach (Transform child in m_children)
				if (child.name == n) return child;
			return null;
		}

		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition); }
			set { localPosition = m_parent == null ? value : Vector3.Unscale(Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), m_parent.lossyScale); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			localScale = p == null ? scale : Vector3.Unscale(scale, p.lossyScale);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}

	public class RectTransform : Transform { }
}
