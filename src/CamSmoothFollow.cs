using UnityEngine;

public class CamSmoothFollow : MonoBehaviour {
    /*this script is attached to the following camera, reset is set when the game is paused*/
    public bool reset;
}
