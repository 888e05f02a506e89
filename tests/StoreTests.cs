/*
 * Tests drive the store screen through Driver: each test loads scene 0 with given PlayerPrefs,
 * clicks labels, then checks the GUI items drawn, saved prefs and controller state. OpenStore,
 * PriceOf and Buy find an item's row by the rect its name was drawn in.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class StoreTests
{
	private static void OpenStore(params (string key, int value)[] prefs)
	{
		Driver.Load(0, prefs);
		Driver.Click("Store");
	}

	/// <summary>The price, or Active/Bought, drawn on the item's row.</summary>
	private static string PriceOf(string name)
	{
		var row = Driver.RectOf(name);
		// Single throws unless exactly one label lies on the same row to the right of the name, so
		// each row must draw one price or status label.
		return GUI.drawn.Single(item => item.kind == "label" && item.rect.y == row.y && item.rect.x > row.x).text;
	}

	/// <summary>The Buy button sits at the right end of the item's row.</summary>
	private static void Buy(string name)
	{
		// Clicks at a fixed x of 560, 30 units below the top of the name's rect, so this depends
		// on the row layout.
		Driver.ClickAt(560, Driver.RectOf(name).y + 30);
	}

	[Fact]
	public void StoreListsTheSeriesWithPricesLevelsAndDescriptions()
	{
		OpenStore(("TotalBottles", 50000), ("WormHoleLevel", 2), ("WormHoleBottlesCount", 8000));

		Assert.True(Driver.Shows("50,000"));
		Assert.True(Driver.Shows("Powerups") && Driver.Shows("Vehicles & Lives") && Driver.Shows("Unlock Levels"));
		Assert.Equal("1,000", PriceOf("Magnet"));
		Assert.Equal("8,000", PriceOf("Super Chicken Doo"));
		Assert.Equal("Active", PriceOf("The Fatty Dragon"));
		Assert.Equal("45,000", PriceOf("UFO"));
		// Two lit plus eighteen unlit means twenty level markers are drawn across the list.
		Assert.Equal(2, GUI.drawn.Count(item => item.text == "[level-on]"));
		Assert.Equal(18, GUI.drawn.Count(item => item.text == "[level-off]"));
		Assert.True(Driver.Shows("You always get 5 Lives"));
		Assert.False(Driver.Shows("Boost the duration of the Magnet"));

		Driver.Click("Magnet");
		Assert.True(Driver.Shows("Boost the duration of the Magnet"));
	}

	[Fact]
	public void UpgradingAPowerUpClimbsThePriceLadderUntilBoughtAndTooFewBottlesShowADialog()
	{
		int[] prices = { 1000, 3000, 8000, 10000, 15000 };
		// Bottles equal the sum of all five prices, 37,000, so five buys leave exactly zero.
		OpenStore(("TotalBottles", prices.Sum()));

		for (int level = 1; level <= 5; level++)
		{
			Buy("Magnet");
			Assert.Equal(level, PlayerPrefs.GetInt("GoldenStaffLevel"));
			// Duration grows linearly, one DurationPerLevel per level above BaseDuration.
			Assert.Equal(PowerUp.BaseDuration + level * PowerUp.DurationPerLevel, PlayerPrefs.GetFloat("GoldenStaffDuration"));
			if (level < 5)
				Assert.Equal(prices[level], PlayerPrefs.GetInt("GoldenStaffBottlesCount"));
		}
		Assert.Equal(0, StatsController.Instance.TotalBottles);
		Assert.Equal(1, PlayerPrefs.GetInt("GoldenStaffIsBought"));
		Assert.Equal("Bought", PriceOf("Magnet"));

		// With no bottles left, the 1,000 price cannot be paid: a dialog opens and the level stays
		// 0.
		Buy("Super Chicken Doo");
		Assert.True(Driver.Shows("Get Gems"));
		Assert.Equal(0, PlayerPrefs.GetInt("WormHoleLevel"));
		Assert.Equal("1,000", PriceOf("Super Chicken Doo"));
		// Taps on the list don't count while the dialog is up.
		Driver.Click("Magnet");
		Assert.False(Driver.Shows("Boost the duration of the Magnet"));
		Driver.Click("OK");
		Assert.False(Driver.Shows("Get Gems"));
	}

	[Fact]
	public void ABoughtVehicleIsSelectedAndTappingAnOwnedOneSelectsIt()
	{
		OpenStore(("TotalBottles", 30000));

		Buy("BMX Hoverboard");
		// 30,000 minus 5,000 left means the hoverboard cost 25,000.
		Assert.Equal(5000, StatsController.Instance.TotalBottles);
		Assert.Equal("Active", PriceOf("BMX Hoverboard"));
		// The vehicle that was Active is now Bought, since only one vehicle is active.
		Assert.Equal("Bought", PriceOf("The Fatty Dragon"));
		Assert.Equal(PersonController.PlayerVehicle.HoverBoard, PersonController.Vehicle);

		Driver.Click("The Fatty Dragon");
		Assert.Equal("Active", PriceOf("The Fatty Dragon"));
		Assert.Equal(PersonController.PlayerVehicle.TheFatDragon, PersonController.Vehicle);
	}

	[Fact]
	public void UnlockingSurvivalOffersItOnTheMainMenu()
	{
		Driver.Load(0, ("TotalBottles", 50000));
		// Survival appears on the main menu only after it is unlocked.
		Assert.False(Driver.Shows("Survival"));
		Driver.Click("Store");

		Buy("Mode : Survival");
		Assert.Equal("Bought", PriceOf("Mode : Survival"));
		Driver.Click("Back");
		Driver.Click("Survival");
		Assert.True(GameController.IsSurvival);
	}

	[Fact]
	public void TheBannerAddsBottlesOnlyWhenBillingAnswersPaid()
	{
		OpenStore(("TotalBottles", 10));

		Driver.Click("[banner]");
		Assert.Equal(10, StatsController.Instance.TotalBottles);

		BillingStandIn.SetPaidForTest(true);
		Driver.Click("[banner]");
		// A paid answer adds 300,000 to the 10 already held.
		Assert.Equal(300010, StatsController.Instance.TotalBottles);
	}

	[Fact]
	public void BackUnchecksAllAndReturnsToTheMainMenu()
	{
		OpenStore();
		Driver.Click("Magnet");

		Driver.Click("Back");
		Assert.True(Driver.Shows("Normal") && Driver.Shows("Store"));
		Assert.False(Driver.Shows("Magnet"));
		Driver.Click("Store");
		// Back cleared the selected item, so reopening the store shows no description.
		Assert.False(Driver.Shows("Boost the duration of the Magnet"));
	}
}
