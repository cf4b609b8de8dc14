using Xunit;

public class QuestTests
{
	[Fact]
	public void TheWelcomeQuestTalksWaitsAcrossARestartRewardsAndQueuesItsCutscene()
	{
		using var game = new HostRun();
		string first = game.Run("/wait 3", "/screen", "/press Next", "/wait 1", "/screen", "/press YesButton", "/wait 1", "quest active info");
		Assert.Contains("Text: Welcome to the table! Let me show you around.", first);
		Assert.Contains("Message: Open the store to claim your welcome gift.", first);
		Assert.Contains("[console] Quest_Welcome", first);

		string second = game.Run("/wait 1", "/press StoreButton", "/wait 2", "quest complete info", "inventory info simple");
		Assert.DoesNotContain("Welcome to the table!", second);
		Assert.Contains("[console] Quest_Welcome", second);
		Assert.Contains("Gem: 115", second);

		string third = game.Run("/wait 3", "/screen", "/press Next", "/wait 2", "/screen");
		Assert.Contains("Text: You found the store. Well done!", third);
		Assert.Contains("Text: Now show them how Hearts is played.", third);
	}

	[Fact]
	public void TheConsoleMovesAQuestToItsRewardState()
	{
		using var game = new HostRun();
		string output = game.Run("/press LogButton", "/press Quest System", "/press Progress", "/press Set State",
			"/choose graphName Quest_Welcome", "/choose stateName Reward", "/press Execute", "/wait 1",
			"/focus CommandLine", "quest complete info", "inventory info simple");
		Assert.Contains("[console] Quest_Welcome", output);
		Assert.Contains("Gem: 115", output);
	}
}
