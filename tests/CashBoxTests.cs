/*
 * Runs the cash box scene through Example.Run with a script of commands and checks the text it
 * prints: drag moves a coin from one point to another, show prints the named object, wait advances
 * game time and click presses a point. Steps splits that text by command, so each index picks one
 * command's output, and Pulsing and Count pull tray names and counts out of it.
 */
using System.Linq;
using Xunit;

/// <summary>The cash box scene: trays of 1, 2, 5 and 10 at x -21, -7, 7, 21 (y -14), the centre panel at (0, 3), back at (-31, 17).</summary>
public class CashBoxTests
{
	/// <summary>
	/// Each drags from a tray's x at y -14 onto the centre panel at (0, 3): Pay10 from 21, Pay5
	/// from 7 and Pay2 from -7.
	/// </summary>
	const string Pay10 = "drag 21 -14 0 3;", Pay5 = "drag 7 -14 0 3;", Pay2 = "drag -7 -14 0 3;";

	/// <summary>What each command printed: [0] is the scene's start, [k] the k-th command's echo and lines.</summary>
	static string[] Steps(string args, string commands) { return Example.Run(args, commands).Split("\n> "); }

	/// <summary>The trays of a show whose scale is not the resting 0.8.</summary>
	static string Pulsing(string show)
	{
		// Keeps each line naming a tray sprite whose scale is not 0.8 and returns its first word,
		// the object's name, comma-joined.
		return string.Join(",", show.Split('\n').Where(l => l.Contains("sprite=tray") && !l.EndsWith("scale=0.8"))
			.Select(l => l.Trim().Split(' ')[0]));
	}

	/// <summary>
	/// Splitting yields one more piece than there are non-overlapping matches, so "a-b-a" split by
	/// "a" gives three pieces and a count of 2.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	[Fact]
	public void ADraggedCoinLandsOnThePanelAndOneDroppedElsewhereGoesBackToItsTray()
	{
		string[] o = Steps("cashbox price=17 seed=1", Pay2 + "drag -21 -14 -25 12;show CentrePanel;show Tray1;show TextPanel");
		Assert.Contains("  Coin2 (", o[3]);
		Assert.Equal(3, Count(o[4], "Coin1 (-2"));
		Assert.Contains("Total (-4, 15) text=\"2\"", o[5]);
		Assert.Contains("Sign (0, 15) text=\"<\"", o[5]);
	}

	[Fact]
	public void PayingExactlyShowsEqualsAndWellDoneThenRidesOn()
	{
		string[] o = Steps("cashbox price=17 seed=1", Pay10 + Pay5 + Pay2 + "show TextPanel;wait 1;show WellDone;wait 2");
		Assert.Contains("sound: well_done", o[3]);
		Assert.Contains("TextPanel (0, 15) sprite=text_panel color=0,1,0", o[4]);
		Assert.Contains("Total (-4, 15) text=\"17\"", o[4]);
		Assert.Contains("Sign (0, 15) text=\"=\"", o[4]);
		Assert.Matches("alpha=0\\.[1-9]", o[6]);
		Assert.Contains("scene: ride_from_shop", o[7]);
	}

	[Fact]
	public void PayingTooMuchBringsChangeBackCoinByCoinThenRidesOn()
	{
		// 20 for 17: a 2 comes back, then a 1.
		string[] o = Steps("cashbox price=17 seed=1", Pay10 + Pay5 + Pay5 + "show TextPanel;wait 1.1;show Trays;show Total;wait 1.1;show TextPanel;wait 3");
		Assert.Contains("TextPanel (0, 15) sprite=text_panel color=1,0,0", o[4]);
		Assert.Contains("Total (-4, 15) text=\"20\"", o[4]);
		Assert.Contains("Sign (0, 15) text=\">\"", o[4]);
		// o[6] comes 1.1 s after the total is shown, when the 2 is already back on its tray but
		// the 1 is not; o[7] shows the total down from 20 to 18.
		Assert.Contains("Coin2(Clone) (-7, -14)", o[6]);
		Assert.DoesNotContain("Coin1(Clone) (-21, -14)", o[6]);
		Assert.Contains("text=\"18\"", o[7]);
		Assert.Contains("TextPanel (0, 15) sprite=text_panel color=0,1,0", o[9]);
		Assert.Contains("Total (-4, 15) text=\"17\"", o[9]);
		Assert.Contains("Sign (0, 15) text=\"=\"", o[9]);
		Assert.Contains("scene: ride_from_shop", o[10]);
	}

	[Fact]
	public void WhilePayingTheTrayOfTheLargestCoinThatFitsTheGapPulses()
	{
		// 17 - 10 = 7: the 5 tray.
		Assert.Equal("Tray5", Pulsing(Steps("cashbox price=17 seed=1", Pay10 + "wait 3.1;show Trays")[3]));
	}

	[Theory]
	[InlineData(10, "Tray10")]
	[InlineData(4, "Tray2")]
	[InlineData(1, "Tray1")]
	public void EachGapPulsesTheTrayOfTheLargestCoinThatFits(int gap, string tray)
	{
		// Nothing is paid, so the gap is the whole price, and o[2] is the show after waiting 3.5.
		Assert.Equal(tray, Pulsing(Steps("cashbox price=" + gap, "wait 3.5;show Trays")[2]));
	}

	[Fact]
	public void ChangeIsSplitIntoTheLargestCoinsThatFit()
	{
		// Price 1 paid with a 10: 9 comes back as 5, 2, 2.
		string trays = Steps("cashbox price=1 seed=1", Pay10 + "wait 3.3;show Trays")[3];
		Assert.Equal(1, Count(trays, "Coin5(Clone)"));
		Assert.Equal(2, Count(trays, "Coin2(Clone)"));
		Assert.Equal(0, Count(trays, "Coin1(Clone)"));
	}

	[Fact]
	public void BackGoesToTheMainMenu()
	{
		Assert.Contains("scene: MainMenu", Steps("cashbox price=17", "click -31 17")[1]);
	}
}
