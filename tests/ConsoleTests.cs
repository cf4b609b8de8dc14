/*
 * Drives the game's host program end to end through console lines and checks the text it prints.
 * Each test makes a HostRun, which runs the host on a save folder of its own. Run boots the host,
 * sends every line, closes input and returns all it printed once it exits. Start, Send and WaitFor
 * instead keep one host running across several steps. Lines starting with a slash are host
 * directives such as /press, /focus and /wait; the others are the typed text. Disposing the
 * HostRun kills a host still running and deletes its save folder.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ConsoleTests
{
	[Fact]
	public void TypedCommandsHelpAndTheMenuFormRunThroughTheConsole()
	{
		using var game = new HostRun();
		// The menu form path: /choose sets ItemId to Star and 7 goes into the focused Quantity
		// field, so after Execute the final inventory line must report Star: 7.
		string output = game.Run("help", "help.clear save data", "foo bar",
			"/press LogButton", "/press Feature", "/press Inventory", "/press Add Item",
			"/choose ItemId Star", "/focus Quantity", "7", "/press Execute",
			"/focus CommandLine", "inventory info simple");
		// AppendLine ends each captured line with the platform newline, so carriage returns are
		// stripped before matching text that spans line breaks.
		Assert.Contains("-- List Of Commands --\n", output.Replace("\r", ""));
		Assert.Contains("\nClear Save Data\n", output.Replace("\r", ""));
		Assert.Contains("ClearSaveDataCommand: Clear save data", output);
		Assert.Contains("FooBarCommand is not a valid command.", output);
		Assert.Contains("Star: 7", output);
	}

	[Fact]
	public void ClearSaveDataStartsTheNextRunAsANewPlayer()
	{
		using var game = new HostRun();
		// Both runs share this HostRun's save folder, so the second boot reads whatever clear save
		// data left behind. Start clears the captured output, so next holds only the second run's
		// print.
		game.Run("sub menu gems25", "clear save data");
		string next = game.Run("inventory info simple");
		Assert.Contains("Gem: 100", next);
	}

	[Fact]
	public void TheInfoCommandsAndEchoPrintWhatTheyRead()
	{
		using var game = new HostRun();
		// echo.hello  world carries two spaces, yet the expected echo below has one.
		string output = game.Run("rate me show", "collection info", "collection info d b", "echo.hello  world", "table talk print all",
			"/press LogButton", "/press Feature", "/press Advertisement", "/press Check Available");
		Assert.Contains("[console] Condition: Progress --- Config\nState: NotRateYet\nTotal Session: 10000 --- ", output.Replace("\r", ""));
		Assert.Contains("[console] collection_love: Active 0", output);
		Assert.Contains("collection_item_rose 0/3", output);
		Assert.Contains("[console] [CollectionGroup: Id=collection_love, Type=Crafted", output);
		Assert.Contains("[console] hello world\n", output.Replace("\r", ""));
		Assert.Contains("[console]  ******* Table Talk ******* \n---- Group Normal : Active ----", output.Replace("\r", ""));
		Assert.Contains("[console] Interstitial ad ready: True\nRewarded ad ready: True", output.Replace("\r", ""));
	}

	[Fact]
	public void HelpOfACommandWhoseHelpReadsItsInjectedMembersPrintsIt()
	{
		using var game = new HostRun();
		string output = game.Run("help.profiles new", "help.process to star map node", "help.foo");
		Assert.Contains("[console] ProfilesNewCommand: Active Profile: default", output);
		Assert.Contains("[console] ProcessToStarMapNodeCommand: Please select a Star Map", output);
		Assert.Contains("No help info available! foo is not a valid command.", output);
		// Across all three help lines, no NullReferenceException may appear in the output.
		Assert.DoesNotContain("NullReferenceException", output);
	}

	[Fact]
	public void TheGameResultCommandsEndTheRoundAndTheMatchWithTheScoresTheyName()
	{
		using var game = new HostRun();
		MatchTests.SitDown(game);
		MatchTests.Pass(game);

		// Score round from the menu, and the player's seat shoots the moon on the trick: the round ends with it.
		int mark = game.Output.Length;
		game.Send("/press LogButton", "/press In game", "/press Game result", "/press ScoreRound", "/focus player_1_score", "5",
			"/focus player_2_score", "10", "/focus player_4_score", "11", "/press Execute", "/press LogButton",
			"/focus CommandLine", "shot the moon other");
		MatchTests.Hand(game).ForEach(card => MatchTests.Tap(game, card));
		game.Send("/wait 8", "/screen");
		// WaitFor gives up after 60 seconds or once the host exits; on failure the message shows
		// only the output since mark.
		Assert.True(game.WaitFor("[screen] Title: ROUND_COMPLETE", 60, mark), game.Output.Substring(mark));
		Assert.Contains("SHOOT_THE_MOON:", game.Output.Substring(mark));
		Assert.Contains("[screen] Name: YOU\n[screen] Total: 5\n", game.Output.Substring(mark).Replace("\r", ""));

		// Cleared, the moon is not shot again; win game: the others reach the end score and the player is first.
		mark = game.Output.Length;
		game.Send("/press CloseButton", "/wait 8", "shot the moon clear", "game result win game");
		MatchTests.Pass(game);
		MatchTests.Hand(game).ForEach(card => MatchTests.Tap(game, card));
		game.Send("/wait 8", "/press CloseButton");
		Assert.True(game.WaitFor("context loaded: EndOfMatchScene", 60, mark), game.Output.Substring(mark));
		string end = game.Output.Substring(mark);
		Assert.DoesNotContain("SHOOT_THE_MOON:", end);
		Assert.Contains("FINISH_GAME:", end);
		Assert.Contains("Score=5,110,100,111,,Rank=0,", end);
	}

	[Fact]
	public void GotoEndOfMatchMissionInfoDatabaseAndDealCardDoWhatTheirFormsSay()
	{
		using var game = new HostRun();
		// The welcome greeting answered; the mission database; Go to › End of match with the places typed, then Next;
		// Deal card with the manifest's template; then the free mode is played.
		string[] free = MatchTests.PlayFreeMode;
		MatchTests.SitDown(game, free.Take(4).Concat(new[] { "mission info d b", "inventory info simple", "/press LogButton", "/press Go to",
			"/press End of match", "/focus opponentId_1", "character_cleo", "/focus opponentId_2", "character_morgan", "/focus opponentId_3",
			"character_krodor", "/focus myRank", "1", "/focus opponentRank_2", "2", "/focus opponentRank_3", "3", "/press Execute",
			"/press LogButton", "/wait 10", "/screen", "/focus CommandLine", "inventory info simple", "/press NextButton", "/wait 10",
			"/press LogButton", "/press In game", "/press Deal card", "/focus dealerID", "queen_and_hearts", "/press Execute", "/press LogButton" })
			.Concat(free.Skip(4)).ToArray());
		string output = game.Output.Replace("\r", "");
		Assert.Contains("[console] Mission index 0:", output);
		Assert.Contains("Mission index 3:\n{\n\t\"Name\" : mission_first_place", output);
		Assert.Contains("[screen] Name: Cleo\n[screen] Number: 1\n", output);
		Assert.Contains("[screen] Name: Morgan\n[screen] Number: 3\n", output);
		Assert.Contains("[screen] Name: Krodor\n[screen] Number: 4\n", output);
		Assert.Contains("[screen] Rank: 2\n", output);
		// Collects every line-start Gem count in print order: gems[0] from the first inventory
		// print, gems[1] from the one after End of match. For example, 100 then 110 passes, 100
		// then 109 fails.
		var gems = Regex.Matches(output, @"^Gem: (\d+)", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToList();
		Assert.True(gems[1] >= gems[0] + 10, string.Join(", ", gems));
		Assert.Equal(2, Regex.Matches(output, @"context loaded: Main Menu Scene").Count);

		// The template's cards are the player's, in a full hand; the next deal no longer takes it. A dealerID that
		// names no template deals as usual.
		var hand = MatchTests.Hand(game);
		Assert.Equal(13, hand.Count);
		Assert.Subset(hand.ToHashSet(), new[] { "Q_SPADES", "A_HEARTS", "K_HEARTS", "Q_HEARTS", "J_HEARTS" }.ToHashSet());
		// PlayerPrefs.json lives in this run's save folder, and it must no longer hold the
		// template key once the deal has used it.
		Assert.DoesNotContain("CHEAT_DEALER_TEMPLATE_ID", File.ReadAllText(Path.Combine(game.Saves, "PlayerPrefs.json")));
		MatchTests.Pass(game);
		game.Send("/press LogButton", "/press In game", "/press Deal card", "/focus dealerID", "no_such_template", "/press Execute", "/press LogButton",
			"/focus CommandLine", "game result win round");
		MatchTests.Hand(game).ForEach(card => MatchTests.Tap(game, card));
		game.Send("/wait 8", "/press CloseButton", "/wait 8");
		// no_such_template matches no template, so the hand dealt after the won round must still
		// be a full 13 cards.
		Assert.Equal(13, MatchTests.Hand(game).Count);
	}
}
