using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MatchTests
{
	const string InGame = "[host] context loaded: Main Game Scene";

	static List<string> Hand(HostRun game)
	{
		int mark = game.Output.Length;
		game.Send("print player hand index");
		Assert.True(game.WaitFor("Player 0's hand", 60, mark), game.Output);
		string line = game.Output.Substring(game.Output.IndexOf("Player 0's hand", mark, StringComparison.Ordinal)).Split('\n')[0];
		return Regex.Matches(line, @"\(([^)]+)\)").Select(m => m.Groups[1].Value).ToList();
	}

	static void Tap(HostRun game, string card) => game.Send("/tap " + card, "/tap " + card, "/wait 0.4");

	[Fact]
	public void AWholeMatchIsPlayedByTappingCardsAndTheScoresAddUp()
	{
		using var game = new HostRun();
		game.Start();
		Assert.True(game.WaitFor("[host] context loaded: Main Menu Scene"), game.Output);
		game.Send("goto in game");
		Assert.True(game.WaitFor(InGame), game.Output);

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

		// The rest of the match: each turn the cards in hand are tapped; the game plays the first legal one.
		var end = DateTime.UtcNow.AddMinutes(8);
		while (!game.Output.Contains("EndOfMatchScene") && DateTime.UtcNow < end)
		{
			foreach (var card in Hand(game)) Tap(game, card);
			int mark = game.Output.Length;
			game.Send("/press PassButton", "/screen", "/press CloseButton", "/wait 2");
			game.WaitFor("[screen] scenes", 60, mark);
		}
		Assert.Contains("EndOfMatchScene", game.Output);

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
}
