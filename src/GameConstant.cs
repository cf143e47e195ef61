/*
 * Holds process-wide static flags and counters that keep their values between scene loads.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour {
    public static bool soomlaInit = false;
}

public static class GameConstants
{

    public static int enviormentNo;
    public static bool soomlaInit;
    public static int environmentUnlocked;
    public static bool animalPicked = false;
   
}
