/*
 * Presses the buttons of the complete and fail dialogs in a level started with Play and checks
 * which scene loads next. AssertReloaded steps one frame and requires the GameplayScript found
 * before the click to compare equal to null, so the old scene's objects must be gone.
 */
using UnityEngine;
using Xunit;

public class EndDialogTests : GameTest
{
    static GameCompleteScript Complete() => Find<GameplayScript>().GameCompleteDialog.GetComponent<GameCompleteScript>();
    static GameFailScript Fail() => Find<GameplayScript>().GameFailDialog.GetComponent<GameFailScript>();

    static void AssertReloaded(string scene, GameplayScript before)
    {
        // The load takes effect at the end of this frame.
        Host.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.True(before == null);
    }

    [Fact]
    public void CompleteDialogNextRestartAndHome()
    {
        Play();
        Complete().NextButtonClicked();
        Assert.Equal(2, Pref("CurrentLevel"));
        AssertReloaded("Level2", Find<GameplayScript>());
        // The extra frame lets the reloaded level start before its dialog is used again.
        Host.Frame();
        Complete().RestartButtonClicked();
        AssertReloaded("Level2", Find<GameplayScript>());
        Host.Frame();
        // Level 10 is the last: Next still raises CurrentLevel to 11 but loads the main menu
        // instead of a level.
        PlayerPrefs.SetInt("CurrentLevel", 10);
        Complete().NextButtonClicked();
        Assert.Equal(11, Pref("CurrentLevel"));
        AssertReloaded("MainMenu", null);
        Play();
        Complete().HomeButtonClicked();
        AssertReloaded("MainMenu", null);
    }

    [Fact]
    public void FailDialogRestartReloadsAndHomeShowsAnAdAndLoadsTheMainMenu()
    {
        Play();
        // Restart from the fail dialog reloads Level1, the level Play started.
        Fail().RestartButtonClicked();
        AssertReloaded("Level1", Find<GameplayScript>());
        Host.Frame();
        var ads = Find<GoogleMobileAdsDemoScript>();
        // Home from the fail dialog shows one interstitial before the main menu loads.
        Fail().HomeButtonClicked();
        Assert.Equal(1, ads.interstitialsShown);
        AssertReloaded("MainMenu", null);
    }
}
