using UnityEngine;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour {
    /*This script is attached to the game fail dialogue , when player fails to complete the level this dialogue is shown*/

    public Transform cars;
   
    // Use this for initialization
    void Start () {
     
    }
   public void RestartButtonClicked()
    {
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel(Application.loadedLevel);

    }
 
    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("MainMenu");
    }
}
