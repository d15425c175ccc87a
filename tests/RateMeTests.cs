/*
 * Checks the rating prompt in Russian and German. The prompt text follows the device language, and
 * a star tap lights the stars up to it while the rest stay at alpha 0.39. Four stars open the
 * store page and two do not, and within a second the prompt is gone.
 */
using Xunit;

public class RateMeTests
{
	[Fact]
	public void PromptSpeaksTheDeviceLanguageAndAStarAnswersIt()
	{
		string ru = Example.Run("RateMeScene language=Russian", "call Star4 OnPointerDown;show RateMe;wait 1;show RateMe");
		Assert.Contains("RateText (0, 1) text=\"Вам нравится игра? Оцените её!\"\n", ru);
		Assert.Contains("url: market://details?id=com.sample.halloween.shop\n", ru);
		Assert.Contains("  Star1 (-2, -0.5) sprite=star\n  Star2 (-1, -0.5) sprite=star\n  Star3 (0, -0.5) sprite=star\n"
			+ "  Star4 (1, -0.5) sprite=star\n  Star5 (2, -0.5) sprite=star alpha=0.39\n", ru);
		Assert.EndsWith("> show RateMe\nno active object RateMe\n", ru);
		string de = Example.Run("RateMeScene language=German", "call Star2 OnPointerDown;show RateMe;wait 1;show RateMe");
		Assert.Contains("RateText (0, 1) text=\"Do you like the game? Rate it!\"\n", de);
		Assert.DoesNotContain("url:", de);
		Assert.Contains("  Star2 (-1, -0.5) sprite=star\n  Star3 (0, -0.5) sprite=star alpha=0.39\n", de);
		Assert.EndsWith("> show RateMe\nno active object RateMe\n", de);
	}
}
