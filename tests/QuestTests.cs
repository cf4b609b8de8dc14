/*
 * Follows the welcome quest over three boots on one save folder. Its dialogs are read from
 * /screen, and its state and the Gems from console prints. A second test checks that a console
 * state change reaches the same reward.
 */
using Xunit;

public class QuestTests
{
	[Fact]
	public void TheWelcomeQuestTalksWaitsAcrossARestartRewardsAndQueuesItsCutscene()
	{
		using var game = new HostRun();
		string first = game.Run("/wait 3", "/screen", "/press Next", "/wait 1", "/screen", "/press YesButton", "/wait 1", "quest active info");
		Assert.Contains("Text: FTUE_Dialog_Step_1", first);
		Assert.Contains("Message: FTUE_Dialog_Step_2", first);
		Assert.Contains("[console] Quest_Welcome", first);

		string second = game.Run("/wait 1", "/press StoreButton", "/wait 2", "quest complete info", "inventory info simple");
		Assert.DoesNotContain("FTUE_Dialog_Step_1", second);
		Assert.Contains("[console] Quest_Welcome", second);
		// 115 is measured against the 100 Gems other tests read on a fresh profile.
		Assert.Contains("Gem: 115", second);

		string third = game.Run("/wait 3", "/screen", "/press Next", "/wait 2", "/screen");
		Assert.Contains("Text: FTUE_Dialog_Step_3", third);
		Assert.Contains("Text: FTUE_Dialog_Step_4", third);
	}

	[Fact]
	public void TheConsoleMovesAQuestToItsRewardState()
	{
		using var game = new HostRun();
		// Set State jumps straight to the Reward state, so the same Gem count follows without
		// going through the dialogs.
		string output = game.Run("/press LogButton", "/press Quest System", "/press Progress", "/press Set State",
			"/choose graphName Quest_Welcome", "/choose stateName Reward", "/press Execute", "/wait 1",
			"/focus CommandLine", "quest complete info", "inventory info simple");
		Assert.Contains("[console] Quest_Welcome", output);
		Assert.Contains("Gem: 115", output);
	}
}
