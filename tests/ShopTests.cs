using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop level (shop_inside): its jobs through the example, then the rules they rest on. Suit 43
/// is a Halloween suit whose hand item is suit 27's. The scene's game lasts 60 s after a 4 s intro,
/// and the shelves scroll 2 units a second, so a point shown at x is at x - 2 n / 30 n frames later.
/// </summary>
[Collection("engine statics")]
public class ShopTests
{
	const string Args = "shop_inside suit=43 level=Easy seed=1";
	const int Suit = 43, Hand = 27;

	class Item
	{
		public string Name, Sprite, Rest;
		public float X, Y;
	}

	static readonly Regex Line = new Regex(@"^\s*(\S+) \((-?[\d.]+), (-?[\d.]+)\)(?: sprite=(\S+))?(.*)$", RegexOptions.Multiline);

	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	static string I(FormattableString s) { return FormattableString.Invariant(s); }

	/// <summary>What each run of the command printed, up to the next command.</summary>
	static string[] After(string output, string command)
	{
		return output.Split("> " + command + "\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	/// <summary>The lines of a show: shown items (and weights) on screen only when onScreen is set.</summary>
	static List<Item> Objects(string shown, string name, bool onScreen = true)
	{
		return Line.Matches(shown).Select(m => new Item { Name = m.Groups[1].Value, X = F(m.Groups[2].Value), Y = F(m.Groups[3].Value), Sprite = m.Groups[4].Value, Rest = m.Groups[5].Value })
			.Where(i => i.Name == name && (!onScreen || (i.X > -1.5f && i.X < 8.3f && !i.Rest.Contains("hidden")))).ToList();
	}

	/// <summary>The panel slot of a sprite: &lt;suit&gt;_&lt;list&gt;_&lt;part&gt; on top (part 1 head, 2 body, 4 hand), &lt;suit&gt;_2 boots.</summary>
	static int SlotOf(string sprite)
	{
		string[] f = sprite.Split('_');
		return f.Length == 2 ? 3 : f[2] == "4" ? 2 : int.Parse(f[2]) - 1;
	}

	static bool Needed(string sprite, int suit = Suit, int hand = Hand)
	{
		return int.Parse(sprite.Split('_')[0]) == (SlotOf(sprite) == 2 ? hand : suit);
	}

	static readonly string[] Piece = { "Head", "Body", "Thing", "Boot" };

	/// <summary>
	/// Runs the level after the commands so far, showing an object each second for a while, and
	/// returns the first second (after them) at which pick finds something in it, with what it found
	/// (none at all: 0 and an empty list).
	/// </summary>
	static (int, List<Item>) Look(string args, string before, string show, string name, Func<List<Item>, List<Item>> pick, int seconds = 10)
	{
		string[] shows = After(Example.Run(args, before + string.Concat(Enumerable.Repeat(";wait 1;show " + show, seconds))), "show " + show);
		for (int i = 0; i < shows.Length; i++)
		{
			List<Item> found = pick(Objects(shows[i], name));
			if (found.Count > 0) return (i + 1, found);
		}
		return (0, new List<Item>());
	}

	[Fact]
	public void StartShowsTheListThenThePanelAndRuns()
	{
		string o = Example.Run(Args, "wait 1;show List;wait 8;show List;show Panel;show Peppa;show George;show Clock;show Bars;wait 1;show Bars");
		Assert.Equal(new[] { "43_3_1", "43_2_2", "27_1_4", "43_2" }, Objects(After(o, "show List")[0], "Piece", false).Select(i => i.Sprite));
		Assert.Contains("no active object List", After(o, "show List")[1]);
		Assert.Equal(new[] { "43_3_1", "43_2_2", "27_1_4", "43_2" }, Objects(After(o, "show Panel")[0], "Piece(Clone)", false).Select(i => i.Sprite));
		int intro = o.IndexOf("sound: dp - It's too late the shop will close soon"), ad = o.IndexOf("ad: banner Bottom_Right Standard_banner_320x50");
		Assert.True(intro >= 0 && ad > intro && o.IndexOf("sound: pp - I can manage for 5 minutes") > ad);
		Assert.Contains("sound: shop_music (loop)", o);
		Assert.Contains("Peppa (-2, -2.3) sprite=peppa anim[run]", o);
		Assert.Contains("GeorgeFigure (-5.5, -2.6) sprite=george anim[run]", o);
		Assert.Contains("fill=0.08", After(o, "show Clock")[0]);
		string[] bars = After(o, "show Bars");
		Assert.Equal(2f, Objects(bars[0], "Bars", false)[0].X - Objects(bars[1], "Bars", false)[0].X, 0.1f);
		Assert.True(Objects(bars[1], "Item(Clone)").Count > 15);
		Assert.NotEmpty(Objects(bars[1], "Girya(Clone)", false));
		// Benches first placed reach x 6 by then: one further right was moved on and refilled.
		Assert.Contains(Objects(bars[1], "Item(Clone)", false), i => i.X > 14f && i.Y == -0.75f);
	}

	[Theory]
	[InlineData("Easy", true)]
	[InlineData("Hard", false)]
	public void ClickedPieceMarksItsSlotAndAnotherClearsItButOnEasy(string level, bool kept)
	{
		string args = "shop_inside suit=43 level=" + level + " seed=1";
		// A needed piece, clicked in the next frame, and another of its kind 23 frames later.
		(int t, List<Item> pair) = Look(args, "wait 7", "Bars", "Item(Clone)", items =>
		{
			Item need = items.FirstOrDefault(n => Needed(n.Sprite) && n.X > 0);
			Item other = need == null ? null : items.FirstOrDefault(i => !Needed(i.Sprite) && SlotOf(i.Sprite) == SlotOf(need.Sprite) && i.X > 3f);
			return other == null ? new List<Item>() : new List<Item> { need, other };
		});
		Assert.NotEmpty(pair);
		int slot = SlotOf(pair[0].Sprite);
		string o = Example.Run(args, I($"wait {7 + t};click {pair[0].X - 2f / 30} {pair[0].Y};wait 0.7;show Panel;show Peppa;click {pair[1].X - 48f / 30} {pair[1].Y};wait 0.7;show Panel;show Peppa"));
		string[] panel = After(o, "show Panel"), peppa = After(o, "show Peppa");
		Assert.Contains("sound: GoodHitsTheTrolley", o);
		Assert.DoesNotContain("hidden", Objects(panel[0], "Mark" + slot, false)[0].Rest);
		Assert.Equal(pair[0].Sprite, Objects(peppa[0], Piece[slot], false)[0].Sprite);
		Assert.Equal(!kept, Objects(panel[1], "Mark" + slot, false)[0].Rest.Contains("hidden"));
		Assert.Equal(pair[kept ? 0 : 1].Sprite, Objects(peppa[1], Piece[slot], false)[0].Sprite);
	}

	[Fact]
	public void EmptyClickJumpsAndWeightClickJumpsDownAndPoolsIt()
	{
		(int t, List<Item> weights) = Look(Args, "wait 8;click 4 -3.5", "Bars", "Girya(Clone)", w => w.Where(g => g.X > 0).ToList());
		Assert.NotEmpty(weights);
		Item g = weights[0];
		string o = Example.Run(Args, I($"wait 8;click 4 -3.5;show Peppa;wait 1;show Peppa;wait {t - 1};show PoolGirya;click {g.X - 2f / 30} {g.Y};show Peppa;wait 0.6;show Peppa;show PoolGirya;wait 1;show Peppa"));
		string[] peppa = After(o, "show Peppa"), pool = After(o, "show PoolGirya");
		Assert.Contains("anim[run,jump]", peppa[0]);
		Assert.Contains("anim[run]", peppa[1]);
		Assert.Contains("anim[jump]", peppa[2]);
		Assert.Contains("anim[jump,go_down]", peppa[3]);
		Assert.Contains("anim[run]", peppa[4]);
		Assert.Equal(Objects(pool[0], "Girya(Clone)", false).Count + 1, Objects(pool[1], "Girya(Clone)", false).Count);
	}

	[Fact]
	public void GeorgeKnocksItemsDownAndOneDraggedToPeppaIsPutOn()
	{
		// A small item that George knocked down and that has landed on the floor behind Peppa.
		string[] shows = After(Example.Run(Args, "wait 6" + string.Concat(Enumerable.Repeat(";wait 0.5;show Floor", 20))), "show Floor");
		Func<Item, bool> landed = it => it.Y == -2.8f && it.X > -5.5f && it.X < -4f;
		int i = Array.FindIndex(shows, s => Objects(s, "Item(Clone)", false).Any(landed));
		Item item = Objects(shows[i], "Item(Clone)", false).First(landed);
		// A level drag: no throw follows (it needs a slant), so only following the pointer moves it.
		string o = Example.Run(Args, I($"wait {6 + 0.5f * (i + 1)};drag {item.X - 2f / 30} -2.8 {item.X + 1.5f} -2.8;show Floor"));
		Item moved = Objects(After(o, "show Floor")[0], "Item(Clone)", false).OrderBy(it => Math.Abs(it.X - item.X - 1.5f)).First();
		Assert.Equal(item.Sprite, moved.Sprite);
		Assert.Equal(item.X + 1.5f, moved.X, 0.4f);
		Assert.DoesNotContain("log: azaz", o);
		// A short slanting drag stops before her: the throw on release carries it to her trigger.
		Assert.True(moved.X + 1.5f < -1.1f, "the drag ends short of her trigger");
		o = Example.Run(Args, I($"wait {6 + 0.5f * (i + 1)};drag {item.X - 2f / 30} -2.8 {item.X + 1.5f} -2.8;drag {moved.X - 2f / 30} -2.8 {moved.X + 1f} -2.7;show Floor;wait 1;show Peppa;show Floor"));
		Assert.True(o.IndexOf("log: azaz") > o.IndexOf("> show Floor"));
		Assert.Equal(item.Sprite, Objects(After(o, "show Peppa")[0], Piece[SlotOf(item.Sprite)], false)[0].Sprite);
		Assert.DoesNotContain(Objects(After(o, "show Floor")[1], "Item(Clone)", false), it => it.Sprite == item.Sprite && it.X > -4f);
	}

	[Fact]
	public void AFloorItemPressedWhilePeppaJumpsIsNotThrownOnRelease()
	{
		// The press during her jump is refused, so the release leaves the item lying on the floor.
		string o = Example.Run(Args, "wait 5.5;show Floor;click 2 -4;click -4.87 -2.8;wait 0.5;show Floor");
		string[] floor = After(o, "show Floor");
		Item before = Objects(floor[0], "Item(Clone)", false).Single(it => it.Sprite == "19_1_4"), after = Objects(floor[1], "Item(Clone)", false).Single(it => it.Sprite == "19_1_4");
		Assert.Equal((-4.87f, -2.8f), (before.X, before.Y));
		Assert.DoesNotContain("sound: Throw", o);
		Assert.Equal(before.X - Objects(floor[0], "Floor", false)[0].X, after.X - Objects(floor[1], "Floor", false)[0].X, 0.05f);
		Assert.Equal(-2.8f, after.Y);
	}

	[Fact]
	public void GeorgeFlipsTheSwitcherAndTheRoomIsDarkForThreeSeconds()
	{
		string o = Example.Run(Args, "wait 14" + string.Concat(Enumerable.Repeat(";wait 0.5;show SwitcherHolder;show Dark", 20)));
		string[] dark = After(o, "show Dark"), sw = After(o, "show SwitcherHolder");
		int first = Array.FindIndex(dark, s => s.StartsWith("Dark (0, 0) sprite=dark alpha=0.6"));
		Assert.Contains("anim[on]", sw[first - 1]);
		Assert.Equal(6, dark.Skip(first).TakeWhile(s => s.StartsWith("Dark")).Count());
		Assert.Contains("no active object Dark", dark[first + 6]);
	}

	[Fact]
	public void AtHalfTimeWithFewPiecesTheNeededItemsHint()
	{
		string o = Example.Run(Args, "wait 33;show Bars;wait 2;show Bars");
		string[] bars = After(o, "show Bars");
		Assert.Contains("> wait 2\nlog: 0\n", o);
		// An item's glow (its child) plays the hint.
		var before = Line.Matches(bars[0]).Select(m => m.Value).Where(l => l.Contains("Glow")).ToList();
		var after = Line.Matches(bars[1]).Select(m => m.Value).Where(l => l.Contains("Glow")).ToList();
		Assert.All(before, l => Assert.Contains("paused", l));
		Assert.Contains(after, l => l.Contains("sprite=43_"));
		Assert.All(after, l => Assert.Equal(Needed(Regex.Match(l, @"sprite=(\S+)").Groups[1].Value), !l.Contains("paused")));
	}

	[Fact]
	public void AllFourPiecesBringTheCheckoutAndTheCashBoxWithTheSum()
	{
		// Suit 5, whose pieces all come forced, clicked as they come on screen, one run a look of 10 s.
		const string args = "shop_inside suit=5 level=Easy seed=1";
		string cmds = "wait 7";
		var got = new HashSet<int>();
		for (int looks = 0; got.Count < 4; looks++)
		{
			Assert.True(looks < 6, "all four pieces come within the level");
			(int t, List<Item> found) = Look(args, cmds, "Bars", "Item(Clone)", items => items.Where(n => Needed(n.Sprite, 5, 5) && !got.Contains(SlotOf(n.Sprite))).ToList());
			cmds += ";wait " + (t == 0 ? 10 : t);
			int frames = 1;
			foreach (Item n in found.OrderBy(n => n.X))
			{
				float x = n.X - 2f * frames / 30;
				if (got.Contains(SlotOf(n.Sprite)) || x < -1.5f) continue;
				cmds += I($";click {x} {n.Y};wait 0.7");
				frames += 23;
				got.Add(SlotOf(n.Sprite));
			}
		}
		string o = Example.Run(args, cmds + ";wait 1;show CheckOut" + string.Concat(Enumerable.Repeat(";wait 0.3;show Peppa;show George", 8)) + ";wait 1;show List;wait 8;show CheckOut;wait 3");
		Assert.True(Objects(After(o, "show CheckOut")[0], "CheckOut", false)[0].X > 9f);
		Assert.Contains("sound: kidsShortLaughter", o);
		Assert.Contains(After(o, "show Peppa"), s => s.StartsWith("Peppa (-2, -2.3) sprite=peppa anim[joy]"));
		Assert.Contains(After(o, "show George"), s => s.Contains("anim[joy]"));
		Assert.StartsWith("List (-0.6, 1) sprite=list", After(o, "show List")[0]);
		string last = After(o, "show CheckOut")[1];
		Assert.StartsWith("CheckOut (9, -1.5)", last);
		Assert.Equal(4, Objects(last, "Piece", false).Count(p => p.X == 9f && p.Y == -2.1f));
		int sum = int.Parse(Regex.Match(last, "Sum .* text=\"(\\d+)\"").Groups[1].Value);
		Assert.InRange(sum, 12, 28);
		Assert.Contains("scene: cashbox", o.Substring(o.LastIndexOf("> wait 3")));
	}

	[Fact]
	public void TimeOutClosesTheShopAndRidesHome()
	{
		string o = Example.Run(Args, "wait 63.5;show Peppa;wait 1;show Peppa;show George;wait 2.5");
		string[] peppa = After(o, "show Peppa");
		Assert.Contains("anim[run]", peppa[0]);
		Assert.Contains("anim[idle]", peppa[1]);
		Assert.Contains("anim[idle]", After(o, "show George")[0]);
		int closing = o.IndexOf("sound: dp - This shop is closing now");
		Assert.True(closing > o.IndexOf("> wait 1") && closing < o.IndexOf("> show George"));
		Assert.Contains("scene: ride_from_shop (no scripts in this commit: loaded empty)", o.Substring(o.IndexOf("> wait 2.5")));
	}

	[Fact]
	public void PauseStopsTheClockAndTheScrollAndSpeedStaysFromOneToTen()
	{
		string up = string.Concat(Enumerable.Repeat(";call SpeedButtons f_SpeedUp", 10)), down = up.Replace("Up", "Down");
		string o = Example.Run(Args, "wait 10;call PauseMenu f_Pause;show Bars;show mainCanvas;wait 3;show Bars;show mainCanvas;show Peppa;call PauseMenu f_Play;show mainCanvas;wait 1;show Bars"
			+ ";key Escape;show Bars;wait 1;show Bars;key Escape;wait 1;show Bars" + up + ";show Bars;wait 1;show Bars" + down + ";show Bars;wait 1;show Bars");
		float[] x = After(o, "show Bars").Select(s => Objects(s, "Bars", false)[0].X).ToArray();
		string[] canvas = After(o, "show mainCanvas");
		Assert.Equal(x[0], x[1]);
		Assert.Equal(Regex.Match(canvas[0], "fill=\\S+").Value, Regex.Match(canvas[1], "fill=\\S+").Value);
		Assert.Contains("PauseText (0, 2.08) text=\"Pause\"", canvas[1]);
		Assert.DoesNotContain("PauseButton", canvas[1]);
		Assert.Contains("anim[run] paused", After(o, "show Peppa")[0]);
		Assert.Contains("PauseButton", canvas[2]);
		Assert.Equal(2f, x[1] - x[2], 0.1f);
		Assert.Equal(x[3], x[4]);
		Assert.Equal(2f, x[4] - x[5], 0.1f);
		Assert.Equal(10f, x[6] - x[7], 0.1f);
		Assert.Equal(1f, x[8] - x[9], 0.1f);
	}

	[Fact]
	public void ClockWarnsInTheLastTenSeconds()
	{
		string o = Example.Run(Args, "wait 53.9;show Clock;wait 1;show Clock");
		string[] clock = After(o, "show Clock");
		Assert.StartsWith("Clock (6.53, 4.03) scale=0.4\n", clock[0]);
		Assert.Contains("> wait 1\nsound: clock_attention (loop)", o);
		Assert.Matches(@"^Clock \(6.53, 4.03\) scale=0.4[1-4]", clock[1]);
	}

	/// <summary>The scene run in this process to 9 s, past the intro and the list's move to the panel.</summary>
	static C_Scene3Controll Load(C_Enums.Level level)
	{
		Environment.SetEnvironmentVariable("PREFS_FILE", Path.GetTempFileName());
		Host.Reset();
		Host.Output = TextWriter.Null;
		Scenes.RegisterAll();
		C_Scene3Controll.mv_need_suit = Suit;
		C_Scene3Controll.level = level;
		UnityEngine.Random.InitState(1);
		Host.LoadScene("shop_inside");
		Host.Run(9);
		return C_Scene3Controll.Instance;
	}

	/// <summary>A head piece thrown into Peppa's trigger, as a floor item would be; returns it.</summary>
	static C_StoreItem Throw(C_Scene3Controll shop, string sprite, int suit, bool need)
	{
		C_StoreItem item = UnityEngine.Object.Instantiate(shop.mv_TemplateObj).GetComponent<C_StoreItem>();
		item.GetComponent<SpriteRenderer>().sprite = Kit.Art(sprite);
		item.body_part = C_Enums.typeItems.headdress;
		item.mv_number_suit = suit;
		item.need = need;
		item.down = true;
		item.gameObject.AddComponent<BoxCollider>();
		item.transform.position = shop.mv_Peppa.GetComponent<BoxCollider>().bounds.center;
		Host.Frame();
		return item;
	}

	[Theory]
	[InlineData(C_Enums.Level.Easy, true)]
	[InlineData(C_Enums.Level.Hard, false)]
	public void NeededPieceSetsItsFlagAndOnlyEasyKeepsItAgainstAnother(C_Enums.Level level, bool kept)
	{
		C_Scene3Controll shop = Load(level);
		SpriteRenderer mark = shop.mv_PanelItem.transform.GetChild(0).GetComponent<SpriteRenderer>();
		Throw(shop, "43_3_1", 43, true);
		Assert.True(shop.ml_need_obj[0] && mark.enabled);
		Throw(shop, "7_3_1", 7, false);
		Assert.Equal(kept, shop.ml_need_obj[0]);
		// A mark that goes plays its highlight (0.5 s) first.
		Host.Run(0.6f);
		Assert.Equal(kept, mark.enabled);
		Assert.Equal(kept ? "43_3_1" : "7_3_1", shop.mv_head.GetComponent<SpriteRenderer>().sprite.name);
		// A needed piece caught, whether it dresses her or not, goes to the pool no longer needed.
		Assert.False(Throw(shop, "43_3_1", 43, true).need);
	}

	[Theory]
	[InlineData(3, false)]
	[InlineData(4, true)]
	public void CheckoutComesOnlyWithAllFourPieces(int pieces, bool done)
	{
		C_Scene3Controll shop = Load(C_Enums.Level.Hard);
		for (int i = 0; i < 4; i++) shop.ml_need_obj[i] = i < pieces;
		shop.f_Finish();
		Assert.Equal(done, shop.mv_CheckOut._move);
		Assert.Equal(done, shop.game_over_realy);
		Assert.Equal(done, shop.mv_Clock._stop);
	}

	[Fact]
	public void APieceHangingFromItsTopGoesToTheBagWithoutAnException()
	{
		// A list piece drawn below its pivot (art hung by its top edge) takes the checkout's first kind of flight.
		C_Scene3Controll shop = Load(C_Enums.Level.Easy);
		shop.mv_List.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(120, 120), new Rect(0, 0, 120, 120), new Vector2(0.5f, 1f));
		var o = new StringWriter();
		Host.Output = o;
		shop.f_EndProperty();
		Host.Run(9);
		Assert.Equal(4, shop.mv_CheckOut.transform.GetChild(0).GetChild(2).childCount);
		Host.Run(3);
		Assert.DoesNotContain("exception", o.ToString());
		Assert.Contains("scene: cashbox", o.ToString());
	}

	[Fact]
	public void PauseKeepsThePlayTime()
	{
		C_Scene3Controll shop = Load(C_Enums.Level.Easy);
		float start = shop.mv_start_game_time;
		Transform bars = shop.mv_MoveGmo.transform.GetChild(2);
		shop.f_Pause(true);
		float x = bars.position.x;
		Host.Run(5);
		Assert.Equal(x, bars.position.x);
		shop.f_Pause(false);
		Assert.Equal(start + 5f, shop.mv_start_game_time, 0.01f);
		Assert.Equal(2f, shop.speed);
		Host.Run(1);
		Assert.Equal(x - 2f, bars.position.x, 0.1f);
	}
}
