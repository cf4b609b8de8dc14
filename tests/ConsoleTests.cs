using Xunit;

public class ConsoleTests
{
	[Fact]
	public void TypedCommandsHelpAndTheMenuFormRunThroughTheConsole()
	{
		using var game = new HostRun();
		string output = game.Run("help", "help.clear save data", "foo bar",
			"/press LogButton", "/press Feature", "/press Inventory", "/press Add Item",
			"/choose ItemId Star", "/focus Quantity", "7", "/press Execute",
			"/focus CommandLine", "inventory info simple");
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
		game.Run("sub menu gems25", "clear save data");
		string next = game.Run("inventory info simple");
		Assert.Contains("Gem: 100", next);
	}

	[Fact]
	public void TheInfoCommandsAndEchoPrintWhatTheyRead()
	{
		using var game = new HostRun();
		string output = game.Run("rate me show", "collection info", "collection info d b", "echo.hello  world",
			"/press LogButton", "/press Feature", "/press Advertisement", "/press Check Available");
		Assert.Contains("[console] Condition: Progress --- Config\nState: NotRateYet\nTotal Session: 10000 --- ", output.Replace("\r", ""));
		Assert.Contains("[console] collection_love: Active 0", output);
		Assert.Contains("collection_item_rose 0/3", output);
		Assert.Contains("[console] [CollectionGroup: Id=collection_love, Type=Crafted", output);
		Assert.Contains("[console] hello world\n", output.Replace("\r", ""));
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
}
