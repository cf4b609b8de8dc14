using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TheFirstMatchOffersTheTutorialWhosePagesAreTurnedToTheEndThenTheRoundGoesOnToThePass()
	{
		using var game = new HostRun();
		MatchTests.SitDown(game, MatchTests.PlayFreeModeOwning("feature_first_time_play_game"));

		// The round-start offer; its answer that opens the tutorial (tracked as YES) is the one RoundStartAction
		// passes first, which the confirm dialog takes as its no button.
		int mark = game.Output.Length;
		game.Send("/press NoButton", "/wait 1");
		foreach (int page in Enumerable.Range(1, 6))
			game.Send("/screen", page < 6 ? "/press NextButton" : "/press CloseButton");
		game.Send("/wait 8", "/screen");
		Assert.True(game.WaitFor("pass_card_message", 60, mark), game.Output);

		string run = game.Output.Substring(mark);
		Assert.Contains("DEALT_DIALOG_HOW_TO_PLAY_YES", run);
		Assert.Equal("123456", string.Concat(Regex.Matches(run, @"\[screen\] Text: tutorial_step_(\d)").Select(m => m.Groups[1].Value)));
		Assert.Equal(13, MatchTests.Hand(game).Count);
	}
}
