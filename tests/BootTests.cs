/*
 * Drives the game through HostRun to check that it boots to the main menu, that saves made in one
 * run are there in the next, and how boot reacts when the content server is down or has no
 * manifest to serve.
 */
using System.IO;
using GameServerStandIn;
using Xunit;

public class BootTests
{
	const string MainMenu = "[host] context loaded: Main Menu Scene";

	[Fact]
	public void BootsToTheMainMenuAndKeepsItsSavesForTheNextStart()
	{
		using var game = new HostRun();
		string first = game.Run("sub menu gems25", "inventory info simple");
		Assert.Contains(MainMenu, first);
		Assert.Contains("Gem: 125", first);
		// The served manifest's gameService node is taken (no MANIFEST_INVALID, logged as "--- here").
		Assert.DoesNotContain("--- here", first);

		// The same HostRun is used and no gem command is sent, so the 125 gems here can only come
		// from the first run's saves.
		string second = game.Run("inventory info simple");
		Assert.Contains(MainMenu, second);
		Assert.Contains("Gem: 125", second);
	}

	[Fact]
	public void WithTheServerDownBootUsesTheCachedManifestAndWithoutOneRetriesAfterTheErrorDialog()
	{
		using var game = new HostRun();
		// Nothing listens on this port until GameServer.Start below, so the first boot cannot
		// reach any server.
		int port = HostRun.FreePort();
		string address = "http://127.0.0.1:" + port;

		game.Start(address);
		Assert.True(ContentTests.WaitForScreen(game, "button: YesButton"), game.Output);
		Assert.DoesNotContain(MainMenu, game.Output);

		// A server that answers with a plain-text error (it has no manifest to serve) gets the same dialog.
		string empty = Directory.CreateTempSubdirectory("hearts-test-").FullName;
		GameServer.Start(empty, port);
		try
		{
			// Only output after this mark counts, so the dialog shown before the press cannot
			// satisfy the wait.
			int retry = game.Output.Length;
			game.Send("/press YesButton");
			Assert.True(ContentTests.WaitForScreen(game, "button: YesButton", retry), game.Output.Substring(retry));
		}
		finally
		{
			GameServer.Stop();
			Directory.Delete(empty, true);
		}

		GameServer.Start(HostRun.Data, port);
		try
		{
			game.Send("/press YesButton");
			Assert.True(game.WaitFor(MainMenu), game.Output);
			game.End();
		}
		finally
		{
			GameServer.Stop();
		}

		// The server is stopped again, so reaching the menu now depends on the manifest kept from
		// the run that just ended.
		string offline = game.Start(address).End();
		Assert.Contains(MainMenu, offline);
	}
}
