using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Empties the engine stand-in and the game's statics before each test, and adds the
/// example's scenes in their build order.</summary>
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
        Scenes.AddAll();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static bool Shown(string name) => GameObject.Find(name);
    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static int Logged(string line) => Host.Log.FindAll(l => l == line).Count;

    /// <summary>Builds the scene at the end of one frame; the next frame wakes and starts it.</summary>
    protected static void Open(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>Level 1 with bus 1, the objective confirmed once the player is found; returns the bus.</summary>
    protected static GameObject Play(float leveltime = 120)
    {
        if (PlayerPrefs.GetInt("SelectedBus") == 0) PlayerPrefs.SetInt("SelectedBus", 1);
        Application.LoadLevel("Level1");
        Host.Frame();
        Find<TimeTrialScript>().leveltime = leveltime;
        Host.Run(0.2f);
        Find<ObjectiveDialogScript>().OkButtonClicked();
        return GameObject.FindWithTag("Player");
    }

    protected static void Touch(GameObject target, string message, GameObject other) =>
        target.SendMessage(message, other.GetComponent<Collider>());
}
