using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    MainMenuScriptNew Menu()
    {
        Obj("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        var menu = Obj("MainMenu").AddComponent<MainMenuScriptNew>();
        menu.MainMenuButtons = Obj("Buttons");
        menu.RateUsDialog = Obj("RateUs");
        menu.ExitDialog = Obj("Exit");
        Host.Frame();
        return menu;
    }

    [Fact]
    public void FreeModeSetsTheModeAndLoadsLevelSelection()
    {
        Scenes("MainMenu", "LevelSelection");
        Menu().FreeModeClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode"));
        Host.Frame();
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}
