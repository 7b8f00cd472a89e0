/*
 * Drives the garage through the shared Play helpers: each test starts a scene with click commands,
 * then checks the selected bus and colour indexes, the shown buttons and the saved diamonds and
 * purchases in DataManager. Buying and browsing are checked by tracing diamond totals, such as
 * 1500 minus a 1000 bus leaving 500, and by which panels end up active.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GarageTests
{
	[Fact]
	public void BrowsingStepsThroughBusesAndColours()
	{
		// From colour 0, ColourLeft wraps to index 4, and ColourRight wraps from 4 back to 0.
		var scene = Start("click Arcade", "click ColourLeft");
		var garage = scene.garage;
		Assert.Equal(4, garage.carProperties.index);
		Assert.Equal("Buy for: 500", garage.colorPriceText.text);
		scene.Run("click ColourRight");
		Assert.Equal(0, garage.carProperties.index);
		Assert.True(Shown(scene.buses[0]) && !Shown(scene.buses[1]));
		Assert.Equal("20", garage.busCapacity.text);
		// Compared to 3 decimal places, so small float error in the fill scale still passes.
		Assert.Equal(0.6f, garage.speedFill.transform.localScale.x, 3);
		Assert.False(Shown(garage.leftButton));
		// Nine forward steps from bus 0 stop at bus 8, the index asserted next, and the right
		// button is hidden there.
		for (int i = 0; i < 9; i++)
			garage.cycleCars(true);
		Assert.Equal(8, garage.carIndex);
		Assert.False(Shown(garage.rightButton));
		Assert.Equal("60", garage.busCapacity.text);
		// One step back by code and one Left click leave bus 6, with bus 0's model hidden.
		garage.cycleCars(false);
		scene.Run("click Left");
		Assert.Equal(6, garage.carIndex);
		Assert.True(Shown(scene.buses[6]) && !Shown(scene.buses[0]));
	}

	[Fact]
	public void BuyingABusTakesItsPriceOrOpensTheStore()
	{
		// Right selects bus 1, which is checked as not yet owned.
		var scene = Start("click Arcade", "click Right");
		Data.persistentObject.diamonds = 1500;
		var log = Log(() => scene.Run("click Buy"));
		Assert.Equal(500, Data.persistentObject.diamonds);
		Assert.True(Data.persistentObject.boughtCars[1]);
		Assert.Contains("BuyNewCar Index=_1 Value=1000", log);
		Assert.True(Shown(scene.garage.playButton) && !Shown(scene.garage.buyButton));

		// With 500 diamonds left, buying bus 2 fails: the balance is unchanged, the bus stays
		// unbought and the store opens instead.
		scene.Run("click Right");
		scene.Run("click Buy");
		Assert.Equal(500, Data.persistentObject.diamonds);
		Assert.False(Data.persistentObject.boughtCars[2]);
		Assert.True(Shown(scene.ui.storePanel));
		scene.Run("click Back");
		Assert.True(Shown(scene.garage.menuPanel) && !Shown(scene.ui.storePanel));
	}

	[Fact]
	public void BuyingAColourMakesItTheBusColour()
	{
		// ColourRight selects colour 1 of bus 0, which costs 500, so 700 drops to 200.
		var scene = Start("click Arcade", "click ColourRight");
		Data.persistentObject.diamonds = 700;
		scene.Run("click BuyColour");
		Assert.Equal(200, Data.persistentObject.diamonds);
		Assert.True(Data.persistentObject.carColor[0, 1]);
		Assert.Equal(1, Data.persistentObject.currentColor[0]);
		Assert.False(Shown(scene.garage.buyColorButton));

		// Moving on to the next colour leaves currentColor[0] reading 0, and the 200 left is not
		// enough, so the store opens.
		scene.Run("click ColourRight");
		Assert.Equal(0, Data.persistentObject.currentColor[0]);
		scene.Run("click BuyColour");
		Assert.Equal(200, Data.persistentObject.diamonds);
		Assert.True(Shown(scene.ui.storePanel));
	}

	[Fact]
	public void PlayOpensTheGameOnlyOnAFreeBus()
	{
		// Bus 1 is not owned, so Play stays hidden until Left returns to bus 0.
		var scene = Start("click Arcade", "click Right");
		Assert.False(Shown(scene.garage.playButton));
		scene.Run("click Left");
		scene.Run("click Play");
		Assert.True(Shown(scene.ui.screens[(int)ScreenName.Game]));
		Assert.False(Shown(scene.ui.screens[(int)ScreenName.Titlescreen]));
		Assert.False(Shown(scene.garageWorld));
	}

	[Fact]
	public void LockedBusesAreNotFreeEvenWhenBought()
	{
		var scene = Start();
		// Set before opening the garage, so the garage reads these values when it first shows.
		Data.persistentObject.lockedCars = 3;
		Data.persistentObject.boughtCars[6] = true;
		scene.Run("click Arcade");
		for (int i = 0; i < 6; i++)
			scene.garage.cycleCars(true);
		// The wait lets a frame run so the buttons refresh for bus 6.
		scene.Run("wait 0");
		Assert.False(Shown(scene.garage.playButton));
		Assert.False(Shown(scene.garage.buyButton));
	}

	[Fact]
	public void CurrencyPanelShowsTheDiamonds()
	{
		var scene = Start("click Arcade");
		Data.persistentObject.diamonds = 1234;
		// The diamonds change after the panel is open, so a frame must run before the label shows
		// "1234$".
		scene.Run("wait 0");
		Assert.Equal("1234$", scene.garage.menuPanel.GetComponentInChildren<CurrencyPanel>().coinsLabel.text);
	}

	[Fact]
	public void FailPanelOffersTheNextLevelOnlyWithAVideo()
	{
		var scene = Start("click Arcade", "click Play", "click Start");
		var next = scene.hud.failPanel.GetComponent<FailPanel>().nextLevel;
		// Before any rewarded video is shown, abandoning shows the next-level button.
		scene.hud.clickAbandonLevel();
		Assert.True(Shown(next));
		// The panel is hidden so the next abandon opens it again.
		scene.hud.failPanel.SetActive(false);
		HeyzapHandler.Instance.ShowRewardedVideoAds();
		scene.hud.clickAbandonLevel();
		Assert.False(Shown(next));
	}

	[Fact]
	public void LevelButtonsShowNumberLockAndCompletion()
	{
		var scene = Start();
		Data.levelComplete();
		// With a video preloaded, only the locked third button shows an unlock button.
		HeyzapHandler.Instance.PreloadRewardedVideoAd();
		scene.Run("click Career");
		var buttons = scene.levelButtons;
		Assert.Equal("1", buttons[0].levelIndex.text);
		Assert.True(Shown(buttons[0].completed) && !Shown(buttons[1].completed));
		Assert.True(Shown(buttons[2].locked) && !Shown(buttons[2].levelIndex.gameObject));
		Assert.True(Shown(buttons[2].unlockButton) && !Shown(buttons[1].unlockButton) && !Shown(buttons[0].unlockButton));
		// The locked Level3 leaves the level list open; Level2 selects index 1 and moves on to the
		// garage.
		scene.Run("click Level3");
		Assert.True(Shown(scene.levelsPanel));
		scene.Run("click Level2");
		Assert.Equal(1, Data.currentLevel);
		Assert.True(Shown(scene.garage.gameObject));
	}

	[Fact]
	public void StoreButtonKeepsLabelsForEmptyStrings()
	{
		var scene = Start();
		var item = scene.storeItem;
		// The empty currency text leaves the label's existing "5000 diamonds", while the price is
		// set and index 0 picks icon sprite 0.
		item.setButton("", "1.99 $", 0);
		Assert.Equal("5000 diamonds", item.currencyLabel.text);
		Assert.Equal("1.99 $", item.localPriceLabel.text);
		Assert.Same(item.icon.sprites[0], item.GetComponent<Image>().sprite);
	}
}
