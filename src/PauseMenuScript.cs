using UnityEngine;

public class PauseMenuScript : MonoBehaviour {
    /*this script is attached to the pause dialog, the game is paused while the dialog is shown*/
    public static bool isGamePaused;

    void OnEnable()
    {
        isGamePaused = true;
    }
    void OnDisable()
    {
        isGamePaused = false;
    }
}
