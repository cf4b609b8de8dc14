using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The opponents' table talk from the program's start.</summary>
public class TableTalkTests
{
	[Fact]
	public void AtARoundsEndEachOpponentSaysItsRoundCompletedLine()
	{
		using var game = new HostRun();
		MatchTests.SitDown(game);
		MatchTests.Pass(game);
		// The first round's cards are tapped with the screen read after each (a line shows for 2 s), until a few reads
		// of the round's scoreboard (four totals each).
		var roundLine = new Regex(@"_tableTalkText: Normal_\w+_round_(positive|negative)_1");
		var end = DateTime.UtcNow.AddMinutes(4);
		while (!roundLine.IsMatch(game.Output) && Regex.Matches(game.Output, @"\[screen\] Total:").Count < 20 && DateTime.UtcNow < end)
		{
			foreach (var card in MatchTests.Hand(game))
			{
				MatchTests.Tap(game, card);
				game.Send("/screen");
			}
			int mark = game.Output.Length;
			game.Send("/wait 0.5", "/screen");
			game.WaitFor("[screen] scenes", 60, mark);
		}
		string screen = game.Output.Split("[screen] scenes").FirstOrDefault(roundLine.IsMatch) ?? "";
		Assert.Equal(3, roundLine.Matches(screen).Count);
	}
}
