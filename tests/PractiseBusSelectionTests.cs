/*
 * Builds the practise bus selection by hand, wiring every public field of
 * BusSelectionScriptPractise to named objects, then checks bus stepping, the camera easing and the
 * select flow. Practise steps one frame so the script has started before a test uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class PractiseBusSelectionTests : GameTest
{
    BusSelectionScriptPractise Practise()
    {
        Add<AudioSource>("buttonclick");
        HiddenImage("Loading");
        var selection = Add<BusSelectionScriptPractise>("PractiseSelection");
        selection.cashText = Add<Text>("Cash");
        selection.MyCamera = Add<Camera>("Camera");
        selection.BuyButton = Hidden("Buy");
        selection.Locked = Hidden("locked");
        // Three prices for the buses that can be bought.
        selection.busPrices = new[] { 1000, 2000, 3000 };
        selection.BusPriceText = Add<Text>("BusPrice");
        selection.BuyDialog = Hidden("BuyDialog");
        selection.NotEnoughCashDialog = Hidden("NotEnoughCashDialog");
        selection.leftButton = Obj("Left");
        selection.rightButton = Obj("Right");
        // Five buses move along z; BusModel1–4 and BusInfo1–4 are shown one at a time.
        selection.AllBuses = new[] { Obj("Bus0"), Obj("Bus1"), Obj("Bus2"), Obj("Bus3"), Obj("Bus4") };
        selection.Bus5 = Obj("BusModel1");
        selection.Bus6 = Obj("BusModel2");
        selection.Bus7 = Obj("BusModel3");
        selection.Bus8 = Obj("BusModel4");
        selection.busInfo5 = Obj("BusInfo1");
        selection.busInfo6 = Obj("BusInfo2");
        selection.busInfo7 = Obj("BusInfo3");
        selection.busInfo8 = Obj("BusInfo4");
        Host.Frame();
        return selection;
    }

    [Fact]
    public void RightMovesToTheNextBusAndTheCameraEasesTowardItWhileLeftMovesBack()
    {
        var selection = Practise();
        // Right sets the camera target to x 442. One 0.02 s frame covers 0.104 of the 4.31 gap, so
        // the camera eases rather than jumps; after 2 s it sits at 442 with z left at 3.
        selection.MyCamera.transform.localPosition = new Vector3(446.31f, 2, 3);
        selection.RightButtonClicked();
        // Right brings the new bus (index 2) forward to z 5 and sends the previous one (index 1)
        // back to −5; Left returns both to 0.
        Assert.Equal(5, selection.AllBuses[2].transform.localPosition.z);
        Assert.Equal(-5, selection.AllBuses[1].transform.localPosition.z);
        Host.Frame(0.02f);
        Assert.Equal(446.31f - 4.31f * 0.104f, selection.MyCamera.transform.localPosition.x, 3);
        Host.Run(2);
        Assert.Equal(442, selection.MyCamera.transform.localPosition.x, 2);
        Assert.Equal(3, selection.MyCamera.transform.localPosition.z);
        selection.LeftButtonClicked();
        Assert.True(Shown("BusModel1") && Shown("BusInfo1") && !Shown("BusModel2") && !Shown("BusInfo2"));
        Assert.Equal(0, selection.AllBuses[2].transform.localPosition.z);
        Assert.Equal(0, selection.AllBuses[1].transform.localPosition.z);
        Host.Run(2);
        // Left targets 444, so each bus is 2 apart on x.
        Assert.Equal(444, selection.MyCamera.transform.localPosition.x, 2);
        // Four more right clicks reach only 438 = 444 − 3 × 2, so clicks past the last bus are
        // ignored.
        for (int i = 0; i < 4; i++) selection.RightButtonClicked();
        Host.Run(2);
        Assert.Equal(438, selection.MyCamera.transform.localPosition.x, 2);
    }

    [Fact]
    public void SelectingTheFirstBusLoadsTheCurrentLevelWhileALockedOneAsksToBeBought()
    {
        // An empty Level3 scene is registered, and CurrentLevel 3 makes it the load target.
        Host.AddScene("Level3", () => { });
        PlayerPrefs.SetInt("CurrentLevel", 3);
        var selection = Practise();
        selection.RightButtonClicked();
        // A locked bus opens the not-enough-cash dialog; the first bus stores SelectedBus 1 and
        // loads Level3 on the next frame.
        selection.SelectButtonClicked();
        Assert.True(Shown("NotEnoughCashDialog"));
        selection.OkButtonNotEnoughCash();
        selection.LeftButtonClicked();
        selection.SelectButtonClicked();
        Assert.Equal(1, Pref("SelectedBus"));
        Host.Frame();
        Assert.Equal("Level3", Application.loadedLevelName);
    }
}
