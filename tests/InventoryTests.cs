/*
 * Changes items, features and reward bundles through the debug console in one host run. It then
 * boots again on the same save folder to check that the changes were stored.
 */
using Xunit;

public class InventoryTests
{
	[Fact]
	public void ItemsFeaturesAndRewardBundlesChangedThroughTheConsoleAreKept()
	{
		using var game = new HostRun();
		string first = game.Run("inventory info simple",
			"/press LogButton", "/press Feature", "/press Inventory",
			"/press Add Item", "/choose ItemId Star", "/focus Quantity", "7", "/press Execute",
			"/press Remove", "/choose ItemId Gem", "/focus Quantiy", "40", "/press Execute",
			"/press Feature", "/choose ItemId Collections", "/press Execute",
			"/press Reward", "/press Give", "/choose bundleId bundle_rank_1", "/press Execute",
			"/focus CommandLine", "inventory info simple");
		// The first inventory print holds the starting values. The second, searched for after this
		// mark, holds the result, for example Gem going from 100 to 90 and the feature item gone.
		int mark = first.IndexOf("Gem: 100");
		Assert.True(mark >= 0, first);
		Assert.Contains("feature_collections: 1", first.Substring(mark));
		string after = first.Substring(first.IndexOf("Gem:", mark + 1));
		Assert.StartsWith("Gem: 90", after);
		Assert.Contains("Star: 7", after);
		Assert.DoesNotContain("feature_collections", after);

		string second = game.Run("inventory info simple");
		Assert.Contains("Gem: 90", second);
		Assert.Contains("Star: 7", second);
		Assert.DoesNotContain("feature_collections", second);
	}
}
