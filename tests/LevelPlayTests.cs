/*
 * Plays Level1 through the Play helper and checks gameplay: which bus and control buttons are
 * switched on, the countdown clock, the game over and complete sequences with their timed images,
 * interstitials and dialogs, rewards and unlocks, pause, nitro, reset and air turning. State is
 * read from the bus's Rigidbody, named objects, PlayerPrefs and GameplayScript's static flags,
 * while time moves forward through Host.Frame and Host.Run.
 */
using EVP;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LevelPlayTests : GameTest
{
    [Fact]
    public void LevelStartSwitchesOnTheSelectedBusLoadsTheEnvironmentAndHoldsTheBus()
    {
        PlayerPrefs.SetInt("SelectedBus", 2);
        Open("Level1");
        // Only the selected bus is active, and the environment comes from an instantiated clone.
        Assert.True(Shown("Bus2") && !Shown("Bus1"));
        Assert.True(Shown("Off Road Ultr4 ENV(Clone)"));
        Assert.False(Shown("Steering") || Shown("Pedals") || Shown("Arrows"));
        // Before the objective is confirmed, the bus is held kinematic and no control buttons
        // show.
        Host.Run(0.1f);
        Assert.True(GameObject.Find("Bus2").GetComponent<Rigidbody>().isKinematic);
    }

    /// <summary>
    /// The string holds one digit each for Steering, Pedals and Arrows. Case 2 leaves Controls
    /// unset, so 110 is also what a missing key must give; mode 3 shows no buttons and turns on
    /// tilt.
    /// </summary>
    [Theory]
    [InlineData(2, "110")]
    [InlineData(1, "001")]
    [InlineData(3, "000")]
    public void ObjectiveOkStartsTheGameWithTheChosenControls(int controls, string buttons)
    {
        if (controls != 2) PlayerPrefs.SetInt("Controls", controls);
        var bus = Play();
        Assert.True(GameplayScript.isGameStarted);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Shown("ObjectiveDialog"));
        Assert.Equal(buttons, (Shown("Steering") ? "1" : "0") + (Shown("Pedals") ? "1" : "0") + (Shown("Arrows") ? "1" : "0"));
        Assert.Equal(controls == 3, Find<VehicleStandardInput>().tilt);
    }

    [Fact]
    public void TheClockShowsTheTimeLeftAndEndsTheGameAtZero()
    {
        // With 75 s and one 1 s frame after the game starts, 74 s remain, shown as minutes and
        // seconds: 1 : 14. Another 74.5 s takes the clock past zero, which sets isGameComplete and
        // plays the fail sound.
        Play(75);
        Host.Frame(1);
        Assert.Equal("1 : 14", TextOf("TimeText"));
        Assert.False(GameplayScript.isGameComplete);
        Host.Run(74.5f);
        Assert.True(GameplayScript.isGameComplete);
        Assert.True(GameObject.Find("LevelFailsound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GameOverShowsTheFailedImageThenPleaseWaitTheInterstitialAndTheFailDialog()
    {
        var bus = Play();
        var ads = Find<GoogleMobileAdsDemoScript>();
        // Game over timeline: failed image at once, PleaseWait and a frozen bus by 2.1 s, the
        // interstitial by 3.6 s with no dialog yet, then the fail dialog replacing PleaseWait by
        // 4.6 s.
        Find<GameplayScript>().ShowGameOver();
        Assert.True(GameObject.Find("failedimage").GetComponent<Image>().enabled);
        Assert.True(GameObject.Find("LevelFailsound").GetComponent<AudioSource>().isPlaying);
        Assert.False(Shown("Steering"));
        Host.Run(2.1f);
        Assert.True(Shown("PleaseWait"));
        Assert.False(GameObject.Find("failedimage").GetComponent<Image>().enabled);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Host.Run(1.5f);
        Assert.Equal(1, ads.interstitialsShown);
        Assert.False(Shown("GameFailDialog"));
        Host.Run(1);
        Assert.True(Shown("GameFailDialog") && !Shown("PleaseWait"));
    }

    [Fact]
    public void LevelCompletePaysTheRewardUnlocksTheNextLevelAndShowsTheCompleteDialog()
    {
        Play();
        var ads = Find<GoogleMobileAdsDemoScript>();
        Find<GameplayScript>().ShowGameComplete();
        // Completing level 1 pays 500 and raises totalLevels to 2.
        Assert.Equal(500, Pref("UserCash"));
        Assert.Equal("500", TextOf("RewardText"));
        Assert.Equal(2, Pref("totalLevels"));
        Assert.True(GameObject.Find("completeimg").GetComponent<Image>().enabled);
        Assert.True(GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().isPlaying);
        Host.Run(2.1f);
        Assert.True(Shown("PleaseWait"));
        Assert.False(GameObject.Find("completeimg").GetComponent<Image>().enabled);
        Host.Run(2.5f);
        Assert.Equal(1, ads.interstitialsShown);
        Assert.True(Shown("GameCompleteDialog") && !Shown("PleaseWait"));
    }

    /// <summary>
    /// Columns: current level, stored totalLevels, expected totalLevels, expected
    /// environmentUnlocked. The reward is 500 times the level; levels 4 and 7 unlock an
    /// environment, level 10 keeps totalLevels at 10, and a stored total above the level (6 against
    /// 2) is not lowered.
    /// </summary>
    [Theory]
    [InlineData(4, 4, 5, 1)]
    [InlineData(7, 7, 8, 1)]
    [InlineData(5, 5, 6, 0)]
    [InlineData(10, 10, 10, 0)]
    [InlineData(2, 6, 6, 0)]
    public void LevelCompleteUnlocksLevelsUpToTenAndEnvironmentsAtFourAndSeven(int level, int totalLevels, int unlocked, int environments)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("totalLevels", totalLevels);
        Play();
        Find<GameplayScript>().ShowGameComplete();
        Assert.Equal(500 * level, Pref("UserCash"));
        Assert.Equal(unlocked, Pref("totalLevels"));
        Assert.Equal(environments, GameConstants.environmentUnlocked);
    }

    [Fact]
    public void PauseShowsAnAdOnEvenCountsAndTheDialogAndStopsTheClock()
    {
        var bus = Play(75);
        // Initialized after Play so the pause can log a Unity ad.
        Advertisement.Initialize("", false);
        var game = Find<GameplayScript>();
        Host.Frame(1);
        // The first pause logs one ad, shows the pause dialog, freezes the bus and resets the
        // camera follow.
        game.pausebuttonclicked();
        Assert.Equal(1, Logged("Unity ad shown"));
        Assert.True(Shown("PauseDialog") && PauseMenuScript.isGamePaused);
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Find<CamSmoothFollow>().reset);
        // Five seconds paused must not move the clock: 1 s before and 0.5 s after leave 75 − 1.5 =
        // 73.5, shown as 1 : 13.
        Host.Run(5);
        game.pausedialouge.SetActive(false);
        Host.Frame(0.5f);
        Assert.Equal("1 : 13", TextOf("TimeText"));
        // After the second pause no further ad is logged and AdCallNo stands at 2.
        game.pausebuttonclicked();
        Host.Run(1.1f);
        Assert.Equal(1, Logged("Unity ad shown"));
        Assert.Equal(2, Pref("AdCallNo"));
    }

    [Fact]
    public void NitroButtonsStartAndStopNitroAndItsSound()
    {
        var bus = Play();
        // In impulse mode, holding nitro for 0.5 s brings the speed to between 50 and 60 and plays
        // its sound.
        bus.GetComponent<VehicleNitro>().mode = VehicleNitro.Mode.Impulse;
        var game = Find<GameplayScript>();
        game.NitroButtonClickedDown();
        Host.Run(0.5f);
        Assert.True(game.nitrobuttonsound.isPlaying);
        float speed = bus.GetComponent<Rigidbody>().velocity.magnitude;
        Assert.InRange(speed, 50, 60);
        game.NitroButtonClickedUp();
        Assert.False(game.nitrobuttonsound.isPlaying);
        // Once released, nothing pushes any more, so a speed of 1 stays 1.
        bus.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        Host.Run(0.5f);
        Assert.Equal(1, bus.GetComponent<Rigidbody>().velocity.magnitude);
    }

    [Fact]
    public void ResetLiftsTheBusAndTurnsItToNinetyDegrees()
    {
        var bus = Play();
        bus.transform.position = new Vector3(1, 2, 3);
        bus.transform.eulerAngles = new Vector3(30, 10, 40);
        Find<GameplayScript>().ResetButtonClicked();
        // Reset puts the bus at height 7 and turns it to (0, 90, 0), whatever its earlier tilt.
        Assert.Equal(7, bus.transform.position.y);
        Assert.Equal(new Vector3(0, 90, 0), bus.transform.eulerAngles);
    }

    [Fact]
    public void AirButtonsTurnTheBusWhileHeld()
    {
        var bus = Play();
        var nitro = bus.GetComponent<VehicleNitro>();
        // Holding air right for 1 s turns about 50 degrees on x; 0.5 s of air left takes 25 back,
        // and nothing turns after release, leaving about 25.
        nitro.AirRiightButtonDown();
        Host.Run(1);
        Assert.InRange(bus.transform.eulerAngles.x, 49.5f, 50.5f);
        nitro.AirRiightButtonUp();
        nitro.AirLeftButtonDown();
        Host.Run(0.5f);
        nitro.AirLeftButtonUp();
        Host.Run(0.5f);
        Assert.InRange(bus.transform.eulerAngles.x, 24.5f, 25.5f);
    }
}
