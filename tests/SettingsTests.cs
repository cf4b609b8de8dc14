/*
 * Drives the program through HostRun's input and checks its printed output for save profiles,
 * audio settings and match settings. GemsAfterBoot sends a profile action, waits for the reboot's
 * InitialBoot log and then the mode list, and reads the Gem count from a fresh inventory print.
 * Each wait starts at a recorded output mark, so text from before cannot satisfy it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The settings and save profiles, from the program's start through the host's input.</summary>
public class SettingsTests
{
	/// <summary>The gems the inventory holds once a profile's reboot has brought the main menu back.</summary>
	static int GemsAfterBoot(HostRun game, params string[] lines)
	{
		// Marking before sending means WaitFor only accepts text these lines produced.
		int mark = game.Output.Length;
		game.Send(lines);
		Assert.True(game.WaitFor("Log InitialBoot", 120, mark), game.Output.Substring(mark));
		// Moving the mark onto the boot log makes the next wait find the mode list printed after
		// the reboot, not an earlier one.
		mark = game.Output.IndexOf("Log InitialBoot", mark);
		Assert.True(game.WaitFor("\ngame_mode_classic", 120, mark), game.Output.Substring(mark));
		mark = game.Output.Length;
		game.Send("/focus CommandLine", "inventory info simple");
		Assert.True(game.WaitFor("Gem: ", 60, mark), game.Output.Substring(mark));
		// Only output after the latest mark is parsed, so the first "Gem: " is this print's count.
		return int.Parse(Regex.Match(game.Output.Substring(mark), @"Gem: (\d+)").Groups[1].Value);
	}

	[Fact]
	public void ASecondProfileIsMadeSwitchedToAndSwitchedBackEachKeepingItsOwnInventory()
	{
		using var game = new HostRun();
		game.Start();
		Assert.True(game.WaitFor("[host] context loaded: Main Menu Scene"), game.Output);
		string[] profiles = { "/press Data", "/press Profiles" };
		Assert.Equal(100, GemsAfterBoot(game, "/press LogButton", "/press Data", "/press Profiles", "/press New", "/focus profileName", "second",
			"/choose source New User", "/press Execute"));
		// Taking 40 Gems from the second profile leaves it 60 (100 - 40), while default keeps 100,
		// as the two switches below check.
		game.Send("/press Feature", "/press Inventory", "/press Remove", "/choose ItemId Gem", "/focus Quantiy", "40", "/press Execute");
		Assert.Equal(100, GemsAfterBoot(game, profiles[0], profiles[1], "/press Switch", "/choose profileName default", "/press Execute"));
		Assert.Equal(60, GemsAfterBoot(game, profiles[0], profiles[1], "/press Switch", "/choose profileName second", "/press Execute"));

		// Loading "default" over itself leaves every profile as it is: no reboot, still the second profile.
		int mark = game.Output.Length;
		game.Send(profiles[0], profiles[1], "/press Load", "/choose profileName default", "/press Execute", "/wait 3", "/focus CommandLine", "inventory info simple");
		Assert.True(game.WaitFor("\nGem: ", 60, mark), game.Output.Substring(mark));
		Assert.DoesNotContain("Log InitialBoot", game.Output.Substring(mark));
		Assert.Contains("\nGem: 60", game.Output.Substring(mark));
		game.End();
	}

	/// <summary>The audio sources each /screen printed (music first, then the sound effects' source).</summary>
	static string[] Audio(string output) =>
		output.Split("[screen] scenes:").Skip(1).Select(s => string.Join("|", Regex.Matches(s, @"\[screen\] audio: (.*)").Select(m => m.Groups[1].Value.Trim()))).ToArray();

	[Fact]
	public void MusicAndSoundSwitchOffAndOnAndStaySoAfterARestart()
	{
		using var game = new HostRun();
		// The first run toggles both music and sound, so the second screen shows each source
		// muted.
		var first = Audio(game.Run("/wait 1", "/screen", "/press SettingButton", "/wait 1", "/press MusicButton", "/press SoundButton", "/wait 1", "/screen"));
		Assert.Equal(new[] { "background_music playing|-", "background_music playing muted|- muted" }, first);

		// The same HostRun started again begins muted, showing the settings survived the restart;
		// music is toggled back first, so the middle screen has music unmuted and sound still
		// muted.
		var second = Audio(game.Run("/wait 1", "/screen", "/press SettingButton", "/wait 1", "/press MusicButton", "/wait 1", "/screen", "/press SoundButton", "/wait 1", "/screen"));
		Assert.Equal(new[] { "background_music playing muted|- muted", "background_music playing|- muted", "background_music playing|-" }, second);
	}

	[Fact]
	public void TheNextMatchIsPlayedAtTheDifficultyAndSpeedChosenInTheSettings()
	{
		using var game = new HostRun();
		// Removing the opponent select item lets Play go straight into the match.
		string output = game.Run("/press SettingButton", "/wait 1", "/press Hard", "/press SpeedButton", "/back", "/wait 1",
			"/press LogButton", "/press Feature", "/press Inventory", "/press Remove", "/choose ItemId feature_opponent_select", "/focus Quantiy", "1",
			"/press Execute", "/press LogButton", "/press PlayButton", "/wait 5");
		// The record is searched only from the game scene's load onward.
		int inGame = output.IndexOf("[host] context loaded: Main Game Scene");
		Assert.True(inGame > 0, output);
		// The match's own record at its start: rule set, round, win condition, the AI's difficulty, the speed.
		Assert.Matches(@"\[Crashlytics\] Log \w*: [\d.]+,Classic,1,100 [^,]*,HARD,Fast,", output.Substring(inGame));
	}
}
