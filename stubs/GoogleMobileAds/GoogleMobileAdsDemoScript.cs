// Stand-in for the Google interstitial script (ad service): shows nothing, logs and counts.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int interstitialsShown;

    public void ShowInterstitial()
    {
        interstitialsShown++;
        Debug.Log("Interstitial shown");
    }
}
