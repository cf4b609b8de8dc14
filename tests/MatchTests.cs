using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MatchTests
{
	const string InGame = "[host] context loaded: Main Game Scene";
	const string MainMenu = "[host] context loaded: Main Menu Scene";

	/// <summary>The main menu's Play on the free mode, for a player without the opponent select screen.</summary>
	// First the welcome quest's greeting is answered, as a player does before sitting down at the table.
	internal static readonly string[] PlayFreeMode = { "/wait 3", "/press Next", "/wait 1", "/press YesButton", "/press LogButton", "/press Feature", "/press Inventory", "/press Remove",
		"/choose ItemId feature_opponent_select", "/focus Quantiy", "1", "/press Execute", "/press LogButton", "/press PlayButton" };

	/// <summary>The free mode for a player who owns the feature item too, added through the console's Add Item.</summary>
	internal static string[] PlayFreeModeOwning(string item) => PlayFreeMode.SkipLast(2)
		.Concat(new[] { "/press Add Item", "/choose ItemId " + item, "/focus Quantity", "1", "/press Execute" }).Concat(PlayFreeMode.TakeLast(2)).ToArray();

	/// <summary>The same for the mode paid by a watched ad, which adds a bundle to every finished match.</summary>
	static readonly string[] PlayAdMode = PlayFreeMode.SkipLast(1).Concat(new[] { "/press PreviousMode", "/wait 1", "/press PlayButton" }).ToArray();

	internal static List<string> Hand(HostRun game)
	{
		int mark = game.Output.Length;
		game.Send("print player hand index");
		Assert.True(game.WaitFor("Player 0's hand", 60, mark), game.Output);
		string line = game.Output.Substring(game.Output.IndexOf("Player 0's hand", mark, StringComparison.Ordinal)).Split('\n')[0];
		return Regex.Matches(line, @"\(([^)]+)\)").Select(m => m.Groups[1].Value).ToList();
	}

	/// <summary>Boots, plays the free mode from the main menu and waits for the deal.</summary>
	internal static void SitDown(HostRun game, string[] play = null, string serverAddress = null)
	{
		game.Start(serverAddress);
		Assert.True(game.WaitFor(MainMenu), game.Output);
		game.Send(play ?? PlayFreeMode);
		Assert.True(game.WaitFor(InGame), game.Output);
		game.Send("/wait 8");
	}

	/// <summary>Plays the rest of the match: each turn the cards in hand are tapped (the game plays the first legal one),
	/// the pass made and the scoreboard closed. Returns where the end-of-match scene's load stands in the output, -1
	/// when it is not reached within 8 minutes.</summary>
	internal static int PlayToTheEnd(HostRun game)
	{
		var end = DateTime.UtcNow.AddMinutes(8);
		while (!game.Output.Contains("context loaded: EndOfMatchScene") && DateTime.UtcNow < end)
		{
			foreach (var card in Hand(game)) Tap(game, card);
			int mark = game.Output.Length;
			game.Send("/press PassButton", "/screen", "/press CloseButton", "/wait 2");
			game.WaitFor("[screen] scenes", 60, mark);
		}
		return game.Output.IndexOf("context loaded: EndOfMatchScene", StringComparison.Ordinal);
	}

	internal static void Tap(HostRun game, string card) => game.Send("/tap " + card, "/tap " + card, "/wait 0.4");

	/// <summary>Passes the last three cards of the hand.</summary>
	internal static void Pass(HostRun game)
	{
		Hand(game).Skip(10).ToList().ForEach(card => Tap(game, card));
		game.Send("/press PassButton", "/wait 8");
	}

	[Fact]
	public void AWholeMatchIsPlayedByTappingCardsAndTheScoresAddUp()
	{
		using var game = new HostRun();
		SitDown(game);

		// The pass: three cards chosen by tapping each twice, then Pass; the hand keeps 13 cards.
		var hand = Hand(game);
		Assert.Equal(13, hand.Count);
		var passed = hand.Skip(10).ToList();
		passed.ForEach(card => Tap(game, card));
		game.Send("/press PassButton", "/wait 8");
		hand = Hand(game);
		Assert.Equal(13, hand.Count);
		Assert.True(passed.Count(hand.Contains) < 3, string.Join(",", hand));

		// First trick: 2♣ leads and clubs must be followed, so another card is refused.
		bool clubs = hand.Any(c => c.EndsWith("_CLUBS"));
		if (clubs)
		{
			string legal = hand.Contains("2_CLUBS") ? "2_CLUBS" : hand.First(c => c.EndsWith("_CLUBS"));
			string illegal = hand.Last(c => c != legal && (legal == "2_CLUBS" || !c.EndsWith("_CLUBS")));
			Tap(game, illegal);
			game.Send("/wait 2");
			Assert.Contains(illegal, Hand(game));
			Tap(game, legal);
			game.Send("/wait 2");
			Assert.DoesNotContain(legal, Hand(game));
		}

		int eom = PlayToTheEnd(game);
		Assert.Contains("context loaded: EndOfMatchScene", game.Output);
		// The end of the game reaches the ads: the post-match interstitial.
		Assert.Contains("[MoPub] show interstitial post_match", game.Output);

		// The end of the match: each opponent's rank and the player's medal, the rewards; Next goes back to the menu.
		game.Send("/wait 10", "/screen");
		Assert.True(game.WaitFor("[screen] Rank:", 60, eom), game.Output.Substring(eom));
		string result = game.Output.Substring(eom);
		Assert.Equal(3, Regex.Matches(result, @"\[screen\] Number: [1-4]").Count);
		Assert.Contains("[screen] Message: Reward_Rank_1", result);

		// The results scoreboard comes from its bundle: the scoreboard button shows each player's final total,
		// the player's beside "YOU".
		int mark = game.Output.Length;
		game.Send("/press ScoreboardButton", "/wait 2", "/screen", "/press CloseButton");
		Assert.True(game.WaitFor("[screen] button: CloseButton", 60, mark), game.Output.Substring(mark));
		string results = game.Output.Substring(mark);
		var scores = Regex.Matches(game.Output, @"Score=(-?\d+),(-?\d+),(-?\d+),(-?\d+),")[^1].Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToList();
		var shown = Regex.Matches(results, @"\[screen\] Total: (-?\d+)").Select(m => int.Parse(m.Groups[1].Value));
		Assert.Equal(scores.OrderBy(s => s), shown.OrderBy(s => s));
		Assert.Equal(scores[0], int.Parse(Regex.Match(results, @"\[screen\] Name: YOU\s+\[screen\] Total: (-?\d+)").Groups[1].Value));
		game.Send("/press NextButton");
		Assert.True(game.WaitFor(MainMenu, 60, eom), game.Output.Substring(eom));
		// So does the background: from the match's end back to the menu, nothing fails.
		string finish = game.Output.Substring(game.Output.IndexOf("[MoPub] show interstitial post_match", StringComparison.Ordinal));
		Assert.DoesNotContain("Error: ", finish);
		Assert.DoesNotContain("Exception: ", finish);

		// The scoreboard after each round: the totals grow by 26 (78 when the moon is shot), and the match
		// ends when one reaches 100.
		var rounds = new List<int[]>();
		foreach (Match board in Regex.Matches(game.Output, @"(\[screen\] Total: (\d+)\s+(?:\[screen\] Name: .*\s+)?){4}"))
		{
			var totals = Regex.Matches(board.Value, @"Total: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
			if (rounds.Count == 0 || !rounds[^1].SequenceEqual(totals)) rounds.Add(totals);
		}
		Assert.NotEmpty(rounds);
		int previous = 0;
		foreach (var totals in rounds)
		{
			int gained = totals.Sum() - previous;
			Assert.True(gained == 26 || gained == 78, $"round gained {gained}: {string.Join(",", totals)}");
			previous = totals.Sum();
		}
		Assert.True(rounds[^1].Max() >= 100, string.Join(",", rounds[^1]));
		Assert.True(rounds.Take(rounds.Count - 1).All(t => t.Max() < 100));
		Console.WriteLine("final scores: " + string.Join(", ", rounds[^1]));
	}

	[Fact]
	public void AMatchLeftInTheMiddleResumesAtTheSameTrick()
	{
		using var game = new HostRun();
		SitDown(game);
		Pass(game);
		for (int turn = 0; turn < 3; turn++)
		{
			foreach (var card in Hand(game)) Tap(game, card);
			game.Send("/wait 8");
		}
		var left = Hand(game);
		Assert.InRange(left.Count, 1, 12);
		game.End();

		game.Start();
		Assert.True(game.WaitFor(MainMenu), game.Output);
		game.Send("/press PlayButton");
		Assert.True(game.WaitFor(InGame), game.Output);
		game.Send("/wait 3");
		Assert.Equal(left, Hand(game));
		foreach (var card in left) Tap(game, card);
		game.Send("/wait 8");
		Assert.InRange(Hand(game).Count, 0, left.Count - 1);
		game.End();
	}

	[Fact]
	public void ALowerDetailLevelSwitchesTheTablesParticlesAndAnimationsOffAndTheDefaultBackOn()
	{
		using var game = new HostRun();
		SitDown(game);
		var screens = game.End("lod low", "/screen", "lod defaul", "/screen").Split("[screen] scenes").Skip(1).ToArray();
		Assert.DoesNotContain("[screen] particles: Particle", screens[0]);
		Assert.DoesNotContain("[screen] animation: Spine", screens[0]);
		foreach (var shown in new[] { "particles: ParticleMedium", "particles: ParticleLow", "animation: SpineMedium", "animation: SpineLow" })
			Assert.Contains("[screen] " + shown, screens[1]);
	}

	[Fact]
	public void TheConsolesSimulationPlaysMatchesBetweenComputerSeats()
	{
		using var game = new HostRun();
		string output = game.Run("/press LogButton", "/press System", "/press AI Simulation", "/press Manifest Lv",
			"/choose gameMode game_mode_classic", "/focus numberGame", "2",
			"/choose AI_0_Level 1", "/choose AI_1_Level 2", "/choose AI_2_Level 3", "/choose AI_3_Level 1", "/press Execute", "/wait 120");
		var matches = Regex.Matches(output, @"Simulation (\d)/2:(?: AI \d: (\d+) pts, rank (\d);){4}");
		Assert.Equal(2, matches.Count);
		foreach (Match match in matches)
		{
			var scores = match.Groups[2].Captures.Select(c => int.Parse(c.Value)).ToList();
			Assert.True(scores.Max() >= 100, match.Value);
			Assert.True(scores.Sum() % 26 == 0, match.Value);
		}
		Assert.Contains("AI 3 (level 1): 1st", output);
	}

	[Fact]
	public void APaidModeTakesItsCost()
	{
		using var game = new HostRun();
		string paid = game.Run(PlayFreeMode.Take(PlayFreeMode.Length - 1).Concat(new[] { "/press NextMode", "/wait 1", "/press PlayButton", "/wait 5",
			"/focus CommandLine", "inventory info simple" }).ToArray());
		Assert.Contains(InGame, paid);
		Assert.Contains("Gem: 90", paid);
	}

	[Fact]
	public void AFinishedMatchPaysItsRewardsCountsForTheRateMeDialogAndAFirstPlaceForTheWinMissions()
	{
		using var game = new HostRun();
		SitDown(game, PlayAdMode.Prepend("inventory info simple").ToArray());
		int eom = PlayToTheEnd(game);
		Assert.True(eom > 0, game.Output);
		game.Send("/wait 10", "/screen", "/press NextButton");
		Assert.True(game.WaitFor(MainMenu, 60, eom), game.Output.Substring(eom));
		game.Send("/wait 1", "/screen", "/press NoThanksButton", "/wait 1", "/screen", "/focus CommandLine", "mission info", "inventory info simple");
		string output = game.End();

		// The rewards shown are in the inventory: the mode's bundle (a Star) whatever the place, and the
		// Gems of the rank reward for 1st (30) or 2nd (10).
		int rank = int.Parse(Regex.Matches(output.Substring(0, eom), @"Rank=(\d+),")[^1].Groups[1].Value);
		Assert.Contains("[screen] Message: Reward_Match_Played", output.Substring(eom));
		int Count(string text, string item) => Regex.Matches(text, @"^" + item + @": (\d+)", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).LastOrDefault();
		int Gained(string item) => Count(output.Substring(eom), item) - Count(output.Substring(0, output.IndexOf(InGame, StringComparison.Ordinal)), item);
		Assert.True(Gained("Star") >= 1, output.Substring(eom));
		Assert.True(Gained("Gem") >= (rank == 0 ? 30 : rank == 1 ? 10 : 0), $"rank {rank}\n{output.Substring(eom)}");

		// RateMeConfig: after 1 game, finished 1st or 2nd (a tie counts against the player).
		var scores = Regex.Matches(output.Substring(0, eom), @"Score=(-?\d+),(-?\d+),(-?\d+),(-?\d+),")[^1].Groups.Values.Skip(1).Select(g => int.Parse(g.Value)).ToList();
		int place = 4 - scores.Skip(1).Count(other => other >= scores[0]);
		var screens = output.Substring(eom).Split("[screen] scenes:").Skip(1).ToArray();
		Assert.Equal(place <= 2, screens[^2].Contains("button: RateButton"));
		Assert.DoesNotContain("button: RateButton", screens[^1]);

		// The win missions (MissionConfig) count only a first place: rank 0 in the end of game's record. A mission
		// that reaches its target is paid on the way back to the menu ("smc") and replaced by one at 0, so it counts too.
		bool first = rank == 0;
		string missions = output.Substring(output.LastIndexOf("Mission index 0:", StringComparison.Ordinal));
		int progress = Regex.Matches(missions, @"^(?:\[console\] )?mission_\w+: \S+ (\d+)/\d+", RegexOptions.Multiline).Take(2).Sum(m => int.Parse(m.Groups[1].Value))
			+ Regex.Matches(output.Substring(eom), @"\[Firebase\] LogEvent smc ").Count;
		Assert.True(first ? progress > 0 : progress == 0, $"first place: {first}, progress: {progress}\n{missions}");
	}
}
