/*
 * These tests drive the game through HostRun with scripted console lines and UI actions, then
 * search the captured output for MoPub ad lines, inventory counts and session counters. Tests that
 * need the analytics collector start a GameServer on a free port with HostRun.Data, point the game
 * at its address, and stop it in finally even when an assertion fails. The xUnit collection
 * "GameServer" keeps these tests from running in parallel with other tests in that collection.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using GameServerStandIn;
using Xunit;

/// <summary>Ads and analytics from the program's start.</summary>
[Collection("GameServer")]
public class AdsTests
{
	/// <summary>
	/// This is the host's log line for the main menu scene loading. The second run of the
	/// interstitial test uses it to show it reached the menu.
	/// </summary>
	const string MainMenu = "[host] context loaded: Main Menu Scene";

	[Fact]
	public void ARewardedAdFromTheStorePaysOutAndAddsAdPlaySessions()
	{
		using var game = new HostRun();
		string output = game.Run("watch ad.info", "inventory info simple",
			"/press StoreButton", "/wait 1", "/press store_free_gems", "/wait 3", "inventory info simple", "watch ad.info");
		Assert.Contains("[MoPub] show rewarded video store_watch_ad", output);
		// This gathers the count from both "inventory info simple" outputs and needs exactly two,
		// the second larger. For example, Gem: 10 then Gem: 15 passes, so the rewarded ad must
		// have paid gems.
		var gems = Regex.Matches(output, @"Gem: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.True(gems.Length == 2 && gems[1] > gems[0], output);
		// Group 1 is the current session count, read before and after the ad. The second value
		// must exceed the first.
		var sessions = Regex.Matches(output, @"Session current (\d+) reward session (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.True(sessions.Length == 2 && sessions[1] > sessions[0], output);
	}

	[Fact]
	public void TheModePaidByAdStartsItsMatchOnlyFromTheRewardedAd()
	{
		using var game = new HostRun();
		string output = game.Run("/press PreviousMode", "/wait 1", "/press PlayButton", "/wait 3",
			"/press SpinButton", "/wait 8", "/press FightButton", "/wait 5");
		// The match must start only after the ad. The ad must be shown before it finishes, and the
		// main game scene must load after the finish line.
		int finished = output.IndexOf("[MoPub] finished play_game_ad");
		Assert.True(finished > 0 && output.IndexOf("[MoPub] show rewarded video play_game_ad") < finished, output);
		Assert.True(output.IndexOf("[host] context loaded: Main Game Scene") > finished, output);
	}

	[Fact]
	public void PastTheDailyQuotaPlayShowsARewardedAdWhoseRewardOpensPlayAgain()
	{
		using var game = new HostRun();
		string output = game.Run("watch ad.show", "/press PlayButton", "/wait 3", "watch ad.info", "/screen",
			"/press PlayButton", "/wait 2", "/screen");
		Assert.Contains("[MoPub] show rewarded video play_game_ad", output);
		Assert.Contains("Session current 3 ", output);
		// Piece 1 is the text after the first /screen, taken after Play past the quota, and must
		// lack the spin button. Piece 2 follows the second Play press after the ad and must show
		// it.
		var screens = output.Split("[screen] scenes");
		Assert.DoesNotContain("button: SpinButton", screens[1]);
		Assert.Contains("button: SpinButton", screens[2]);
	}

	[Fact]
	public void TheMainMenuInterstitialShowsUntilAdsAreRemovedAndTheTrackersEventsReachTheCollector()
	{
		// The collector starts before the game so that game.Start(address) can point the game at
		// it.
		string address = GameServer.Start(HostRun.Data, HostRun.FreePort());
		try
		{
			using var game = new HostRun();
			// The first run waits for the interstitial, then adds one remove_advertise item
			// through the log panel's inventory command and checks the count.
			string first = game.Start(address).End("/wait 5",
				"/press LogButton", "/press Feature", "/press Inventory", "/press Add Item",
				"/choose ItemId remove_advertise", "/focus Quantity", "1", "/press Execute", "/focus CommandLine", "inventory info simple");
			Assert.Contains("[MoPub] show interstitial main_menu", first);
			Assert.Contains("remove_advertise: 1", first);
			Assert.Contains(GameServer.AnalyticsBatches, batch => batch.Contains("\"n\":\"dost\"") && batch.Contains("LocalizationNode"));

			// This starts the same HostRun again. With the item owned, the menu must load without
			// any interstitial.
			string second = game.Start(address).End("/wait 5", "inventory info simple");
			Assert.Contains(MainMenu, second);
			Assert.DoesNotContain("[MoPub] show interstitial", second);
		}
		finally
		{
			GameServer.Stop();
		}
	}

	[Fact]
	public void APlayedMatchsEventsReachTheCollectorInTheBatchSentWhenTheGameGoesToTheBackground()
	{
		string address = GameServer.Start(HostRun.Data, HostRun.FreePort());
		try
		{
			using var game = new HostRun();
			// The MatchTests helpers sit down at a match against this server, pass, then tap every
			// card in the hand.
			MatchTests.SitDown(game, serverAddress: address);
			MatchTests.Pass(game);
			foreach (var card in MatchTests.Hand(game)) MatchTests.Tap(game, card);
			game.Send("/wait 3", "/pause");
			// The match's start ("ms") and the player's card ("cp") go out at the latest with the session's end.
			var end = DateTime.UtcNow.AddSeconds(30);
			while (!string.Join("\n", GameServer.AnalyticsBatches).Contains("\"n\":\"cp\"") && DateTime.UtcNow < end) Thread.Sleep(200);
			string batches = string.Join("\n", GameServer.AnalyticsBatches);
			Assert.Contains("\"n\":\"ms\"", batches);
			Assert.Contains("\"n\":\"cp\"", batches);
			// This resumes from the pause and ends the run.
			game.End("/resume");
		}
		finally
		{
			GameServer.Stop();
		}
	}
}
