using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Empties the engine stand-in and the game's statics before each test, and builds
/// the objects the scripts look up.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        GameConstants.soomlaInit = false;
        GameConstants.environmentUnlocked = 0;
        CheckPointScript.isOver = false;
        GroundChecker.isGrounded = true;
        PauseMenuScript.isGamePaused = false;
        FinalPositionScript.PassengerCount = 0;
        Obj("buttonclick").AddComponent<AudioSource>();
    }

    /// <summary>Registers empty scenes in build order; the test's own objects stand in scene 0.</summary>
    protected static void Scenes(params string[] names)
    {
        foreach (string name in names) Host.AddScene(name, () => { });
    }

    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }
}
