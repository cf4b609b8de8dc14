using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The match's paid offers from the program's start.</summary>
public class OffersTests
{
	/// <summary>Plays the free mode owning the reshuffle, reads the hand at 2 s (the offer shows about 3 s into the round
	/// and runs out after ReshuffleData.Time, 5 s), answers with the button, then reads the hand and the Gems again.</summary>
	static (string before, string after, int[] gems) Reshuffle(string button)
	{
		using var game = new HostRun();
		MatchTests.SitDown(game, MatchTests.PlayFreeModeOwning("feature_reshuffle").Prepend("inventory info simple").Concat(new[] { "/wait 2", "print player hand index",
			"/press " + button, "/wait 3", "print player hand index", "inventory info simple" }).ToArray());
		string output = game.End();
		int answered = output.IndexOf("\"reshuffled\":", StringComparison.Ordinal);
		Assert.True(answered > 0, output);
		string[] Hands(string text) => text.Split('\n').Where(l => l.Contains("Player 0's hand")).Select(l => l.Trim()).ToArray();
		return (Hands(output.Substring(0, answered))[^1], Hands(output.Substring(answered))[0],
			Regex.Matches(output, @"^Gem: (\d+)", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToArray());
	}

	[Fact]
	public void TheReshuffleOfferAtRoundStartChargesItsCostAndDealsANewHandAndDeclinedChargesNothing()
	{
		// ReshuffleData.Cost: 5 Gems.
		var accepted = Reshuffle("ReshuffleButton");
		Assert.NotEqual(accepted.before, accepted.after);
		Assert.Equal(new[] { 100, 95 }, accepted.gems);

		var declined = Reshuffle("CloseButton");
		Assert.Equal(declined.before, declined.after);
		Assert.Equal(new[] { 100, 100 }, declined.gems);
	}
}
