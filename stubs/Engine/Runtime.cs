// Stand-in for the engine's services (UnityEngine): input, camera and screen, application,
// player prefs, resources, the scene manager and cloning for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public static class Input
	{
		static bool held, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is tracked, so any other button gives false here, while Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void Clear() { held = down = up = false; keys.Clear(); mousePosition = Vector3.zero; }
		internal static void EndFrame() { down = up = false; keys.Clear(); }
		internal static void Mouse(Vector3 screen, bool press, bool release)
		{
			mousePosition = screen;
			if (press) { down = true; held = true; }
			if (release) { up = true; held = false; }
		}
		internal static void Key(KeyCode key) { keys.Add(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280x720 screen, where Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
		public static Camera main
		{
			get
			{
				var all = Host.roots.SelectMany(r => r.GetComponentsInChildren<Camera>()).Where(c => c.isEnabled).ToList();
				// With no camera tagged MainCamera this falls back to any active camera, where
				// Unity gives null.
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
			}
		}

		/// <summary>
		/// Assumes an orthographic camera that is not rotated, where Unity also handles perspective
		/// and rotation. Example: x 960 on the 1280-wide screen, with size 5 and aspect 16/9, gives
		/// c.x + 0.25 * 2 * 5 * 1.778, about c.x + 4.44.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)), Vector3.forward);
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WSAPlayer, LinuxPlayer }

	public enum SystemLanguage
	{
		English, Russian, Ukrainian, Spanish, French, German, Indonesian, Italian, Polish, Portuguese, Unknown
	}

	public static class Application
	{
		/// <summary>
		/// Platform and language stay fixed unless a script sets them, where Unity reports the
		/// device's; OpenURL prints the URL instead of opening it.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void OpenURL(string url) { Host.Log("url: " + url); }
	}

	/// <summary>Kept in a file: PREFS_FILE, or player.prefs beside the build.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string Path
		{
			get
			{
				return Environment.GetEnvironmentVariable("PREFS_FILE")
					?? System.IO.Path.Combine(AppContext.BaseDirectory, "player.prefs");
			}
		}

		internal static void Reload()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(Path)) return;
			foreach (string line in File.ReadAllLines(Path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static Dictionary<string, string> Values { get { if (values == null) Reload(); return values; } }

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(Path, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			return Values.TryGetValue(key, out s) ? int.Parse(s) : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		/// <summary>
		/// Does nothing because every Set already rewrites the whole file; Unity writes its prefs
		/// on Save or on quit.
		/// </summary>
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads the Resources folder beside the build: text files as TextAsset, .wav files as AudioClip.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			// Reads loose files beside the build rather than assets packed into it as Unity does;
			// a .json or .txt file is taken before a .wav of the same name.
			string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = System.IO.Path.Combine(dir, path.Replace('/', System.IO.Path.DirectorySeparatorChar));
			foreach (string ext in new[] { ".json", ".txt" })
				if (File.Exists(file + ext))
					return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file + ext) };
			if (File.Exists(file + ".wav"))
			{
				byte[] b = File.ReadAllBytes(file + ".wav");
				int byteRate = BitConverter.ToInt32(b, 28);
				int dataSize = BitConverter.ToInt32(b, 40);
				return new AudioClip(System.IO.Path.GetFileName(path), (float)dataSize / byteRate);
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	/// <summary>Copies an object tree as Instantiate does: serialized fields, with references inside the tree pointing into the copy.</summary>
	internal static class Cloner
	{
		internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			bool wasBuilding = Host.building;
			Host.building = true;
			try
			{
				GameObject clone = Shell(src, parent, map);
				foreach (var pair in map.ToList())
				{
					var c = pair.Key as Component;
					if (c != null) CopyFields(c, (Component)pair.Value, map);
				}
				return clone;
			}
			finally { Host.building = wasBuilding; }
		}

		static GameObject Shell(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.tf is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			if (parent != null) { Host.roots.Remove(go.tf); go.tf.parentTf = parent; parent.children.Add(go.tf); }
			map[src] = go;
			map[src.tf] = go.tf;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform ch in src.tf.children) Shell(ch.go, go.tf, map);
			return go;
		}

		static readonly Assembly engine = typeof(Object).Assembly;

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			var b = src as Behaviour;
			if (b != null) ((Behaviour)dst).isEnabled = b.isEnabled;
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Transform) && (f.Name == "parentTf" || f.Name == "children")) continue;
					if (t.Assembly != engine && !Serialized(f)) continue;
					object v = f.GetValue(src);
					if (t.Assembly != engine && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, Clone(v, map));
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic && !f.IsNotSerialized && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Assembly == engine || t.IsSerializable;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Clone(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
			if (t.IsValueType || v is string || v is Delegate) return v;
			if (t.IsArray)
			{
				var a = (Array)v;
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Clone(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IDictionary)
			{
				var d = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v) d[e.Key] = Clone(e.Value, map);
				return d;
			}
			if (v is IList)
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Clone(e, map));
				return l;
			}
			if (!t.IsSerializable) return v;
			object o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialized(f)) f.SetValue(o, Clone(f.GetValue(v), map));
			return o;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Loads at the end of the frame, destroying all but what DontDestroyOnLoad kept.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestLoad(sceneName); }
	}
}
