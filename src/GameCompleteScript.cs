using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour {
    /*this script is attached to the complete game dialog, dialog is shown when player completes the level
     * Player can go to next level , can proceed to home screen or can restart the level from here */

	// Use this for initialization
	void Start () {
	
	}
    public void NextButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        Debug.Log(currentLevel);
        PlayerPrefs.SetInt("CurrentLevel", currentLevel + 1);
        if (currentLevel < 10)
        {
            Application.LoadLevel("Level" + PlayerPrefs.GetInt("CurrentLevel", 1));
            Debug.Log("Next button Clikc ,level loaded " + PlayerPrefs.GetInt("CurrentLevel", 1));
        }
        else
            Application.LoadLevel("MainMenu");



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
        Application.LoadLevel("MainMenu");
    }
   
   
}
