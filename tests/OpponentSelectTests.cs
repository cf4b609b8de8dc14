using System.Text.RegularExpressions;
using Xunit;

public class OpponentSelectTests
{
	[Fact]
	public void OpponentsAreSpunLockedAndRespunForTheirCostThenPlayed()
	{
		using var game = new HostRun();
		string output = game.Run("/press PlayButton", "/wait 6", "/press BackButton", "/wait 1", "/press PlayButton", "/wait 2",
			"/press SpinButton", "/wait 12", "/press Lock1", "/press Lock3", "/wait 1", "/screen",
			"/press SpinButton", "/wait 8", "/press LogButton", "/focus CommandLine", "inventory info simple", "/press LogButton",
			// Too few Gems for the respin: the not-enough-currency dialog, nothing taken.
			"/press LogButton", "/press Feature", "/press Inventory", "/press Remove", "/choose ItemId Gem", "/focus Quantiy", "80",
			"/press Execute", "/press LogButton", "/press SpinButton", "/wait 3", "/screen", "/press CloseButton", "/wait 2",
			"/press FightButton", "/wait 5", "/press LogButton", "/focus CommandLine", "inventory info simple");
		// The first spin is free and fills the three slots; two locks make the respin cost 15 Gems.
		string screen = output.Substring(output.IndexOf("[screen] scenes"));
		Assert.Equal(3, Regex.Matches(screen.Substring(0, screen.IndexOf("[screen] scenes", 1)), @"\[screen\] Text: (Krodor|Bearcules|Cleo|Morgan)\n").Count);
		Assert.Contains("[screen] Cost: 15", output);
		Assert.Contains("Gem: 85", output);
		Assert.Contains("button: MoreOptionsButton", output);
		Assert.Contains("Gem: 5", output);
		Assert.Contains("[host] context loaded: Main Game Scene", output);
	}
}
