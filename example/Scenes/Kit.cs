using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Registers every scene class of this folder: a static class with a const Name and a static Build().</summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		foreach (Type t in typeof(Scenes).Assembly.GetTypes())
		{
			FieldInfo name = t.GetField("Name", BindingFlags.Public | BindingFlags.Static);
			MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
			if (name != null && build != null && name.IsLiteral)
				Host.RegisterScene((string)name.GetValue(null), (Action)Delegate.CreateDelegate(typeof(Action), build));
		}
	}
}

/// <summary>What a scene file would hold, made by hand: objects, components and blank placeholder art.</summary>
public static class Kit
{
	static Dictionary<string, UnityEngine.Sprite> sprites = new Dictionary<string, UnityEngine.Sprite>();

	/// <summary>An object at a local position under a parent (or at the top).</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A UI object with a rect of the given size.</summary>
	public static GameObject UI(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
		return go;
	}

	/// <summary>A blank placeholder sprite of the given size in pixels (100 pixels a world unit), one per name.</summary>
	public static UnityEngine.Sprite Art(string name, int w = 100, int h = 100)
	{
		UnityEngine.Sprite s;
		if (sprites.TryGetValue(name, out s)) return s;
		s = UnityEngine.Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 100f);
		s.name = name;
		sprites[name] = s;
		return s;
	}

	public static SpriteRenderer Sprite(GameObject go, string art, int w = 100, int h = 100)
	{
		var sr = go.AddComponent<SpriteRenderer>();
		if (art != null) sr.sprite = Art(art, w, h);
		return sr;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	public static Animator Anim(GameObject go, params string[] clips)
	{
		var a = go.AddComponent<Animator>();
		a.runtimeAnimatorController = new RuntimeAnimatorController(clips.Select(c => Clip(c)).ToArray());
		return a;
	}

	/// <summary>An animation clip "name" or "name:seconds" (1 s by default).</summary>
	public static AnimationClip Clip(string spec)
	{
		string[] p = spec.Split(':');
		return new AnimationClip(p[0], p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
	}

	public static AudioClip Sound(string name, float length = 1f) { return new AudioClip(name, length); }

	public static Camera Camera()
	{
		var go = Obj("Main Camera", null, 0, 0, -10);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
}
