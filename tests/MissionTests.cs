using System.Text.RegularExpressions;
using Xunit;

public class MissionTests
{
	[Fact]
	public void ACompletedMissionPaysIntoTheInventoryAndANewOneTakesItsSlotKeptAcrossARestart()
	{
		using var game = new HostRun();
		string first = game.Run("mission info", "mission complete", "mission info",
			"/press SideMissionButton", "/wait 6", "/screen", "/press TouchBlocker", "/wait 1", "inventory info simple");
		var infos = Regex.Matches(first.Replace("\r", ""), @"\[console\] Mission index 0:\n(\w+):.*\nMission index 1:\n(\w+):");
		Assert.True(infos.Count == 2, first);
		string completed = infos[0].Groups[1].Value;
		string kept = infos[0].Groups[2].Value;
		var now = new[] { infos[1].Groups[1].Value, infos[1].Groups[2].Value };
		Assert.DoesNotContain(completed, now);
		Assert.Contains(kept, now);
		Assert.Contains("[screen] Name: " + kept, first);
		int gems = int.Parse(Regex.Match(first, @"Gem: (\d+)").Groups[1].Value);
		Assert.True(gems > 100, first);

		string second = game.Run("mission info", "inventory info simple");
		Assert.Contains(infos[1].Value, second.Replace("\r", ""));
		Assert.Contains("Gem: " + gems, second);
	}
}
