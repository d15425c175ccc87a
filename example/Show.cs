/*
 * Writes the active scene objects to Host.Log one line each, walking down each hierarchy
 * depth-first with two spaces of indent per level. Print with null starts at every active root. A
 * name is looked up with GameObject.Find, and a log line reports when nothing active matches it.
 * Each line holds the name and world x,y, then only the values that differ from the plain case.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The show command: active objects a line each, with position, sprite, text, shown or hidden and animator parameters.</summary>
public static class Show
{
	public static void Print(string name)
	{
		if (name == null)
		{
			foreach (GameObject r in Host.Roots()) if (r.activeSelf) Line(r.transform, 0);
			return;
		}
		GameObject go = GameObject.Find(name);
		if (go == null) Host.Log("no active object " + name);
		else Line(go.transform, 0);
	}

	/// <summary>
	/// Uses invariant culture and up to two decimals with trailing zeros dropped: 1.5 prints as 1.5
	/// and 2 as 2.
	/// </summary>
	static string N(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

	static void Line(Transform t, int depth)
	{
		var parts = new List<string> { new string(' ', depth * 2) + t.name, "(" + N(t.position.x) + ", " + N(t.position.y) + ")" };
		var sr = t.GetComponent<SpriteRenderer>();
		if (sr != null)
		{
			if (sr.sprite != null) parts.Add("sprite=" + sr.sprite.name);
			if (sr.color.a < 1f) parts.Add("alpha=" + N(sr.color.a));
			// Listed only when some channel is below 1, so white prints nothing.
			if (sr.color.r < 1f || sr.color.g < 1f || sr.color.b < 1f) parts.Add("color=" + N(sr.color.r) + "," + N(sr.color.g) + "," + N(sr.color.b));
			if (!sr.enabled) parts.Add("hidden");
		}
		var img = t.GetComponent<Image>();
		if (img != null)
		{
			if (img.sprite != null) parts.Add("sprite=" + img.sprite.name);
			if (img.fillAmount < 1f) parts.Add("fill=" + N(img.fillAmount));
			if (img.color.a < 1f) parts.Add("alpha=" + N(img.color.a));
			if (!img.enabled) parts.Add("hidden");
		}
		var tm = t.GetComponent<TextMesh>();
		if (tm != null) parts.Add("text=\"" + tm.text + "\"");
		var tx = t.GetComponent<Text>();
		if (tx != null) parts.Add("text=\"" + tx.text + "\"");
		var mr = t.GetComponent<MeshRenderer>();
		if (mr != null && !mr.enabled) parts.Add("hidden");
		if (t.localScale != Vector3.one) parts.Add("scale=" + N(t.localScale.x));
		var an = t.GetComponent<Animator>();
		if (an != null && an.Describe() != "") parts.Add("anim[" + an.Describe() + "]" + (an.enabled ? "" : " paused"));
		Host.Log(string.Join(" ", parts));
		// Children that are inactive themselves are skipped along with their whole subtree.
		foreach (Transform ch in t) if (ch.gameObject.activeSelf) Line(ch, depth + 1);
	}
}
