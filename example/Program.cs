// Starts the game on the stand-ins and plays one path through the handlers the buttons call and
// the contacts the physics would send, printing the scene and the changed prefs after each step.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static readonly string[] Keys = { "SelectedMode", "CurrentLevel", "SelectedBus", "UserCash", "totalLevels" };
    /// <summary>
    /// Holds each key's value as printed at the previous step; it starts at zero, as GetInt gives
    /// for a key never set, so a key shows up only once it holds a non-zero or new value.
    /// </summary>
    static readonly int[] Last = new int[Keys.Length];

    static void Step(string what, float seconds)
    {
        Host.Run(seconds);
        // Keeps a key only if its value differs from Last at the same index, e.g. UserCash going
        // from 0 to 500 prints as UserCash = 500, then stays silent until it changes again.
        var changed = Keys.Select((key, i) => (key, i, value: PlayerPrefs.GetInt(key))).Where(p => p.value != Last[p.i]).ToList();
        changed.ForEach(p => Last[p.i] = p.value);
        Console.WriteLine("== " + what + ": scene " + Application.loadedLevelName + "; " + string.Join(", ", changed.Select(p => p.key + " = " + p.value)));
    }

    static void Touch(string name)
    {
        // Sends the named object's collider as OnTriggerEnter to every behaviour on the first
        // active object tagged Player, as a physics contact would; Find and FindWithTag skip
        // inactive objects, so a bus must be shown by then.
        GameObject.FindWithTag("Player").SendMessage("OnTriggerEnter", GameObject.Find(name).GetComponent<Collider>());
    }

    static void Main()
    {
        Scenes.AddAll();
        // LoadLevel only queues the scene, which is built at the end of the first frame that Step
        // runs.
        Application.LoadLevel("MainMenu");
        Step("start", 0.1f);
        UnityEngine.Object.FindObjectOfType<MainMenuScriptNew>().FreeModeClicked();
        Step("Free mode", 0.1f);
        UnityEngine.Object.FindObjectOfType<LevelSelectionScript>().LevelButtonClicked(0);
        Step("level 1", 1.1f);
        UnityEngine.Object.FindObjectOfType<BusSelectionScriptNew>().SelectButtonClicked();
        Step("bus 1", 2.7f);
        UnityEngine.Object.FindObjectOfType<ObjectiveDialogScript>().OkButtonClicked();
        Step("objective OK", 0.5f);
        Touch("Coin");
        Step("coin", 0.6f);
        Touch("Gate");
        Step("checkpoint", 0.1f);
        Touch("StuntFinish");
        Step("stunt finish", 7.5f);
        UnityEngine.Object.FindObjectOfType<GameCompleteScript>().NextButtonClicked();
        Step("Next", 0.1f);
    }
}
