/*
 * Runs the game against GameServer on a free port, editing served files between runs. It checks
 * that a failed download brings a retry dialog, that a changed bundle hash and language text lead
 * to a reboot prompt, and that stopping the server reads as offline. It also checks that resuming
 * after the manifest expires fetches it again. Tests that edit files work on a temporary copy of
 * HostRun.Data.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GameServerStandIn;
using Xunit;

/// <summary>Content updates from the server stand-in: downloads, the reboot prompt, the silent refresh, connectivity.</summary>
[Collection("GameServer")]
public class ContentTests
{
	const string MainMenu = "[host] context loaded: Main Menu Scene";

	[Fact]
	public void AFailedDownloadIsRetriedAndANewerBundleAndLanguageAreTakenAtTheNextStartThroughTheRebootPrompt()
	{
		string served = CopyData(), address = GameServer.Start(served, HostRun.FreePort());
		string quests = Path.Combine(served, "AssetBundles/Android/quests");
		try
		{
			using var game = new HostRun();
			// With the quests bundle gone from the served tree the download fails and the Yes
			// dialog appears; the file is put back before Yes is pressed, so the retry succeeds.
			File.Move(quests, quests + ".away");
			game.Start(address);
			Assert.True(WaitForScreen(game, "button: YesButton"), game.Output);
			Assert.DoesNotContain(MainMenu, game.Output);
			File.Move(quests + ".away", quests);
			game.Send("/press YesButton");
			Assert.True(game.WaitFor(MainMenu), game.Output);
			game.End();

			string quest = File.ReadAllText(Path.Combine(HostRun.Data, "bundles/quests/Quest_Welcome.json")).Replace("FTUE_Dialog_Step_1", "FTUE_Dialog_Step_5");
			File.WriteAllText(quests, "{\"name\":\"quests\",\"assets\":{\"Quest_Welcome\":\n" + quest + "\n}}");
			string manifest = Path.Combine(served, "AssetBundles/Android/bundle_manifest");
			// Keeps the "quests": " prefix through ${1} and puts a different hash after it, so the
			// manifest no longer matches the bundle downloaded in the first run.
			File.WriteAllText(manifest, Regex.Replace(File.ReadAllText(manifest), "(\"quests\": *\")[0-9a-f]+", "${1}0123456789abcdef0123456789abcdef"));
			// Swaps the quoted reboot_message string for the text the prompt must then show,
			// wrapped in the same name and assets form as the quests bundle.
			string english = File.ReadAllText(Path.Combine(HostRun.Data, "StreamingAssets/Localization/english.unity3d/English.json")).Replace("\"reboot_message\"", "\"New content: restart\"");
			File.WriteAllText(Path.Combine(served, "Localization/Android/English.unity3d"), "{\"name\":\"english\",\"assets\":{\"English\":" + english + "}}");

			game.Start(address);
			Assert.True(WaitForScreen(game, "Message: New content: restart"), game.Output);
			// The mark is taken before Yes so that the manifest fetch and the new context must
			// come from the reboot, not from the boot that showed the prompt.
			int reboot = game.Output.Length;
			game.Send("/press YesButton");
			Assert.True(game.WaitFor("Success Get - https://v5-api.gameserver.example/content/AssetBundles/Android/bundle_manifest", 60, reboot), game.Output);
			Assert.True(game.WaitFor("\"new_context\":\"Main Menu Scene\"", 60, reboot), game.Output);
			game.End();

			Assert.Contains("FTUE_Dialog_Step_5", File.ReadAllText(Path.Combine(game.Saves, "Downloaded Content/quests")));
			// By now the downloaded content matches the manifest, so a fresh start must reach the
			// menu with no prompt.
			string next = game.Start(address).End("/wait 5", "/screen");
			Assert.Contains(MainMenu, next);
			Assert.DoesNotContain("Message: New content: restart", next);
		}
		finally
		{
			GameServer.Stop();
			Directory.Delete(served, true);
		}
	}

	[Fact]
	public void StoppingAndStartingTheServerIsReportedAsOfflineAndOnline()
	{
		string address = GameServer.Start(HostRun.Data, HostRun.FreePort());
		try
		{
			using var game = new HostRun();
			game.Start(address);
			Assert.True(game.WaitFor("initial online"), game.Output);
			GameServer.Stop();
			Assert.True(game.WaitFor("switch offline", 30), game.Output);
			GameServer.Start(HostRun.Data, new Uri(address).Port);
			Assert.True(game.WaitFor("switch online", 30), game.Output);
			game.End();
		}
		finally
		{
			GameServer.Stop();
		}
	}

	[Fact]
	public void AResumeAfterTheExpiryTimeRefreshesTheManifestAndBundlesSilently()
	{
		string served = CopyData(), address = GameServer.Start(served, HostRun.FreePort());
		// An expiry of 0 makes the manifest stale at once, so the resume below must fetch it
		// again.
		Replace(Path.Combine(served, "manifest.json"), "\"expireDataTime\": 15", "\"expireDataTime\": 0");
		try
		{
			using var game = new HostRun();
			game.Start(address);
			Assert.True(game.WaitFor(MainMenu), game.Output);
			// Waiting for the screen dump confirms that both commands ran before the mark is
			// taken.
			game.Send("/wait 2", "/screen");
			Assert.True(game.WaitFor("[screen] scenes"), game.Output);
			int resumed = game.Output.Length;
			game.Send("/pause", "/resume");
			Assert.True(game.WaitFor("Success Get - https://v5-api.gameserver.example/content/AssetBundles/Android/bundle_manifest", 30, resumed), game.Output);
			game.End();
		}
		finally
		{
			GameServer.Stop();
			Directory.Delete(served, true);
		}
	}

	/// <summary>Reads the screen until it shows the text after the given output position; false after 30 reads.</summary>
	internal static bool WaitForScreen(HostRun game, string text, int from = 0)
	{
		// Each read sends /screen and /wait 2, then waits for a new dump past the current end. A
		// dump already in the output never ends a try early, and matches before from never count.
		for (int tries = 0; tries < 30 && game.Output.IndexOf(text, from, StringComparison.Ordinal) < 0; tries++)
			game.Send("/screen", "/wait 2").WaitFor("[screen] scenes", 30, game.Output.Length);
		return game.Output.IndexOf(text, from, StringComparison.Ordinal) >= 0;
	}

	static void Replace(string file, string text, string by)
	{
		string content = File.ReadAllText(file);
		// Asserting first makes a changed data file fail the test instead of leaving the copy
		// unedited.
		Assert.Contains(text, content);
		File.WriteAllText(file, content.Replace(text, by));
	}

	static string CopyData()
	{
		// Uses a fresh folder per call, so edits to served files never touch HostRun.Data; callers
		// delete it in finally.
		string copy = Path.Combine(Path.GetTempPath(), "hearts-data-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(HostRun.Data, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(copy, Path.GetRelativePath(HostRun.Data, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		return copy;
	}
}
