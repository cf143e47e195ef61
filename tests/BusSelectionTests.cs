/*
 * Drives the bus selection scene through its public button handlers and checks, after each step,
 * which named objects are active, what the price and cash texts read, and which PlayerPrefs keys
 * were written. Each test opens the scene fresh through Open, which keeps the found selection
 * script in a field so later clicks reach that same instance. Purchases, the store's unlock-all
 * flow, rewarded video and the delayed level load are checked through prefs, the host's log, the
 * ad script's interstitial counter and the loaded level name.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BusSelectionTests : GameTest
{
    /// <summary>
    /// Set by Open, so every test calls Open before touching it.
    /// </summary>
    BusSelectionScriptNew selection;

    /// <summary>
    /// Loads the scene, runs the two frames it needs to wake and start, and caches the script so a
    /// call can be chained, as in BackLoadsLevelSelection.
    /// </summary>
    BusSelectionScriptNew Open()
    {
        Open("BusSelection");
        return selection = Find<BusSelectionScriptNew>();
    }

    [Fact]
    public void ArrowsStepThroughTheBusesShowingLocksAndPricesOfLockedOnes()
    {
        // Owning bus 3 before opening is what makes the second right click show no lock, no buy
        // button and an empty price.
        PlayerPrefs.SetInt("Bus3Status", 1);
        Open();
        Assert.False(Shown("Left"));
        selection.RightButtonClicked();
        // Some of the shown objects only settle after a frame, so one is stepped before checking
        // them.
        Host.Frame();
        Assert.True(Shown("BusModel2") && !Shown("BusModel1") && Shown("Left"));
        Assert.True(Shown("locked") && Shown("Buy"));
        // A locked bus shows its price with an XP suffix; an owned one shows an empty price.
        Assert.Equal("1000XP", TextOf("BusPrice"));
        selection.RightButtonClicked();
        Assert.False(Shown("locked") || Shown("Buy"));
        Assert.Equal("", TextOf("BusPrice"));
        selection.RightButtonClicked();
        Host.Frame();
        Assert.Equal("3000XP", TextOf("BusPrice"));
        // Three right clicks reach the last bus and hide the right arrow; three left clicks come
        // back to the first and hide the left arrow.
        Assert.False(Shown("Right"));
        selection.LeftButtonClicked();
        selection.LeftButtonClicked();
        selection.LeftButtonClicked();
        Host.Frame();
        Assert.True(Shown("BusModel1") && !Shown("BusModel2"));
        Assert.False(Shown("locked") || Shown("Buy") || Shown("Left"));
    }

    [Fact]
    public void BuyingTakesThePriceOrSaysTheCashIsTooLittle()
    {
        // 1500 cash buys bus 2 at 1000, leaving 500, which is then too little for bus 3 at 3000.
        PlayerPrefs.SetInt("UserCash", 1500);
        Open();
        selection.RightButtonClicked();
        selection.BuyButtonClicked();
        Assert.True(Shown("BuyDialog"));
        selection.NoButtonClickedBuyDialog();
        Assert.False(Shown("BuyDialog"));
        // Declining in the dialog must leave the bus unowned.
        Assert.Equal(0, Pref("Bus2Status"));
        selection.BuyButtonClicked();
        selection.YesButtonClickedBuyDialog();
        Assert.Equal(500, Pref("UserCash"));
        Assert.Equal(1, Pref("Bus2Status"));
        Assert.Equal("500", TextOf("Cash"));
        selection.RightButtonClicked();
        selection.BuyButtonClicked();
        // With too little cash the buy dialog is never opened, and the cash stays as it was.
        Assert.True(Shown("NotEnoughCashDialog") && !Shown("BuyDialog"));
        selection.OkButtonNotEnoughCash();
        Assert.False(Shown("NotEnoughCashDialog"));
        Assert.Equal(500, Pref("UserCash"));
    }

    [Fact]
    public void SelectingAnOwnedBusShowsTheInterstitialThenLoadsTheLevelWhileALockedOneGoesToBuying()
    {
        // CurrentLevel 2 decides which level scene is loaded once a bus is chosen.
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Open();
        var ads = Find<GoogleMobileAdsDemoScript>();
        selection.RightButtonClicked();
        selection.SelectButtonClicked();
        // Selecting a locked bus opens the not-enough-cash dialog and leaves SelectedBus unset.
        Assert.True(Shown("NotEnoughCashDialog"));
        Assert.Equal(0, Pref("SelectedBus"));
        selection.OkButtonNotEnoughCash();
        selection.LeftButtonClicked();
        selection.SelectButtonClicked();
        // SelectedBus is one-based: the first bus writes 1.
        Assert.Equal(1, Pref("SelectedBus"));
        // Timeline: the interstitial is shown by 0.6 s, the scene is still bus selection at 2.4 s,
        // and Level2 is loaded by 2.6 s.
        Host.Run(0.6f);
        Assert.Equal(1, ads.interstitialsShown);
        Host.Run(1.8f);
        Assert.Equal("BusSelection", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void UnlockAllAsksTheStoreAndUnlocksOnlyOnAPurchase()
    {
        Open();
        Assert.True(SoomlaStore.Initialized);
        selection.unlockAllButtonClicked();
        // Unlock all asks the store for the no-ads product; an unpaid purchase is only logged and
        // unlocks nothing.
        Assert.Equal(1, Logged("BuyItem " + SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID + ": not paid"));
        Assert.Equal(0, Pref("Bus2Status"));
        Assert.True(Shown("unlockall"));
        // Raising the purchase event by hand is what unlocks buses 2 to 5 and hides the unlock-all
        // button.
        StoreEvents.OnItemPurchased(new PurchasableVirtualItem(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID), "");
        for (int bus = 2; bus <= 5; bus++) Assert.Equal(1, Pref("Bus" + bus + "Status"));
        Assert.False(Shown("unlockall"));
    }

    [Fact]
    public void AFinishedRewardVideoPaysFiveHundredAndASkippedOneNothing()
    {
        Open();
        Host.Frame();
        // The video button stays hidden until advertisements are initialized and another frame has
        // passed.
        Assert.False(Shown("Video"));
        Advertisement.Initialize("", false);
        Host.Frame();
        Assert.True(Shown("Video"));
        selection.VideoButtonClicked();
        Assert.Equal(500, Pref("UserCash"));
        Assert.Equal("500", TextOf("Cash"));
        // A skipped video must pay nothing, so the cash stays at 500.
        Advertisement.outcome = ShowResult.Skipped;
        selection.VideoButtonClicked();
        Assert.Equal(500, Pref("UserCash"));
    }

    [Fact]
    public void BackLoadsLevelSelection()
    {
        Open().BackButtonClicked();
        Host.Frame();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}
