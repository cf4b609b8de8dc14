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
}
