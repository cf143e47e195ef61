using UnityEngine;

public class TimeTrialScript : MonoBehaviour {
    /*this script holds the time given for the level, the gameplay clock starts from it*/
    public float leveltime;
}
