/*
 * Exercises the main menu's dialogs, store, settings, collections, banners, rate-me dialog and
 * card themes by feeding button presses to the host. It splits the output into the /screen dumps
 * and reads Gem counts from inventory prints. Several tests run the host two or three times on one
 * save folder, so a value asserted in a later run shows it was kept across the restart.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The main menu's dialogs and screens, from the program's start through the host's input.</summary>
public class ScreensTests
{
	/// <summary>What each /screen printed, in order.</summary>
	static string[] Screens(string output) =>
		output.Split("[screen] scenes:").Skip(1).Select(s => s.Split("\n[console]")[0]).ToArray();

	/// <summary>
	/// Takes the nth line starting with Gem:, counting from 0. If there are fewer prints than nth
	/// plus one, the indexer throws.
	/// </summary>
	static int Gems(string text, int nth) =>
		int.Parse(Regex.Matches(text, @"^Gem: (\d+)", RegexOptions.Multiline)[nth].Groups[1].Value);

	[Fact]
	public void ConfirmAndMessageDialogsAnswerThroughTheHostAndTheBackKeyClosesTheTop()
	{
		using var game = new HostRun();
		string output = game.Run(
			// The welcome quest's message dialog, answered by its OK.
			"/wait 1", "/press Next", "/wait 1", "/screen", "/press YesButton", "/wait 1",
			"/press ExitButton", "/screen", "/press NoButton", "/wait 1", "/screen",
			"/press ExitButton", "/back", "/wait 1", "/screen",
			"/press StoreButton", "/press store_bag_of_gems", "/wait 1", "/screen", "/press YesButton", "/wait 1", "/screen",
			"/back", "/wait 1", "/press ExitButton", "/press YesButton", "/wait 1", "inventory info simple");
		var screens = Screens(output);
		// Six /screen commands are sent, and this count guards the fixed indexes used below.
		Assert.True(screens.Length == 6, output);

		Assert.Contains("Message: FTUE_Dialog_Step_2", screens[0]);

		Assert.Contains("Message: confirm_for_quit_game", screens[1]);
		Assert.Contains("button: NoButton", screens[1]);
		// In screens[2] the quit dialog was answered with No. In screens[3] the back key closed it
		// instead.
		Assert.DoesNotContain("button: NoButton", screens[2]);
		Assert.DoesNotContain("button: NoButton", screens[3]);

		// The bag of gems is bought with money. The error dialog is checked before Yes closes it.
		Assert.Contains("Message: store_purchase_error", screens[4]);
		Assert.DoesNotContain("store_purchase_error", screens[5]);
		Assert.Contains("button: store_bag_of_gems", screens[5]);

		// Yes on the exit dialog ends the process: the line after it never runs.
		Assert.DoesNotMatch(@"(?m)^Gem: ", output);
	}

	[Fact]
	public void StoreSellsForGemsOpensNecWhenShortAndMoneyPurchasesFail()
	{
		using var game = new HostRun();
		string output = game.Run(
			"inventory info simple", "/press StoreButton", "/wait 1", "/screen",
			"/press store_bag_of_gems", "/wait 1", "/press YesButton", "inventory info simple",
			"/press TabHeader(Clone)", "/press store_starter_chest", "/wait 3", "inventory info simple",
			"/press store_premium_chest", "/wait 1", "/screen", "/back", "/wait 1",
			"/press store_disable_ads", "/wait 1", "/press YesButton", "/back", "/wait 1",
			"/press RemoveAdsButton", "/wait 1", "/press SettingButton", "/press RestorePurchaseButton", "/wait 1",
			"inventory info simple");
		var screens = Screens(output);

		Assert.Contains("toggle: TabHeader(Clone) on", screens[0]);
		Assert.Contains("toggle: TabHeader(Clone) off", screens[0]);
		Assert.Contains("button: store_bag_of_gems", screens[0]);
		// The store opens on one tab, with the other tab header shown off.
		Assert.Contains("button: store_free_gems", screens[0]);

		Assert.Equal(100, Gems(output, 0));
		// The failed money purchase of the bag of gems leaves the 100 unchanged.
		Assert.Equal(100, Gems(output, 1));
		// The starter chest costs 30 gems and gives 5 to 15 gems and a collection item.
		int afterChest = Gems(output, 2);
		Assert.InRange(afterChest, 75, 85);
		Assert.Matches(@"collection_item_\w+: 1", output);

		// The premium chest is pressed with too few Gems, so the nec_content dialog shows instead.
		Assert.Contains("Content: nec_content", screens[1]);
		Assert.Contains("button: MoreOptionsButton", screens[1]);

		Assert.Contains("purchase of hearts.bag_of_gems failed", output);
		Assert.Contains("purchase of hearts.remove_ads failed", output);
		Assert.Contains("restore finished: False", output);
		// Remove ads and restore both fail, so the Gem count after the chest stays as it was.
		Assert.Equal(afterChest, Gems(output, 3));
		Assert.DoesNotContain("remove_advertise", output);
	}

	[Fact]
	public void SettingsChangeAndAreStillSetAfterARestart()
	{
		using var game = new HostRun();
		string first = game.Run("/press SettingButton", "/wait 1", "/screen",
			"/press Hard", "/press Omnibus", "/press Score100", "/press SpeedButton", "/wait 1", "/screen");
		var before = Screens(first);
		foreach (var on in new[] { "Normal on", "Classic on", "Score50 on" })
			Assert.Contains("toggle: " + on, before[0]);
		// The first screen shows the defaults before any press. The later screens must show every
		// choice switched.
		Assert.Contains("SpeedButton (speed_normal)", before[0]);

		string second = game.Run("/press SettingButton", "/wait 1", "/screen");
		foreach (var screen in new[] { before[1], Screens(second)[0] })
		{
			foreach (var on in new[] { "Hard on", "Omnibus on", "Score100 on", "Normal off", "Classic off", "Score50 off" })
				Assert.Contains("toggle: " + on, screen);
			Assert.Contains("SpeedButton (speed_fast)", screen);
		}
	}

	[Fact]
	public void CollectionFillsFromTheInventoryCompletesIntoATrophyAndIsKeptAfterARestart()
	{
		using var game = new HostRun();
		string first = game.Run(
			"/press StoreButton", "/press TabHeader(Clone)", "/press store_starter_chest", "/wait 3", "/back", "/wait 1",
			"/press CollectionsButton", "/wait 3", "/screen", "/press AutofillButton", "/wait 3", "/screen", "/press TrophyButton", "/wait 1", "/screen");
		var screens = Screens(first);
		Assert.Contains("CollectionName: Love Letters", screens[0]);
		// Before autofill no item sits in the collection. After it, one item of a set of 1 to 3 is
		// shown, and the trophy stays locked.
		Assert.DoesNotMatch(@"Quantity: 1/\d", screens[0]);
		Assert.Matches(@"Quantity: 1/[123]", screens[1]);
		Assert.DoesNotContain("Trophy_Love_Letters", screens[2]);

		string second = game.Run("/press CollectionsButton", "/wait 3", "/screen", "collection complete all", "/wait 10", "inventory info simple",
			"/back", "/wait 1", "/press TrophyButton", "/wait 1", "/screen");
		screens = Screens(second);
		Assert.Matches(@"Quantity: 1/[123]", screens[0]);
		// The console's collection complete all finishes the collection here. The first screen is
		// taken before that command and still shows the restored count.
		Assert.Contains("collection_love: 1", second);
		// The collection's reward: 100 gems over what the chest left.
		Assert.InRange(Gems(second, 0), 175, 185);
		Assert.Contains("Name: Trophy_Love_Letters", screens[1]);
	}

	[Fact]
	public void BannersGiveTheDailyRewardOnceAndTheirRewardUpToTheLimitAndOpenTheStore()
	{
		using var game = new HostRun();
		string first = game.Run("/wait 1", "/screen", "inventory info simple",
			"/press BannerDailyReward(Clone)", "/wait 3", "/screen", "inventory info simple",
			"/press BannerDailyReward(Clone)", "/wait 1", "inventory info simple",
			"/press BannerOpenReward(Clone)", "/wait 3", "inventory info simple",
			"/press BannerOpenReward(Clone)", "/wait 3", "inventory info simple", "/screen",
			"/press BannerOpenStore(Clone)", "/wait 1", "/screen");
		var screens = Screens(first);
		foreach (var banner in new[] { "BannerDailyReward", "BannerOpenReward", "BannerOpenStore" })
			Assert.Contains($"button: {banner}(Clone)", screens[0]);
		Assert.DoesNotContain("CooldownTime", screens[0]);

		Assert.Equal(100, Gems(first, 0));
		// The daily reward gives 10 to 20 Gems and starts a cooldown, so the second press changes
		// nothing.
		Assert.InRange(Gems(first, 1), 110, 120);
		Assert.Matches(@"CooldownTime: \d+H \d+M \d+S", screens[1]);
		Assert.Equal(Gems(first, 1), Gems(first, 2));
		Assert.Equal(Gems(first, 2) + 10, Gems(first, 3));
		Assert.Equal(Gems(first, 3) + 10, Gems(first, 4));
		// Two open-reward presses, each worth 10 Gems, reach its limit and remove the banner.
		Assert.DoesNotContain("BannerOpenReward", screens[2]);
		Assert.Contains("button: store_bag_of_gems", screens[3]);

		string second = game.Run("/wait 1", "/screen");
		Assert.Matches(@"CooldownTime: \d+H \d+M \d+S", Screens(second)[0]);
		// After a restart the cooldown is still counting and the spent banner stays gone.
		Assert.DoesNotContain("BannerOpenReward", Screens(second)[0]);
	}

	[Fact]
	public void RateMeShowsOnTheMainMenuWhenDueAndNotAgainOnceAnswered()
	{
		using var game = new HostRun();
		string notDue = game.Run("/wait 1", "/screen", "rate me show");
		// The rate me show command comes after this /screen, so it takes effect on the next boot.
		// There, No Thanks closes the dialog for good.
		Assert.DoesNotContain("button: RateButton", Screens(notDue)[0]);

		string due = game.Run("/wait 1", "/screen", "/press NoThanksButton", "/wait 1", "/screen");
		Assert.Contains("button: RateButton", Screens(due)[0]);
		Assert.DoesNotContain("button: RateButton", Screens(due)[1]);

		string answered = game.Run("/wait 1", "/screen");
		Assert.DoesNotContain("button: RateButton", Screens(answered)[0]);
	}

	[Fact]
	public void AnUnlockedCardThemeIsMadeActiveInTheSettingsAndStaysActive()
	{
		using var game = new HostRun();
		// A new profile's cards take the first unlocked theme; the collection's reward unlocks the royal theme.
		string first = game.Run("/press SettingButton", "/wait 1", "/screen", "/back", "/wait 1", "collection complete all", "/wait 10",
			"/press SettingButton", "/wait 1", "/press ChangeThemeButton", "/wait 1", "/screen");
		var screens = Screens(first);
		Assert.Contains("toggle: card_theme_classic on", screens[0]);
		Assert.DoesNotContain("toggle: card_theme_royal", screens[0]);
		// Once the collection reward unlocks the royal theme, the theme screen shows it on and the
		// classic theme off.
		Assert.Contains("toggle: card_theme_royal on", screens[1]);
		Assert.Contains("toggle: card_theme_classic off", screens[1]);

		string second = game.Run("print card theme", "/press SettingButton", "/wait 1", "/screen");
		// After a restart, the console's theme print and the settings agree that the royal theme
		// is unlocked and active.
		Assert.Contains("ThemeID :card_theme_royal | UnLocked: True | Active: True", second);
		Assert.Contains("toggle: card_theme_royal on", Screens(second)[0]);
	}
}
