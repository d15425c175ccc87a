/*
 * Drives the Halloween run through the example with fixed scene arguments, so positions and
 * timings repeat, and reads the printed shows back by index. Sweep builds taps at two candy
 * heights, Shows splits output per show command, and Count counts literal occurrences. The last
 * test loads the runner twice in this process through Host.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Halloween run (Helloween_Runner) and the final scene, through the example. Peppa is ready at
/// about 10 s; the first passer reaches her at about 13.4 s. Candies lie at y -4.4 to -3.2 and
/// scroll left; a sweep taps a line across them at two heights, as a player would.
/// </summary>
[Collection("engine statics")]
public class RunTests
{
	const string Run = "Helloween_Runner suit=43 seed=1";

	/// <summary>
	/// Repeats pairs of taps at x, at y -4.1 then -3.5, inserting after behind each tap;
	/// Sweep("-6.5", 1) gives "click -6.5 -4.1;click -6.5 -3.5;".
	/// </summary>
	static string Sweep(string x, int pairs, string after = "")
	{
		return string.Concat(Enumerable.Repeat("click " + x + " -4.1;" + after + "click " + x + " -3.5;" + after, pairs));
	}

	/// <summary>The printed text of each show, in order (with what printed up to the next show).</summary>
	static string[] Shows(string output) { return output.Split("> show").Skip(1).ToArray(); }

	/// <summary>
	/// The text is escaped so parentheses and dots in it match literally.
	/// </summary>
	static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

	[Fact]
	public void Start_PeppaWearsTheSuitClimbsOutAndTheSlotsAppearWhenSheIsReady()
	{
		// Shows are taken at 0.2 s (s[0]), 9.7 s (s[1], s[2]), 10.2 s (s[3]) and 11.7 s (s[4] to
		// s[6]).
		string[] s = Shows(Example.Run(Run, "wait 0.2;show Peppa;wait 9.5;show CandySlots;show TestButtonFinish;" +
			"wait 0.5;show CandySlots;wait 1.5;show CandySlots;show TestButtonFinish;show Peppa"));
		Assert.Contains("Peppa (1.49, -1.75) scale=0.31", s[0]);
		Assert.Contains("anim[out_of_car]", s[0]);
		Assert.Contains("Head (1.49, -1.43) sprite=Pumpking__H_head", s[0]);
		Assert.Contains("LegLeft (1.49, -2.06) sprite=Pumpking__H_shoe", s[0]);
		// Before she is ready the slots exist but are hidden; at 10.2 s Slot0 shows and Slot4 is
		// still hidden, and by 11.7 s none is hidden and the finish button is there.
		Assert.Contains("Slot0 (-2, 4.3) sprite=slot_empty hidden", s[1]);
		Assert.DoesNotContain("FinishButton", s[2]);
		Assert.Contains("Slot0 (-2, 4.3) sprite=slot_empty\n", s[3]);
		Assert.Contains("Slot4 (2, 4.3) sprite=slot_empty hidden", s[3]);
		Assert.DoesNotContain("GeorgeHead", s[3]);
		Assert.Equal(0, Count(s[4], "hidden"));
		Assert.Contains("GeorgeHead (3, 4.3) sprite=GeorgeHead", s[4]);
		Assert.Contains("FinishButton (-7.9, -4)", s[5]);
		Assert.Contains("Peppa (-4.99, -1.89) scale=0.33", s[6]);
		Assert.Contains("anim[run]", s[6]);
	}

	[Fact]
	public void Passer_StopsTheStreetStartlesPeppaAndDropsCandies()
	{
		// Shows are taken at 13.5 s (s[0] to s[2]), 14.2 s (s[3]), 14.6 s (s[4]) and 15.6 s
		// (s[5]).
		string output = Example.Run(Run, "wait 13.5;show Passer0;show Rig;show DropCandys;wait 0.7;show Passer0;" +
			"wait 0.4;show Passer0;wait 1;show Rig");
		string[] s = Shows(output);
		Assert.Contains("Passer0 (-3.87, -1.89)", s[0]);
		Assert.Contains("Rig (-4.99, -1.89) anim[run,startle]", s[1]);
		Assert.InRange(Count(s[2], "DropedCandy"), 2, 3);
		Assert.Contains("Passer0 (-3.87, -1.89)", s[3]);
		// By 14.6 s the passer has moved on and Peppa's voice line has played.
		Assert.DoesNotContain("Passer0 (-3.87, -1.89)", s[4]);
		Assert.Contains("sound: pp - Collect sweeties faster", s[4]);
		Assert.Contains("Rig (-4.99, -1.89) anim[run,talk]", s[5]);
	}

	[Fact]
	public void Tap_PicksACandyIntoTheNextSlotAndMissedCandiesAreReused()
	{
		// Shows are at 17, 19 and 21 s, then the sweep picks candies, and after a second the slots
		// are shown.
		string[] s = Shows(Example.Run(Run, "wait 17;show DropCandys;wait 2;show DropCandys;wait 2;show DropCandys;" +
			Sweep("-6.5", 9) + "wait 1;show Slots"));
		Assert.Contains("Candy(Clone) (-4.2, -3.98)\n    DropedCandy (-8.74, -3.98)", s[0]);
		Assert.Contains("Candy(Clone) (-4.2, -3.98)\n  Candy(Clone)", s[1]);
		// The candy at x -4.2 is gone by 21 s while four clones remain, so missed candies are
		// reused rather than added.
		Assert.DoesNotContain("(-4.2, -3.98)", s[2]);
		Assert.Equal(4, Count(s[0], "Candy(Clone)"));
		Assert.Equal(4, Count(s[2], "Candy(Clone)"));
		// s[2] also holds the sweep's output: two click sounds, one per picked candy, which fill
		// slots 0 and 1.
		Assert.Equal(2, Count(s[2], "sound: Button - Click"));
		Assert.Contains("Slot0 (-2, 4.3) sprite=candy5", s[3]);
		Assert.Contains("Slot1 (-1, 4.3) sprite=candy7", s[3]);
		Assert.Contains("Slot2 (0, 4.3) sprite=slot_empty", s[3]);
	}

	[Fact]
	public void FullRows_BringTheFamilyInWaveOrderThenTheyRunToTheFinishAndPeppaGoesOn()
	{
		// Every candy a passer drops is tapped until the run ends; the bar, the family and the candies are shown each 0.67 s.
		string output = Example.Run(Run, "wait 10;" +
			string.Concat(Enumerable.Repeat(Sweep("-6.5", 5) + "show CandySlots;show Family;show DropCandys;", 60)));
		int load = output.IndexOf("scene: FinalHelloween");
		Assert.True(load > 0);
		string[] s = Shows(output.Substring(0, load));
		// heads holds the first CandySlots show with each head, and members the first Family show
		// with each member.
		int[] heads = new[] { "GeorgeHead", "MamaHead", "PapaHead", "FinalPump" }.Select(h => Array.FindIndex(s, x => x.Contains(h + " ("))).ToArray();
		int[] members = new[] { "George", "Mama", "Papa" }.Select(m => Array.FindIndex(s, x => x.Contains("\n  " + m + " ("))).ToArray();
		Assert.True(heads[0] < heads[1] && heads[1] < heads[2] && heads[2] < heads[3]);
		// Each member appears in the Family show that directly follows the CandySlots show where
		// its head appeared.
		Assert.Equal(heads.Skip(1).Select(i => i + 1), members);
		for (int w = 0; w < 3; w++)
		{
			// Boo grows one step per member: a round before member w it has scale w+1 (scale 1
			// prints nothing), and at the member's arrival it has scale w+2.
			Assert.Matches("Boo \\(.*\\)" + (w == 0 ? "\n" : " scale=" + (w + 1) + "\n"), s[members[w] - 3]);
			Assert.Matches("Boo \\(.*\\) scale=" + (w + 2) + "\n", s[members[w]]);
			// The fifth slot holds a candy when a head appears and is empty again two rounds (six
			// shows) later.
			Assert.Contains("Slot4 (2, 4.3) sprite=candy", s[heads[w + 1]]);
			Assert.Contains("Slot4 (2, 4.3) sprite=slot_empty", s[heads[w + 1] + 6]);
		}
		// The last three shows are the last round: the slots, now all five hidden, the family at
		// the finish and the candies, now all gone.
		Assert.Equal(5, Count(s[s.Length - 3], "hidden"));
		Assert.DoesNotContain("DropedCandy", s[s.Length - 1]);
		Assert.Contains("Peppa (5.5, -1.89) scale=0.33\n    Rig (5.5, -1.89) anim[joy]", s[s.Length - 2]);
		Assert.Contains("Mama (4.5, -1.7)\n    Rig (4.5, -1.7) sprite=mama anim[joy]", s[s.Length - 2]);
	}

	[Fact]
	public void Final_FiguresWearOneKitEachAndPlayTheirAnimationsAndPeppaArrives()
	{
		// FinishLevel is called at 10.5 s to skip the run, and the final scene is shown 6 s later,
		// before and after f_startAnim.
		string output = Example.Run(Run, "wait 10.5;call HelloweenRunLevel FinishLevel;wait 6;show Peppa;show Figures;" +
			"call Figures f_startAnim;show Figures");
		string[] s = Shows(output.Substring(output.IndexOf("scene: FinalHelloween")));
		Assert.Contains("Peppa (0.65, -2.46) scale=0.33\n  Rig (0.65, -2.46) anim[startle]", s[0]);
		// Group 1 is the head's y, group 2 its kit number, groups 3 to 6 the kit numbers of the
		// body, thing and two legs.
		MatchCollection figures = Regex.Matches(s[1], @"Head \(.*, ([\d.]+)\) sprite=final_kit(\d)_head.*\n.*kit(\d)_body.*\n.*kit(\d)_thing.*\n.*kit(\d)_leg.*\n.*kit(\d)_leg");
		Assert.Equal(7, figures.Count);
		foreach (Match m in figures)
		{
			// All four other parts carry the head's kit, and heads of kits 1, 2 and 3 sit at y
			// 2.4, 2.5 and 2.3.
			Assert.Equal(4, Enumerable.Range(3, 4).Count(g => m.Groups[g].Value == m.Groups[2].Value));
			Assert.Equal(new[] { "2.4", "2.5", "2.3" }[int.Parse(m.Groups[2].Value) - 1], m.Groups[1].Value);
		}
		Assert.Equal(new[] { "idle", "car_idle_out", "car_idle", "car_startin", "run", "leaving_the_room", "leaving_the_room 1" },
			Regex.Matches(s[2], @"anim\[play ([^\]]+)\]").Select(m => m.Groups[1].Value));
	}

	[Fact]
	public void AFullRowIsFiveCandies_TheFifthBringsGeorgeAndClearsTheSlots()
	{
		// After each tap the slots and then George are shown, so shows alternate between the two.
		string[] s = Shows(Example.Run(Run, "wait 10;" + Sweep("-6.5", 90, "show Slots;show George;")));
		// The first George show where he is active, i.e. the tap that brought him.
		int george = Array.FindIndex(s, x => x.StartsWith(" George\nGeorge ("));
		// One tap earlier Slot3 held a candy, Slot4 was empty and George was inactive; the tap
		// that fills Slot4 brings him.
		Assert.Contains("Slot3 (1, 4.3) sprite=candy", s[george - 3]);
		Assert.Contains("Slot4 (2, 4.3) sprite=slot_empty", s[george - 3]);
		Assert.Contains("no active object George", s[george - 2]);
		Assert.Contains("Slot4 (2, 4.3) sprite=candy", s[george - 1]);
		Assert.Contains("Slot4 (2, 4.3) sprite=slot_empty", s[george + 39]); // 20 taps on, past the 1.1 s clear
	}

	[Theory]
	[InlineData("-7.6", 0)]
	[InlineData("-6.5", 2)]
	public void TouchBlocker_StopsATapOnTheCandiesUnderIt(string x, int picked)
	{
		string output = Example.Run(Run, "wait 10;" + Sweep(x, 50) + "wait 1;show Slots");
		Assert.Equal(picked, Count(output, "sound: Button - Click"));
		Assert.Equal(5 - picked, Count(Shows(output)[0], "sprite=slot_empty"));
	}

	[Fact]
	public void AfterTheRunIsLoadedAgainAPickedCandyFillsTheNewSlots()
	{
		// Loads the runner twice, the second time after 1 s of the first, then picks a dropped
		// candy directly at 15 s; its sprite must reach Slot0 of the new scene with no exception
		// logged.
		var log = new StringWriter();
		Environment.SetEnvironmentVariable("PREFS_FILE", Path.GetTempFileName());
		Host.Reset();
		Host.Output = log;
		Scenes.RegisterAll();
		C_Scene3Controll.mv_need_suit = 43;
		UnityEngine.Random.InitState(1);
		Host.LoadScene(Runner.Name);
		Host.Run(1);
		Host.LoadScene(Runner.Name);
		Host.Run(15);
		// The first candy of the first drop under DropCandys.
		Transform candy = GameObject.Find("DropCandys").transform.GetChild(0).GetChild(0);
		candy.GetComponent<DropedCandy>().PickUp();
		Host.Run(1.5f);
		Host.Output = Console.Out;
		Assert.DoesNotContain("exception", log.ToString());
		Assert.Equal(candy.GetComponent<SpriteRenderer>().sprite, GameObject.Find("Slot0").GetComponent<Image>().sprite);
	}
}
