/*
 * Checks star map progress over two runs of one HostRun: stars spent on node unlocks, a finished
 * constellation, gem rewards, and later stars going on into the second constellation.
 */
using System.Linq;
using Xunit;

public class StarMapTests
{
	[Fact]
	public void OpeningTheStarMapSpendsTheStarsOnNodesAndRewardsAndFinishesAConstellationKeptAcrossARestart()
	{
		using var game = new HostRun();
		string first = game.Run(Enumerable.Repeat("star map add star", 6).Concat(new[] { "inventory info simple",
			"/press StarMapButton", "/wait 15", "inventory info simple" }).ToArray());
		Assert.Contains("Star: 6", first);
		Assert.Contains("StarMap_OnNodeUnlockFinish: 6", first);
		Assert.DoesNotContain("StarMap_OnNodeUnlockFinish: 7", first);
		Assert.Contains("StarMap_OnCompleteConstellation", first);
		string after = first.Substring(first.LastIndexOf("Gem:"));
		Assert.Contains("Star: 0", after);
		// after starts at the last inventory print; the number after the five-character "Gem: " up
		// to the line end is parsed, so "Gem: 145" gives 145.
		Assert.True(int.Parse(after.Substring(5, after.IndexOfAny(new[] { '\r', '\n' }) - 5)) >= 140, after);

		// Active map with no map named changes none: the next star still goes to the second constellation.
		string second = game.Run("star map active map", "star map add star", "/press StarMapButton", "/wait 10", "/press StarMapBackButton",
			"star map add star", "/press StarMapButton", "/wait 10");
		Assert.Contains("StarMap_OnNodeUnlockFinish: 7", second);
		Assert.Contains("StarMap_ProcessUnlockNode: {\"constellation\":{\"global\":{\"id\":\"constellation_2\"", second);
		Assert.Contains("StarMap_OnNodeUnlockFinish: 8", second);
	}
}
