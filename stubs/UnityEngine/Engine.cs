// Stand-in for the Unity engine's services: time, input, application, console, PlayerPrefs,
// Resources, scene loading, and the data-only rendering, light and audio components (nothing is
// drawn or played).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode s_down;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return s_down == key; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		/// <summary>
		/// Only prints the link; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { UnityHost.quitRequested = true; Console.WriteLine("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>Kept in memory; written through to the file that UnityHost.prefsFile names.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_values = new Dictionary<string, string>();
		internal static string s_file;

		internal static void Load(string file)
		{
			s_file = file;
			s_values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}
		/// <summary>
		/// Every set or delete rewrites the whole file at once, whereas Unity writes PlayerPrefs to
		/// disk on Save or on quit.
		/// </summary>
		static void Save()
		{
			if (s_file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in s_values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(s_file, lines);
		}
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return s_values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue; }
		public static void SetString(string key, string value) { s_values[key] = value; Save(); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { s_values.Remove(key); Save(); }
		public static void DeleteAll() { s_values.Clear(); Save(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		static Object Load(string path, Type type)
		{
			// A missing asset still yields something here, a TextAsset from a .csv or .txt file or
			// a blank Material, Sprite or AudioClip named after the path, where Unity returns
			// null.
			Object asset = UnityHost.Asset(path);
			if (asset != null) return asset;
			foreach (string ext in new[] { ".csv", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			if (type == typeof(Material) || type == typeof(Sprite) || type == typeof(AudioClip))
			{
				Object blank = (Object)Activator.CreateInstance(type);
				blank.name = path;
				return blank;
			}
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object { public string text; }
	public class Material : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Renderer : Component { public Material sharedMaterial; }
	public class SkinnedMeshRenderer : Renderer
	{
		MaterialPropertyBlock m_block;
		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			dest.m_values.Clear();
			if (m_block != null) foreach (KeyValuePair<string, object> kv in m_block.m_values) dest.m_values[kv.Key] = kv.Value;
		}
		/// <summary>
		/// Keeps the given block by reference, so later changes to it reach the renderer without
		/// another call; Unity copies the values instead.
		/// </summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties) { m_block = properties; }
	}
	public class MaterialPropertyBlock
	{
		internal Dictionary<string, object> m_values = new Dictionary<string, object>();
		public void SetColor(string name, Color value) { m_values[name] = value; }
		public void SetFloat(string name, float value) { m_values[name] = value; }
	}
	public class TextMesh : Component { public string text = string.Empty; }

	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public LightShadows shadows;
		public Rendering.LightShadowResolution shadowResolution;
	}
	public static class RenderSettings { public static bool fog; }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}
}

namespace UnityEngine.Rendering
{
	public enum LightShadowResolution { FromQualitySettings, Low, Medium, High, VeryHigh }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = UnityHost.s_scene }; }
		public static void LoadScene(string sceneName) { UnityHost.s_pendingScene = sceneName; }
		public static void LoadSceneAsync(string sceneName) { UnityHost.s_pendingScene = sceneName; }
	}
}
