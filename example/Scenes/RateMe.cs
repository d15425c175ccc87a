using RateMePlugin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The rate prompt: its text and five stars a unit apart (x -2 to 2), the top two positive. The
/// canvas is 1 unit to 100 of its pixels.
/// </summary>
public static class RateMeScene
{
	public const string Name = "RateMeScene";

	public static void Build()
	{
		Kit.Camera();
		Kit.Add<EventSystem>(Kit.Obj("EventSystem"));
		Transform canvas = Kit.UI("Canvas", null, 0, 0, 1780, 1000).transform;
		canvas.localScale = Vector3.one * 0.01f;
		GameObject prompt = Kit.UI("RateMe", canvas, 0, 0, 600, 400);
		Kit.Add<Image>(prompt).sprite = Kit.Art("rate_panel", 600, 400);
		Kit.Add<RateMeModule>(prompt).app_alias = "com.sample.halloween.shop";
		GameObject text = Kit.UI("RateText", prompt.transform, 0, 100, 500, 100);
		Kit.Add<Text>(text);
		Kit.Add<TextScript>(text);
		for (int i = 0; i < 5; i++)
		{
			GameObject star = Kit.UI("Star" + (i + 1), prompt.transform, i * 100 - 200, -50, 80, 80);
			Kit.Add<Image>(star).sprite = Kit.Art("star", 80, 80);
			Kit.Add<StarScript>(star).positive = i >= 3;
		}
	}
}
