// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// behaviours and transforms. Lifecycle messages, coroutines and invokes are run by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame, as in the engine.</summary>
		public static void Destroy(Object o) { if (!IsNull(o)) Host.pendingDestroy.Add(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			Host.keptOnLoad.Add(go.transform.root.gameObject);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (go == null) go = c.gameObject;
			var map = new Dictionary<object, object>();
			GameObject clone = Cloner.CloneTree(go, null, map);
			clone.name = go.name + "(Clone)";
			Host.Awaken(clone);
			return c == null ? (Object)clone : (Object)map[c];
		}
	}

	public sealed class GameObject : Object
	{
		internal Transform tf;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			tf = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			tf.go = this;
			components.Add(tf);
			Host.roots.Add(tf);
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return tf; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (tf.parent == null || tf.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.Awaken(this);
			else if (was && !activeInHierarchy) Host.Deactivated(this);
		}

		/// <summary>
		/// Compares the string only, with no check that the tag is defined, which Unity makes.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// RequireComponent is never read here, so components it names are not added along with
		/// this one, unlike Unity.
		/// </summary>
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			components.Add(c);
			c.OnAdded();
			if (!Host.building && activeInHierarchy) Host.AwakenComponent(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(tf, list);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list)
		{
			if (!t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform ch in t.children.ToList()) Collect(ch, list);
		}

		public static GameObject Find(string name)
		{
			foreach (Transform r in Host.roots.ToList())
			{
				Transform f = Host.FindActive(r, name);
				if (f != null) return f.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal virtual void OnAdded() { }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public bool CompareTag(string t) { return go.tag == t; }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				var mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.activeInHierarchy) Host.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Host.FindMethod(GetType(), methodName);
			return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.root == routine) c.done = true;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation(this, methodName, Time.time + time, -1)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation(this, methodName, Time.time + time, repeatRate));
		}
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTf;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentTf; } set { SetParent(value, true); } }
		public Transform root { get { return parentTf == null ? this : parentTf.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale); } }

		public Vector3 position
		{
			// World position here ignores rotation: it is the parent's position plus the parent's
			// lossyScale times localPosition, where Unity also turns localPosition by the parents'
			// rotation. Euler angles are simply added up the chain.
			get { return parentTf == null ? localPosition : parentTf.position + Vector3.Scale(parentTf.lossyScale, localPosition); }
			set { localPosition = parentTf == null ? value : Divide(value - parentTf.position, parentTf.lossyScale); }
		}

		public Vector3 eulerAngles
		{
			get { return parentTf == null ? localEulerAngles : parentTf.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTf == null ? value : value - parentTf.eulerAngles; }
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool wasActive = go.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
			if (parentTf != null) parentTf.children.Remove(this); else Host.roots.Remove(this);
			parentTf = p;
			if (p != null) p.children.Add(this); else Host.roots.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
				eulerAngles = euler;
			}
			if (!wasActive && go.activeInHierarchy) Host.Awaken(go);
			else if (wasActive && !go.activeInHierarchy) Host.Deactivated(go);
		}

		/// <summary>
		/// Moves along world axes, while Unity's Translate defaults to the object's own axes, which
		/// differ once it is rotated.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int yieldFrame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// The header text is dropped here; Unity's HeaderAttribute keeps it in its header field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	/// <summary>
	/// The bounds are dropped here; Unity's RangeAttribute keeps them in its min and max fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
