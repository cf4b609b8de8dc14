using GameServerStandIn;
using Xunit;

public class BootTests
{
	const string MainMenu = "[host] context loaded: Main Menu Scene";

	[Fact]
	public void BootsToTheMainMenuAndKeepsItsSavesForTheNextStart()
	{
		using var game = new HostRun();
		// A new player starts with 100 gems, and gems25 adds 25, which gives 125.
		string first = game.Run("sub menu gems25", "inventory info simple");
		Assert.Contains(MainMenu, first);
		Assert.Contains("Gem: 125", first);
		// The served manifest's gameService node is taken (no MANIFEST_INVALID, logged as "--- here").
		Assert.DoesNotContain("--- here", first);

		// No gem command runs this time, so 125 can only come from the save written by the first
		// run.
		string second = game.Run("inventory info simple");
		Assert.Contains(MainMenu, second);
		Assert.Contains("Gem: 125", second);
	}

	[Fact]
	public void WithTheServerDownBootUsesTheCachedManifestAndWithoutOneRetriesAfterTheErrorDialog()
	{
		using var game = new HostRun();
		// Nothing listens on this port yet, so the boot fails and the error dialog appears.
		int port = HostRun.FreePort();
		string address = "http://127.0.0.1:" + port;

		game.Start(address);
		// Each try prints a screen and waits 2 seconds. The output mark makes each wait match only
		// this try's printout, for up to 30 tries.
		for (int tries = 0; tries < 30 && !game.Output.Contains("button: YesButton"); tries++)
		{
			int mark = game.Output.Length;
			game.Send("/screen", "/wait 2").WaitFor("[screen] scenes", 30, mark);
		}
		Assert.Contains("button: YesButton", game.Output);
		Assert.DoesNotContain(MainMenu, game.Output);
		// The server starts only after the dialog is shown, so the retry behind YesButton is the
		// request that reaches it.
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

		// The server is stopped again, so this start can reach the main menu only through the
		// manifest cached by the previous run.
		string offline = game.Start(address).End();
		Assert.Contains(MainMenu, offline);
	}
}
