/*
 * Opens the main menu scene and calls MainMenuScriptNew's handlers, checking the shown dialogs,
 * PlayerPrefs, host log lines for ads and opened store pages, the loaded scene and quitting. The
 * picture rotation test builds its animation object directly with Add and Obj.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Scenes;

public class MainMenuTests : GameTest
{
    [Fact]
    public void OpeningShowsTheButtonsAndTheRateDialogEveryThirdOpeningUntilRated()
    {
        // Seven openings: the rate dialog shows on the third. Without a rating it would show again
        // on the sixth, but AlreadyRated is set before the fifth.
        var rateShown = new bool[7];
        for (int i = 0; i < 7; i++)
        {
            if (i == 4) PlayerPrefs.SetInt("AlreadyRated", 1);
            Open("MainMenu");
            rateShown[i] = Shown("RateUsDialog");
        }
        Assert.Equal(new[] { false, false, true, false, false, false, false }, rateShown);
        Assert.True(Advertisement.IsReady());
        Assert.False(Shown("ExitDialog"));
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void PlayLoadsTheNextSceneInBuildOrder()
    {
        Open("MainMenu");
        Find<MainMenuScriptNew>().PlayButtonClicked();
        Host.Frame();
        // Play loads build index 1, the scene right after the menu.
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void FreeModeSetsTheModeAndLoadsLevelSelection()
    {
        Open("MainMenu");
        Find<MainMenuScriptNew>().FreeModeClicked();
        // Free mode stores SelectedMode 1 before loading level selection.
        Assert.Equal(1, Pref("SelectedMode"));
        Host.Frame();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void LikeRemembersTheRatingAndOpensTheStoreWhileLaterOnlyCloses()
    {
        Open("MainMenu");
        var menu = Find<MainMenuScriptNew>();
        menu.ShowRateDialog();
        // Later only closes the dialog, leaving AlreadyRated at 0.
        menu.LaterButtonClicked();
        Assert.False(Shown("RateUsDialog"));
        Assert.Equal(0, Pref("AlreadyRated"));
        menu.ShowRateDialog();
        // Like stores AlreadyRated 1, logs one store page opening and returns to the menu buttons.
        menu.LikeButtonClicked();
        Assert.Equal(1, Pref("AlreadyRated"));
        Assert.Equal(1, Logged("OpenURL market://details?id=com.example.offroadbusgame"));
        Assert.True(Shown("MainMenuButtons"));
    }

    [Fact]
    public void EscapeShowsAnAdAndTheExitDialogWhereNoReturnsAndYesQuits()
    {
        Open("MainMenu");
        var menu = Find<MainMenuScriptNew>();
        // Escape logs one ad within a frame and swaps the menu buttons for the exit dialog.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, Logged("Unity ad shown"));
        Assert.True(Shown("ExitDialog"));
        Assert.False(Shown("MainMenuButtons"));
        // No restores the buttons, Quit reopens the dialog, and Yes sets the host's quit flag.
        menu.NoButtonClicked();
        Assert.False(Shown("ExitDialog"));
        Assert.True(Shown("MainMenuButtons"));
        menu.QuitButtonClicked();
        Assert.True(Shown("ExitDialog"));
        menu.YesButtonClicked();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void MoreAppsOpensThePublishersStorePage()
    {
        Open("MainMenu");
        Find<MainMenuScriptNew>().MoreAppsButtonClicked();
        Assert.Equal(1, Logged("OpenURL market://search?q=pub:Example Studio"));
    }

    [Fact]
    public void MenuPicturesTakeTurnsEverySixSecondsAndWrap()
    {
        var animation = Add<MainMenuAnimationScript>("MenuAnimation");
        var pictures = new[] { Obj("Picture1"), Obj("Picture2"), Obj("Picture3"), Obj("Picture4") };
        animation.img1 = pictures[0];
        animation.img2 = pictures[1];
        animation.img3 = pictures[2];
        animation.img4 = pictures[3];
        var shown = "";
        for (int i = 0; i < 5; i++)
        {
            // A short first frame starts the script, then each 6 s frame moves on one picture: one
            // active at a time, in order, wrapping to the first after the fourth.
            Host.Frame(i == 0 ? 0.01f : 6);
            shown += string.Concat(System.Array.ConvertAll(pictures, p => p.activeSelf ? "1" : "0")) + " ";
        }
        Assert.Equal("1000 0100 0010 0001 1000 ", shown);
    }
}
