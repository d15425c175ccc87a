using System.Reflection;
using PromoPlugin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The main menu: the settings toggles (popping in), the promo plug-in with its panel of entries,
/// and the publisher button (sliding in from below). The canvas is 1 unit to 100 of its pixels.
/// </summary>
public static class MainMenuScene
{
	public const string Name = "MainMenu";

	public static void Build()
	{
		Kit.Camera();
		Kit.Add<EventSystem>(Kit.Obj("EventSystem"));
		Transform canvas = Kit.UI("Canvas", null, 0, 0, 1780, 1000).transform;
		canvas.localScale = Vector3.one * 0.01f;

		GameObject toggles = Kit.UI("Toggles", canvas, 500, 400, 360, 100);
		Entrance(toggles, Appearance.Scale, Anchor.None, 0, 0.5f, 0.5f);
		string[] names = { "Music", "Sounds", "Vibro" };
		for (int i = 0; i < 3; i++)
		{
			GameObject t = Kit.UI(names[i] + "Toggle", toggles.transform, i * 120 - 120, 0);
			Kit.Add<Image>(t, img => img.sprite = Kit.Art(names[i].ToLower() + "_toggle"));
			Kit.Add<AudioToggle>(t, a => a.ToggleType = (AudioToggle.Toggles)i);
		}

		GameObject promo = Kit.Obj("Promo");
		Kit.Add<MarketBridge>(promo);
		Kit.Add<PromoModule>(promo);
		Kit.Add<PromoView>(promo);

		// A vertical list that needs 334 units (5 entries of 60, spacing 5, padding 5 and 5, the
		// scroller's 2-unit insets): more than max_size.y.
		GameObject panel = Kit.UI("PromoPanel", canvas, -700, -1, 65, 100);
		GameObject scroll = Kit.UI("Scroll", panel.transform, 0, 0, 61, 96);
		((RectTransform)scroll.transform).offsetMin = new Vector2(2, 2);
		((RectTransform)scroll.transform).offsetMax = new Vector2(-2, -2);
		GameObject content = Kit.UI("Content", scroll.transform, 0, 0, 60, 0);
		Kit.Add<VerticalLayoutGroup>(content, g => { g.padding = new RectOffset { top = 5, bottom = 5 }; g.spacing = 5; });
		Kit.Add<ScrollRect>(scroll).content = (RectTransform)content.transform;
		for (int i = 0; i < 5; i++)
			Kit.Add<Image>(Kit.UI("Entry" + i, content.transform, 0, -65 * i, 60, 60)).sprite = Kit.Art("promo_entry");
		Kit.Add<PannelResizer>(panel);

		GameObject publisher = Kit.UI("PublisherButton", canvas, 700, -400, 200, 80);
		Kit.Add<Image>(publisher).sprite = Kit.Art("more_games", 200, 80);
		Kit.Add<OpenPublishserAccount>(publisher);
		Entrance(publisher, Appearance.Move, Anchor.Bottom, 200, 0.5f, 0.5f);
	}

	static void Entrance(GameObject go, Appearance app, Anchor move, float offset, float delay, float duration)
	{
		var b = go.AddComponent<C_UIButton>();
		foreach (var f in new (string, object)[] { ("app", app), ("move", move), ("_offset", offset), ("_delay", delay), ("_duration", duration) })
			typeof(C_UIButton).GetField(f.Item1, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(b, f.Item2);
	}

	/// <summary>What the menu's promo view shows of each app as MarketBridge announces it.</summary>
	public class PromoView : MonoBehaviour
	{
		void OnEnable() { MarketBridge.OnDataReceived += Show; }
		void OnDisable() { MarketBridge.OnDataReceived -= Show; }

		void Show(string bundle, PackageData data)
		{
			Host.Log("promo: " + bundle + " name=" + data.app_name + " icon="
				+ (data.app_icon == null ? "none" : data.app_icon.width + "x" + data.app_icon.height));
		}
	}
}
