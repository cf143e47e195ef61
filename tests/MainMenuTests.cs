using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void FreeModeSetsTheModeAndLoadsLevelSelection()
    {
        Open("MainMenu");
        Find<MainMenuScriptNew>().FreeModeClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode"));
        Host.Frame();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}
