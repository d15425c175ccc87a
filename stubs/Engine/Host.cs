// Stand-in for the engine's player loop (UnityEngine): the host program registers what each scene
// holds, loads a scene, sets the input and runs frames of a fixed 1/30 s of game time. Each frame
// runs Start, the physics step, Update, invokes, coroutines, the UI layout, end-of-frame
// coroutines, pending destroys and a pending scene load, in that order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Host keeps every object, coroutine, invoke and pending destroy in static lists and sends
	/// messages by reflection, caching each looked-up method per type. Reset also clears the
	/// registered scenes, so a run registers and loads its scenes after calling it.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 1f / 30f;
		/// <summary>Where every printed line goes (the console by default).</summary>
		public static TextWriter Output = Console.Out;

		internal static List<Transform> roots = new List<Transform>();
		internal static HashSet<GameObject> keptOnLoad = new HashSet<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLoad;
		static AsyncOperation pendingOperation;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Invocation
		{
			public MonoBehaviour owner; public string method; public float time; public float repeat;
			public Invocation(MonoBehaviour owner, string method, float time, float repeat)
			{
				this.owner = owner; this.method = method; this.time = time; this.repeat = repeat;
			}
		}

		public static void Log(string line) { Output.WriteLine(line); }

		/// <summary>The objects at the top of the hierarchy, for the host's show.</summary>
		public static List<GameObject> Roots() { return roots.Select(r => r.go).ToList(); }

		/// <summary>Registers what a scene file would hold: build creates its objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Forgets every object, scene, timer and setting of an earlier run.</summary>
		public static void Reset()
		{
			roots.Clear(); keptOnLoad.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			scenes.Clear(); pendingLoad = null; pendingOperation = null;
			Time.time = 0; Time.frameCount = 0;
			Input.Clear();
			Application.platform = RuntimePlatform.Android;
			Application.systemLanguage = SystemLanguage.English;
			PlayerPrefs.Reload();
		}

		/// <summary>Loads a scene now, as the player does with the first scene.</summary>
		public static void LoadScene(string name) { DoLoad(name); }

		/// <summary>
		/// The load runs at the end of the frame that requested it, and the operation is done then.
		/// Unity's asynchronous load can spread over several frames.
		/// </summary>
		internal static AsyncOperation RequestLoad(string name)
		{
			pendingLoad = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += FrameTime;
			RunStarts();
			Physics.Step();
			// Only Update is sent in this loop. No FixedUpdate or LateUpdate goes out, though
			// Unity's player loop sends both.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isEnabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "Update");
			foreach (Invocation inv in invokes.ToList())
			{
				if (inv.time > Time.time || !invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (!inv.owner.go.activeInHierarchy) continue;
				if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
				Send(inv.owner, inv.method);
			}
			Resume(false);
			UI.LayoutGroup.LayoutAll();
			Resume(true);
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				AsyncOperation op = pendingOperation;
				pendingLoad = null;
				DoLoad(name);
				op.isDone = true;
			}
			Input.EndFrame();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var todo = Behaviours().Where(mb => mb.awoken && !mb.started && mb.isEnabled && mb.go.activeInHierarchy).ToList();
				if (todo.Count == 0) return;
				foreach (MonoBehaviour mb in todo)
				{
					if (mb.started || mb.destroyed) continue;
					mb.started = true;
					Send(mb, "Start");
				}
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (Transform r in roots.ToList()) CollectBehaviours(r, list);
			return list;
		}

		static void CollectBehaviours(Transform t, List<MonoBehaviour> list)
		{
			if (!t.go.active) return;
			foreach (Component c in t.go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			foreach (Transform ch in t.children) CollectBehaviours(ch, list);
		}

		internal static Transform FindActive(Transform t, string name)
		{
			if (!t.go.active) return null;
			if (t.go.name == name) return t;
			foreach (Transform ch in t.children)
			{
				Transform f = FindActive(ch, name);
				if (f != null) return f;
			}
			return null;
		}

		static void DoLoad(string name)
		{
			foreach (Transform r in roots.ToList())
				if (!keptOnLoad.Contains(r.go)) DestroyNow(r.go);
			keptOnLoad.RemoveWhere(g => g.destroyed);
			Action build;
			// An unknown name still destroys the current scene's objects and leaves an empty
			// scene. Unity logs an error and keeps the loaded scene.
			if (!scenes.TryGetValue(name, out build))
			{
				Log("scene: " + name + " (no scripts in this commit: loaded empty)");
				return;
			}
			Log("scene: " + name);
			var before = new HashSet<Transform>(roots);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (Transform r in roots.ToList()) if (!before.Contains(r)) Awaken(r.go);
		}

		/// <summary>Awake and OnEnable for each behaviour of an object tree that has become active.</summary>
		internal static void Awaken(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) AwakenComponent(c);
			foreach (Transform ch in go.tf.children.ToList()) if (ch.go.active) Awaken(ch.go);
		}

		internal static void AwakenComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.isEnabled && mb.go.activeInHierarchy) Send(mb, "OnEnable");
		}

		/// <summary>OnDisable for each behaviour of a tree that has become inactive; its coroutines stop.</summary>
		internal static void Deactivated(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || !mb.awoken) continue;
				StopCoroutines(mb);
				if (mb.isEnabled) Send(mb, "OnDisable");
			}
			foreach (Transform ch in go.tf.children.ToList()) if (ch.go.active) Deactivated(ch.go);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivated(go);
				DestroyTree(go);
				if (go.tf.parentTf != null) go.tf.parentTf.children.Remove(go.tf); else roots.Remove(go.tf);
				return;
			}
			var c = (Component)o;
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				StopCoroutines(mb);
				if (mb.isEnabled && mb.go.activeInHierarchy) Send(mb, "OnDisable");
				Send(mb, "OnDestroy");
			}
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.awoken) Send(mb, "OnDestroy");
				if (mb != null) StopCoroutines(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
			invokes.RemoveAll(i => i.owner.go == go);
			foreach (Transform ch in go.tf.children.ToList()) DestroyTree(ch.go);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a message on a behaviour, if it has it; an exception is logged and the game goes on.</summary>
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null) return;
			var ps = m.GetParameters();
			if (ps.Length == 1 && (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg))) return;
			try { m.Invoke(mb, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, methodName = name, root = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.waitFor = null;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; break; }
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				var w = y as WaitForSeconds;
				c.waitFor = w != null ? (object)(Time.time + w.seconds) : y;
				c.yieldFrame = Time.frameCount;
				return;
			}
			coroutines.Remove(c);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) { coroutines.Remove(c); continue; }
				if ((c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && c.yieldFrame == Time.frameCount) continue;
				if (c.waitFor is float && (float)c.waitFor > Time.time + 1e-4f) continue;
				var other = c.waitFor as Coroutine;
				if (other != null && !other.done) continue;
				var www = c.waitFor as WWW;
				if (www != null) www.Wait();
				var op = c.waitFor as AsyncOperation;
				if (op != null && !op.isDone) continue;
				Step(c);
			}
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// This is always the fixed 1/30 s step that Frame adds to Time.time. In Unity, deltaTime
		/// is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.FrameTime; } }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log("log: " + message); }
		public static void LogWarning(object message) { Host.Log("warning: " + message); }
		public static void LogError(object message) { Host.Log("error: " + message); }
		/// <summary>
		/// Only the exception's type, its message and its first stack line are printed. Unity logs
		/// the whole stack trace.
		/// </summary>
		public static void LogException(Exception e) { Host.Log("exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e)); }
		static string FirstFrame(Exception e)
		{
			string s = e.StackTrace ?? "";
			int nl = s.IndexOf('\n');
			return (nl < 0 ? s : s.Substring(0, nl)).Trim();
		}
	}
}

namespace UnityEngine
{
	public static class HostInput
	{
		/// <summary>Sets the pointer for the next frame at a world point, pressed or released there.</summary>
		public static void Pointer(Vector2 world, bool press, bool release)
		{
			Camera cam = Camera.main;
			Input.Mouse(cam == null ? (Vector3)world : cam.WorldToScreenPoint(world), press, release);
		}

		public static void Key(KeyCode key) { Input.Key(key); }
	}
}
