/*
 * Checks the level selection scenes: lock objects and star images follow saved progress, a level
 * button stores the next level and loads bus selection after a delay, and back logs an ad and
 * loads the main menu. The scroll variant is built by hand from Add and HiddenImage, with its
 * target scene registered in the test.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class LevelSelectionTests : GameTest
{
    /// <summary>
    /// Reads the first three children of the level's holder: * for an enabled image, - otherwise.
    /// </summary>
    static string Stars(int level)
    {
        var holder = GameObject.Find("Level" + level).transform;
        string stars = "";
        for (int i = 0; i < 3; i++) stars += holder.GetChild(i).GetComponent<Image>().enabled ? "*" : "-";
        return stars;
    }

    [Fact]
    public void OpeningUnlocksTheReachedLevelsWithTheirStars()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        PlayerPrefs.SetInt("Level1Stars", 3);
        PlayerPrefs.SetInt("Level2Stars", 1);
        Open("LevelSelection");
        var locks = GameObject.Find("Locks").transform;
        // With totalLevels 3, locks 0 to 2 are inactive and 3 to 9 active, and CurrentLevel
        // becomes 3.
        for (int i = 0; i < 10; i++) Assert.Equal(i >= 3, locks.GetChild(i).gameObject.activeSelf);
        Assert.Equal(3, Pref("CurrentLevel"));
        Assert.Equal("***", Stars(1));
        // Level2Stars 1 lights only the first star; level 3 has no saved stars.
        Assert.Equal("*--", Stars(2));
        Assert.Equal("---", Stars(3));
    }

    [Fact]
    public void LevelButtonLoadsBusSelectionAfterASecondAndBackShowsAnAd()
    {
        Open("LevelSelection");
        // Button index 2 stores CurrentLevel 3, shows Loading, and bus selection loads between 0.9
        // s and 1.1 s.
        Find<LevelSelectionScript>().LevelButtonClicked(2);
        Assert.Equal(3, Pref("CurrentLevel"));
        Assert.True(GameObject.Find("Loading").GetComponent<Image>().enabled);
        Host.Run(0.9f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("BusSelection", Application.loadedLevelName);
        Open("LevelSelection");
        Advertisement.Initialize("", false);
        Find<LevelSelectionScript>().BackButtonClicked();
        Host.Frame();
        Assert.Equal(1, Logged("Unity ad shown"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ScrollVariantLoadsEnvironmentSelectionAndBackLoadsTheMainMenu()
    {
        Host.AddScene("Environment Selection", () => { });
        Add<AudioSource>("buttonclick");
        HiddenImage("Loading");
        var selection = Add<LevelSelectionScriptScroll>("LevelSelection");
        Host.Frame();
        // In the scroll variant index 1 stores CurrentLevel 2, and Environment Selection loads on
        // the next frame with no delay.
        selection.LevelButtonClicked(1);
        Assert.Equal(2, Pref("CurrentLevel"));
        Assert.True(GameObject.Find("Loading").GetComponent<Image>().enabled);
        Host.Frame();
        Assert.Equal("Environment Selection", Application.loadedLevelName);
        // Fresh objects are added for the back check.
        selection = Add<LevelSelectionScriptScroll>("LevelSelection");
        Add<AudioSource>("buttonclick");
        selection.BackButtonClicked();
        Host.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
