// The shop level (shop_inside): what its scene file holds for C_Scene3Controll and its neighbours.
// Layout (world units): floor at y -4.2, bench items at y -0.75, shelf rows at y 0.8, 1.5 and 2.3,
// George at x -5.5 behind Peppa at x -2, whose trigger lies on the floor in front of her.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Shop
{
	public const string Name = "shop_inside";

	// Halloween suits whose hand item is another suit's (f_FillItemTop): 42 takes 31's, 43 27's, 45 5's, 46 6's.
	static readonly Dictionary<int, int> handOf = new Dictionary<int, int> { { 42, 31 }, { 43, 27 }, { 45, 5 }, { 46, 6 } };

	static GameObject Spr(string name, Transform parent, float x, float y, string art, int w = 100, int h = 100)
	{
		GameObject go = Kit.Obj(name, parent, x, y);
		Kit.Sprite(go, art, w, h);
		return go;
	}

	static void Set(object o, string field, object value)
	{
		o.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(o, value);
	}

	/// <summary>A top bar template: a shelf (child 0) with rows of slots at the given heights; bar4 hangs a slot under each column.</summary>
	static GameObject TopBar(Transform prefabs, C_Enums.topItems bar, float[] rows, int columns)
	{
		GameObject go = Kit.Obj("Top" + bar, prefabs, 0, 1f);
		Kit.Add<C_TopBarItem>(go, b => b.bar = bar);
		Transform shelf = Spr("Shelf", go.transform, 0, 0, "shelf", 200, 360).transform;
		// bar3 walks one level deeper: its rows hang from a rack, each with one used slot.
		Transform rowsParent = bar == C_Enums.topItems.bar3 ? Kit.Obj("Rack", shelf).transform : shelf;
		for (int i = 0; i < rows.Length; i++)
		{
			Transform row = Kit.Obj("Row" + i, rowsParent, 0, rows[i]).transform;
			for (int j = 0; j < columns; j++)
			{
				GameObject slot = Kit.Obj("Slot" + j, row, columns == 1 ? 0 : j - 0.5f);
				if (bar == C_Enums.topItems.bar4) Kit.Obj("Hanger", slot.transform, 0, -0.1f);
			}
		}
		return go;
	}

	public static void Build()
	{
		Kit.Camera();

		// Templates, like prefabs outside the scene: under an inactive parent, themselves active.
		Transform prefabs = Kit.Obj("Prefabs").transform;
		GameObject floor = Spr("FloorPiece", prefabs, 0, -4.2f, "floor", 400, 160);
		GameObject tule = Spr("TulePiece", prefabs, 0, 4.4f, "tule", 300, 100);
		GameObject bench = Kit.Obj("Bench", prefabs, 0, -1.3f);
		Transform benchRow = Kit.Obj("Row", Spr("Board", bench.transform, 0, 0, "bench", 300, 50).transform, 0, 0.55f).transform;
		Kit.Obj("Slot0", benchRow, -0.7f);
		Kit.Obj("Slot1", benchRow, 0.7f);
		var topBars = new List<GameObject>
		{
			TopBar(prefabs, C_Enums.topItems.bar1, new[] { 1.3f, -0.2f }, 1),
			TopBar(prefabs, C_Enums.topItems.bar2, new[] { 0.5f }, 2),
			TopBar(prefabs, C_Enums.topItems.bar3, new[] { 1.3f, -0.2f }, 1),
			TopBar(prefabs, C_Enums.topItems.bar4, new[] { 1.3f, -0.2f }, 1),
			TopBar(prefabs, C_Enums.topItems.bar5, new[] { 0.5f }, 2),
		};
		// Item and weight templates sit where their pools are: the pools keep the clones' positions.
		GameObject item = Kit.Obj("Item", prefabs, 0, -20f);
		item.tag = "item";
		Kit.Sprite(item, null);
		Kit.Add<C_StoreItem>(item);
		GameObject glow = Kit.Obj("Glow", item.transform);
		Kit.Sprite(glow, null).color = new Color(0, 0, 0, 0.5f);
		Animator hint = Kit.Anim(glow, "hint:0.5");
		hint.Play("hint");
		hint.enabled = false;
		GameObject girya = Spr("Girya", prefabs, 4f, -20f, "girya", 60, 60);
		girya.tag = "girya";
		Kit.Add<C_Girya>(girya);
		Kit.Add<BoxCollider>(girya);

		// The moving parts: floor, hanging row and bars (children 0, 1, 2).
		GameObject move = Kit.Obj("Move");
		GameObject floors = Kit.Obj("Floor", move.transform);
		GameObject tules = Kit.Obj("Tule", move.transform);
		Transform bars = Kit.Obj("Bars", move.transform).transform;
		GameObject bottomBar = Kit.Obj("BottomBar", bars);
		GameObject topBar = Kit.Obj("TopBar", bars);
		Kit.Obj("PoolItems", null, 0, -20);
		Kit.Obj("PoolGirya", null, 4, -20);

		// Peppa: her Animator on herself (id_anim 1), the costume pieces, a trigger on the floor in front of her.
		GameObject peppa = Spr("Peppa", null, -2f, -2.3f, "peppa", 120, 200);
		C_Person pPerson = Kit.Add<C_Person>(peppa, p => p.id_anim = 1);
		Kit.Anim(peppa, "idle", "run:0.5", "jump:0.6", "go_down:0.9", "talk", "joy");
		Kit.Add<BoxCollider>(peppa, b => { b.isTrigger = true; b.center = new Vector3(1.4f, -0.4f, 0); b.size = new Vector3(1f, 1.6f, 1f); });
		GameObject head = Spr("Head", peppa.transform, 0, 0.8f, null);
		GameObject body = Spr("Body", Spr("Dress", peppa.transform, 0, -0.2f, "dress", 100, 80).transform, 0, 0, null);
		GameObject thing = Spr("Thing", peppa.transform, 0.6f, -0.1f, null);
		var legs = new List<GameObject>();
		foreach (float x in new[] { -0.25f, 0.25f })
			legs.Add(Spr("Boot", Kit.Obj("Leg", peppa.transform, x, -0.8f).transform, 0, -0.1f, null));
		GameObject cloud = Spr("Cloud", peppa.transform, 1.2f, 1.8f, "cloud", 120, 80);

		// George: his Animator on his first child (id_anim 0).
		GameObject george = Kit.Obj("George", null, -5.5f, -2.6f);
		C_Person gPerson = Kit.Add<C_Person>(george, p => p.id_anim = 0);
		Kit.Anim(Spr("GeorgeFigure", george.transform, 0, 0, "george", 100, 160), "idle", "run:0.5", "jump:0.6", "joy");

		// The checkout slides in from the right to x 9: the till (children 0..3: screen, drawer, bag, receipt), the belt and the sum.
		GameObject checkout = Kit.Obj("CheckOut", null, 14f, -1.5f);
		GameObject till = Spr("Till", checkout.transform, -1f, 0, "till", 200, 200);
		Kit.Anim(till, "idle", "open:0.5");
		Spr("Screen", till.transform, 0, 0.6f, "screen", 60, 40);
		Spr("Drawer", till.transform, 0, -0.4f, "drawer", 120, 30);
		Spr("Bag", till.transform, 1f, -0.6f, "bag", 80, 80);
		Spr("Receipt", till.transform, 0, 1.67f, "receipt", 40, 60);
		Spr("Belt", checkout.transform, -8f, 0.2f, "belt", 800, 40);
		GameObject sum = Kit.Obj("Sum", checkout.transform, -1f, 1.2f);
		TextMesh sumText = Kit.Add<TextMesh>(sum);
		Kit.Add<MeshRenderer>(sum);
		C_CheckOut co = Kit.Add<C_CheckOut>(checkout, c => c.text = sumText);

		// The list of the needed suit's pieces (0 head, 1 body, 2 hand item, 3 boots) and the panel they move to.
		GameObject list = Spr("List", null, 0, 1f, "list", 520, 160);
		C_PatternClose pattern = Kit.Add<C_PatternClose>(list);
		GameObject panel = Kit.Obj("Panel", null, -7.6f, 4.2f);
		C_PatternClose panelPattern = Kit.Add<C_PatternClose>(panel);
		for (int i = 0; i < 4; i++)
		{
			GameObject note = Spr("Note" + i, list.transform, -1.8f + 1.2f * i, 0, "note", 100, 120);
			note.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			Spr("Piece", note.transform, 0, 0, null).transform.localScale = Vector3.zero;
			Spr("Mark" + i, panel.transform, 1.1f * i, 0, "mark", 40, 40).GetComponent<SpriteRenderer>().enabled = false;
		}

		GameObject holder = Kit.Obj("SwitcherHolder", null, 10f, 0.3f);
		GameObject sw = Spr("Switcher", holder.transform, 0, 0, "switch", 60, 90);
		C_Switcher switcher = Kit.Add<C_Switcher>(sw, s => s.mv_frequency_switch = 0.3f);
		Kit.Anim(sw, "off", "on:0.3");
		GameObject dark = Spr("Dark", null, 0, 0, "dark", 1800, 1000);
		dark.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.6f);
		dark.SetActive(false);
		GameObject giraffe = Spr("Giraffe", null, 6.5f, -2.2f, "giraffe", 150, 300);
		Kit.Anim(giraffe, "idle:2");

		// The canvas (1/72 world unit a pixel: 720 px high), shown when play starts: pause button first.
		GameObject canvas = Kit.UI("mainCanvas", null, 0, 0, 1280, 720);
		canvas.transform.localScale = Vector3.one / 72f;
		GameObject pause = Kit.UI("PauseButton", canvas.transform, 590, 310, 80, 80);
		Kit.Add<Image>(pause, i => i.sprite = Kit.Art("pause", 80, 80));
		C_UIButton appear = Kit.Add<C_UIButton>(pause);
		Set(appear, "app", Appearance.Move);
		Set(appear, "move", Anchor.Top);
		Set(appear, "_offset", 150f);
		Set(appear, "_delay", 0.3f);
		Set(appear, "_duration", 0.5f);
		GameObject clockGo = Kit.UI("Clock", canvas.transform, 470, 290, 200, 200);
		clockGo.transform.localScale = Vector3.one * 0.4f;
		Kit.Add<AudioSource>(clockGo);
		C_Clock clock = Kit.Add<C_Clock>(clockGo, c =>
		{
			c._attention_time = 10f;
			c.ml_clips.Add(Kit.Sound("shop_music", 30f));
			c.ml_clips.Add(Kit.Sound("clock_attention", 10f));
		});
		Kit.Add<Image>(Kit.UI("Face", clockGo.transform, 0, 0, 200, 200), i => i.sprite = Kit.Art("clock", 200, 200));
		Kit.Add<Image>(Kit.UI("Fill", clockGo.transform, 0, 0, 200, 200), i => { i.sprite = Kit.Art("clock_fill", 200, 200); i.fillAmount = 0; });
		Kit.Add<Image>(Kit.UI("Hand", clockGo.transform, 0, 0, 20, 100), i => i.sprite = Kit.Art("clock_hand", 20, 100));
		GameObject speed = Kit.UI("SpeedButtons", canvas.transform, -560, -300, 160, 80);
		Kit.Add<C_InterfaceControll>(speed);
		Kit.Add<Image>(Kit.UI("SpeedDown", speed.transform, -40, 0, 70, 70), i => i.sprite = Kit.Art("minus", 70, 70));
		Kit.Add<Image>(Kit.UI("SpeedUp", speed.transform, 40, 0, 70, 70), i => i.sprite = Kit.Art("plus", 70, 70));
		GameObject menu = Kit.UI("PauseMenu", canvas.transform);
		GameObject container = Kit.UI("MenuPanel", menu.transform, 0, -500, 400, 300);
		Kit.Add<Image>(container, i => i.sprite = Kit.Art("menu", 400, 300));
		Kit.Add<Image>(Kit.UI("PlayButton", container.transform, 0, -60, 120, 120), i => i.sprite = Kit.Art("play", 120, 120));
		GameObject pauseText = Kit.UI("PauseText", menu.transform, 0, 150, 400, 80);
		Kit.Add<Text>(pauseText, t => t.text = "Pause");
		pauseText.SetActive(false);
		Kit.Add<C_UIMenu>(menu, m => { m.container = container.transform; m.pauseText = pauseText; m.pauseButton = pause; });
		canvas.SetActive(false);

		Kit.Add<C_Scene3Controll>(Kit.Obj("ShopControl"), c =>
		{
			c.mv_gametime = 60f;
			c.mv_frequency_need_items = 0.3f;
			c.speed = 2f;
			c.mv_MoveGmo = move;
			c.mv_Floor_Container = floors;
			c.mv_Floor = floor;
			c.mv_Tule_Container = tules;
			c.mv_Tule = tule;
			c.mv_BottomBar = bottomBar;
			c.mv_TopBar = topBar;
			c.ml_BottomBars.Add(bench);
			c.ml_TopBars.AddRange(topBars);
			c.mv_TemplateObj = item;
			c.mv_Girya = girya;
			c.mv_count_floor = 9;
			c.mv_count_tule = 9;
			c.mv_count_bottom = 11;
			c.mv_count_top = 1;
			c.mv_count_items = 120;
			c.mv_count_giryas = 6;
			c.mainCanvas = canvas;
			c.mv_Peppa = pPerson;
			c.mv_George = gPerson;
			c.mv_CheckOut = co;
			c.mv_PanelItem = panelPattern;
			c.mv_Clock = clock;
			c.mv_Dark = dark;
			c.mv_Giraff = giraffe;
			c.mv_Cassa = till;
			c.mv_List = list;
			c.mv_switcher = switcher;
			c.mv_head = head;
			c.mv_body = body;
			c.mv_thing = thing;
			c.mv_oblako = cloud;
			c.ml_leg.AddRange(legs);
			c.ml_need_obj.AddRange(new[] { false, false, false, false });
			// Sprites named <suit>_<list>_<part> (part 1 head, 2 body, 4 hand) on top, <suit>_2 (boots) below.
			for (int s = 1; s <= 47; s++)
			{
				c.ml_Top3Items.Add(Kit.Art(s + "_3_1", 80, 80));
				c.ml_Top5Items.Add(Kit.Art(s + "_5_1", 80, 80));
				c.ml_Top2Items.Add(Kit.Art(s + "_2_2", 120, 120));
				if (!handOf.ContainsKey(s))
				{
					c.ml_Top1Items.Add(Kit.Art(s + "_1_4", 80, 80));
					c.ml_Top4Items.Add(Kit.Art(s + "_4_4", 80, 80));
				}
				c.ml_BottomItems.Add(Kit.Art(s + "_2", 80, 60));
				c.ml_OnPeppaPositionItem.Add(new C_Properties
				{
					mp_head = new Vector3(0, 0.8f, 0), ms_head = Vector3.one, ms_body = Vector3.one,
					mp_leg = new Vector3(0, -0.1f, 0), mp_thing = new Vector3(0.6f, -0.1f, 0), ms_thing = Vector3.one
				});
				int h;
				pattern.ml_HeadItems.Add(Kit.Art(s + "_3_1"));
				pattern.ml_BodyItems.Add(Kit.Art(s + "_2_2"));
				pattern.ml_ThingItems.Add(Kit.Art((handOf.TryGetValue(s, out h) ? h : s) + "_1_4"));
				pattern.ml_LegItems.Add(Kit.Art(s + "_2"));
			}
		});
		prefabs.gameObject.SetActive(false);
	}
}
