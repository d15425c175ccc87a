using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The cash box: the price panel on top, the centre panel to pay onto, the trays of 1, 2, 5 and 10
/// coins at the bottom. The camera sees y in [-20, 20] (x in [-35.6, 35.6]) so that the trays lie
/// beyond the 15 units within which a dropped coin counts as paid.
/// </summary>
public static class CashBoxScene
{
	public const string Name = "cashbox";
	static readonly int[] values = { 1, 2, 5, 10 };

	public static void Build()
	{
		Kit.Camera().orthographicSize = 20;
		Kit.Add<EventSystem>(Kit.Obj("EventSystem"));
		GameObject back = Kit.Obj("Back", null, -31, 17);
		back.tag = "back";
		Kit.Sprite(back, "back", 300, 300);
		back.AddComponent<BoxCollider>();

		GameObject text = Kit.Obj("TextPanel", null, 0, 15);
		Kit.Sprite(text, "text_panel", 1400, 400);
		string[] texts = { "Total", "Sign", "Price" };
		for (int i = 0; i < 3; i++)
			Kit.Obj(texts[i], text.transform, i * 4 - 4).AddComponent<TextMesh>().text = i == 0 ? "0" : "";
		GameObject centre = Kit.Obj("CentrePanel", null, 0, 3);
		Kit.Sprite(centre, "centre_panel", 1000, 600);
		GameObject well = Kit.Obj("WellDone", null, 0, 3, -1);
		Kit.Sprite(well, "well_done", 800, 400).color = new Color(1, 1, 1, 0);

		GameObject bottom = Kit.Obj("BottomPanel", null, 0, -14);
		Kit.Sprite(bottom, "bottom_panel", 5000, 500);
		Transform trays = Kit.Obj("Trays", bottom.transform).transform;
		// Coin templates, as prefabs: active objects under an inactive holder, so that clones are active.
		GameObject prefabs = Kit.Obj("Prefabs");
		prefabs.SetActive(false);
		var box = Kit.Add<C_CashBoxControll>(Kit.Obj("CashBox"), c =>
		{
			c.mv_TextPanel = text; c.mv_CentrePanel = centre; c.mv_BottomPanel = bottom; c.mv_WellDone = well;
			c.mv_DeliverySpawn = Kit.Obj("DeliverySpawn", null, 30, 3);
			c.period = 3;
			foreach (string clip in new[] { "well_done", "coin_small1", "coin_small2", "coin_small3", "coin_big1", "coin_big2", "coin_big3" })
				c.ml_clip.Add(Kit.Sound(clip));
		});
		for (int t = 0; t < 4; t++)
		{
			GameObject tray = Kit.Obj("Tray" + values[t], trays, t * 14 - 21);
			tray.transform.localScale = Vector3.one * 0.8f;
			Kit.Sprite(tray, "tray", 400, 400);
			box.ml_money.Add(Coin(values[t], prefabs.transform, 0));
			for (int i = 0; i < 3; i++) Coin(values[t], tray.transform, i * 0.3f - 0.3f);
		}
	}

	static GameObject Coin(int value, Transform parent, float x)
	{
		GameObject coin = Kit.Obj("Coin" + value, parent, x);
		Kit.Sprite(coin, "coin" + value, 200, 200);
		coin.AddComponent<BoxCollider>();
		Kit.Add<InpImage>(coin, c =>
		{
			c._ekvivalent = value;
			for (int i = 1; i <= 3; i++) c.ml_clip.Add(Kit.Sound("coin_up" + i));
		});
		return coin;
	}
}
