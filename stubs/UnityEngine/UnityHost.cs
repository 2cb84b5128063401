// The engine stand-in's one addition to Unity's surface: the host that the start program and the
// tests use in Unity's place. It registers scene builders and assets, loads scenes, steps frames
// (Start, motion, Update, Invoke, coroutines, then pending loads and destroys), presses keys, moves
// the mouse and names the PlayerPrefs file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time; }

		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Coroutine> s_routines = new List<Coroutine>();
		internal static List<Invocation> s_invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		internal static int s_deferDepth, s_assetDepth;
		internal static string s_scene = string.Empty, s_pendingScene;
		static KeyCode s_nextKey;
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<Object>> s_assetBuilders = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		static Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>The file PlayerPrefs is read from and written through to; null keeps it in memory.</summary>
		public static string prefsFile { get { return PlayerPrefs.s_file; } set { PlayerPrefs.Load(value); } }

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

		/// <summary>The asset is built on its first load, outside every scene.</summary>
		public static void RegisterAsset(string path, Func<Object> build) { s_assetBuilders[path] = build; }

		internal static Object Asset(string path)
		{
			if (s_assets.TryGetValue(path, out Object asset)) return asset;
			if (!s_assetBuilders.TryGetValue(path, out Func<Object> build)) return null;
			s_assetDepth++;
			try { asset = build(); }
			finally { s_assetDepth--; }
			s_assets[path] = asset;
			return asset;
		}

		public static void PressKey(KeyCode key) { s_nextKey = key; }
		public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }

		/// <summary>Loads a scene now, as a pending load does at the end of a frame.</summary>
		public static void LoadScene(string name)
		{
			s_pendingScene = null;
			if (!s_scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.m_parent == null && !go.m_keep) DestroyNow(go);
			s_scene = name;
			int first = s_objects.Count;
			s_deferDepth++;
			try { build(); }
			finally { s_deferDepth--; }
			foreach (GameObject go in s_objects.GetRange(first, s_objects.Count - first))
				if (go.transform.m_parent == null && go.live) Activate(go);
		}

		public static void Run(float seconds, float frame = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += frame) Step(frame);
		}

		public static void Step(float dt = 1f / 30f)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			Input.s_down = s_nextKey;
			s_nextKey = KeyCode.None;

			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_started && mb.m_awoken && Running(mb))
				{
					mb.m_started = true;
					Call(mb, "Start", null);
				}
			Physics.Step(dt);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_started && Running(mb)) Call(mb, "Update", null);
			foreach (Invocation inv in s_invokes.FindAll(i => i.time <= Time.time))
			{
				s_invokes.Remove(inv);
				if (inv.target) Call(inv.target, inv.method, null);
			}
			foreach (Coroutine co in s_routines.ToArray())
				if (s_routines.Contains(co) && Time.frameCount >= co.m_frame && Time.time >= co.m_time - 1e-4f) co.Advance();

			if (s_pendingScene != null) LoadScene(s_pendingScene);
			foreach (KeyValuePair<Object, float> kv in s_destroys.FindAll(d => d.Value <= Time.time + 1e-4f))
			{
				s_destroys.Remove(kv);
				DestroyNow(kv.Key);
			}
			Input.s_down = KeyCode.None;
		}

		/// <summary>Destroys every object and forgets scenes, assets, time, input and PlayerPrefs (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.m_parent == null) DestroyNow(go);
			s_objects.Clear();
			s_routines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_scenes.Clear();
			s_assetBuilders.Clear();
			s_assets.Clear();
			s_scene = string.Empty;
			s_pendingScene = null;
			s_nextKey = KeyCode.None;
			quitRequested = false;
			Input.s_down = KeyCode.None;
			Input.mousePosition = Vector3.zero;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			// Every reset sets the platform to Android, while in Unity the platform is read-only
			// and names the player the game runs on.
			Application.platform = RuntimePlatform.Android;
			RenderSettings.fog = false;
			PlayerPrefs.Load(null);
			Physics.Reset();
			GoogleMobileAds.Api.RewardBasedVideoAd.s_instance = null;
			Purchasing.UnityPurchasing.s_bought.Clear();
		}

		static bool Running(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_enabled && mb.m_go.live; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects)
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Calls a message method by name, as Unity does: private ones too, and one that returns IEnumerator starts as a coroutine.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value != null);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (s_methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
			found = withArg ? one ?? none : none ?? one;
			s_methods[(type, name, withArg)] = found;
			return found;
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			mb.m_awoken = true;
			Call(mb, "Awake", null);
			if (Running(mb)) Call(mb, "OnEnable", null);
		}

		internal static void Activate(GameObject go)
		{
			if (s_deferDepth > 0) return;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && go.live)
				{
					if (!mb.m_awoken) Awaken(mb);
					else if (mb.m_enabled) Call(mb, "OnEnable", null);
				}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_active && go.live) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed)
				{
					if (mb.m_enabled) Call(mb, "OnDisable", null);
					mb.StopAllCoroutines();
				}
			foreach (Transform child in go.transform.m_children.ToArray())
				if (child.gameObject.m_active) Deactivate(child.gameObject);
		}

		/// <summary>
		/// A Transform passed here is ignored with no message, whereas Unity refuses to destroy a
		/// Transform component and logs an error.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				if (go.live) Deactivate(go);
				Kill(go);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.m_awoken)
				{
					if (Running(mb)) Call(mb, "OnDisable", null);
					mb.StopAllCoroutines();
					Call(mb, "OnDestroy", null);
				}
				c.m_destroyed = true;
				c.m_go.m_components.Remove(c);
			}
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform.m_children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.m_awoken)
				{
					mb.StopAllCoroutines();
					Call(mb, "OnDestroy", null);
				}
				c.m_destroyed = true;
			}
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		/// <summary>Instantiate: a deep copy whose references into the copied tree point to the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			s_deferDepth++;
			try
			{
				copy = CloneTree(src, map);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
				copy.name = src.name + "(Clone)";
			}
			finally { s_deferDepth--; }
			if (copy.live) Activate(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag;
			go.m_active = src.m_active;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				k.m_go = go;
				go.m_components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.m_children)
			{
				Transform t = CloneTree(child.gameObject, map).transform;
				t.m_parent = go.transform;
				go.transform.m_children.Add(t);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && (engine || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
						f.SetValue(dst, Remap(f.GetValue(src), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			// Every listener is copied, and its target is swapped for the copy when that target
			// lies in the copied tree; Unity's Instantiate keeps only persistent listeners and
			// drops those added at run time through AddListener.
			if (v is UnityEvent e)
			{
				UnityEvent copy = (UnityEvent)Activator.CreateInstance(e.GetType());
				foreach (UnityAction call in e.m_listeners)
					copy.m_listeners.Add(call.Target is Object t && map.ContainsKey(t) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map[t], call.Method) : call);
				return copy;
			}
			return v;
		}
	}
}
