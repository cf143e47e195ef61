/*
 * Checks two frame-driven effects by stepping the host clock in fixed steps and sampling their
 * state after each frame: the flame image's sprite sequence and the police lights' blue and red
 * flare pattern.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class EffectsTests : GameTest
{
    [Fact]
    public void TheFlameShowsFourSpritesInTurnThenHidesAndStartsAgain()
    {
        var flame = Add<FlameAnimation>("Flame");
        flame.Flame = flame.gameObject.AddComponent<Image>();
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        flame.flame1 = sprites[0];
        flame.flame2 = sprites[1];
        flame.flame3 = sprites[2];
        flame.flame4 = sprites[3];
        // A zero-length first frame lets the script start before the timed frames begin.
        Host.Frame(0);
        var shown = new Sprite[6];
        for (int i = 0; i < 6; i++)
        {
            Host.Frame(0.03f);
            shown[i] = flame.Flame.enabled ? flame.Flame.sprite : null;
        }
        // Six frames of 0.03 s: the four sprites in order, one frame hidden (null), then the first
        // sprite again.
        Assert.Equal(new[] { sprites[0], sprites[1], sprites[2], sprites[3], null, sprites[0] }, shown);
    }

    [Fact]
    public void PoliceLightsBlinkBlueTwiceThenRedTwice()
    {
        var lights = Add<LensFlayerHandlerScript>("PoliceLights");
        lights.car1BL = Add<LensFlare>("Blue");
        lights.car1RL = Add<LensFlare>("Red");
        lights.car1BL.enabled = lights.car1RL.enabled = false;
        string seen = "";
        for (int i = 0; i <= 10; i++)
        {
            Host.Frame(i == 0 ? 0 : 0.1f);
            // Each 0.1 s sample records B while blue is on, otherwise R while red is on, otherwise
            // a dash.
            seen += lights.car1BL.enabled ? "B" : lights.car1RL.enabled ? "R" : "-";
        }
        Assert.Equal("B-B--R-R--B", seen);
    }
}
