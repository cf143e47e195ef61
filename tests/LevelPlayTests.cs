using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest
{
    [Fact]
    public void TheClockShowsTheTimeLeftAndEndsTheGameAtZero()
    {
        Play(75);
        Host.Frame(1);
        Assert.Equal("1 : 14", GameObject.Find("TimeText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(GameplayScript.isGameComplete);
        Host.Run(74.5f);
        Assert.True(GameplayScript.isGameComplete);
        Assert.True(GameObject.Find("LevelFailsound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AirButtonsTurnTheBusWhileHeld()
    {
        var bus = Play();
        var nitro = bus.GetComponent<VehicleNitro>();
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
