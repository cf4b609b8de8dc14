/*
 * Drives mission slots through the host. One test completes a mission by console and checks that
 * its payment and its replacement survive a restart. The other leaves a match under way and edits
 * the encrypted save so the player must finish first. It then plays the match out and compares
 * each mission's progress before and after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using LanvaTia.App.Core.Data;
using Xunit;

public class MissionTests
{
	[Fact]
	public void ACompletedMissionPaysIntoTheInventoryAndANewOneTakesItsSlotKeptAcrossARestart()
	{
		using var game = new HostRun();
		string first = game.Run("mission info", "mission complete", "mission info",
			"/press SideMissionButton", "/wait 6", "/screen", "/press TouchBlocker", "/wait 1", "inventory info simple");
		// Carriage returns are removed so that the \n in the pattern also matches CRLF output.
		// Each match takes the mission names in slots 0 and 1, once before and once after mission
		// complete.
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

	[Fact]
	public void AWonMatchAdvancesTheWinMissions()
	{
		using var game = new HostRun();
		MatchTests.SitDown(game);
		MatchTests.Pass(game);
		foreach (var card in MatchTests.Hand(game)) MatchTests.Tap(game, card);
		game.End("/wait 8");

		// The match left under way gets a finished round before this one, in its save: 99 for each
		// opponent, 0 for the player, so the player is first when the match ends.
		var crypto = new SimpleCrypto("SIMPLE_CRYPTO_KEY_PLACEHOLDER");
		// The save is decrypted to JSON, changed and encrypted back with the same key before the
		// next boot reads it.
		string save = Path.Combine(game.Saves, "GameData", "Profiles", "default.sav");
		var profile = JsonNode.Parse(crypto.Decrypt(File.ReadAllBytes(save)));
		var match = profile["trickBasedCardGameSaveData"];
		// DeepClone is needed because a System.Text.Json node that already has a parent cannot be
		// added to another array.
		match["previousRounds"].AsArray().Add(match["roundData"].DeepClone());
		foreach (var team in match["roundScore"].AsArray())
			team["scores"].AsArray().Insert(0, team["playerIdxs"][0].GetValue<int>() == 0 ? 0 : 99);
		File.WriteAllBytes(save, crypto.Encrypt(profile.ToJsonString()));

		game.Start();
		Assert.True(game.WaitFor("[host] context loaded: Main Menu Scene"), game.Output);
		game.Send("mission info", "/press PlayButton");
		int eom = MatchTests.PlayToTheEnd(game);
		Assert.True(eom > 0, game.Output);
		string output = game.End("/wait 10", "/press NextButton", "/wait 3", "/focus CommandLine", "mission info");
		Assert.Equal("0", Regex.Matches(output.Substring(0, eom), @"Rank=(\d+),")[^1].Groups[1].Value);

		// Every rolled mission counts this win (MissionConfig: wins, first places, wins in the classic mode):
		// each moves on, or is completed and gives its slot to a new one.
		Dictionary<string, int> Missions(string text) => Regex.Matches(text.Substring(text.IndexOf("Mission index 0:", StringComparison.Ordinal)),
			@"^(?:\[console\] )?(mission_\w+): \S+ (\d+)/\d+", RegexOptions.Multiline).Take(2).ToDictionary(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value));
		var before = Missions(output);
		var after = Missions(output.Substring(eom));
		// A mission absent after the match counts as completed and replaced. One still present
		// must show a higher count, so 0/3 before needs at least 1/3 after.
		Assert.All(before, mission => Assert.True(!after.TryGetValue(mission.Key, out int now) || now > mission.Value, output.Substring(eom)));
	}
}
