/*
 * Drives the level selection menu: Start reads the saved totalLevels, makes the highest unlocked
 * level current, hides the lock overlay on each unlocked level and lights star images from
 * per-level ratings. Choosing a level saves CurrentLevel, shows the loading image and loads the
 * bus selection scene after a one second coroutine wait. Back may show a Unity ad before returning
 * to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour
{
    /*this script is attached to the level selection menu where user can select a level,
     * Levels are locked initially and user have to complete the levels to unlock them*/

    GameObject[] locks= new GameObject[10];
    int selectedLevel;
    public GameObject levelLoadDialog,levelbackground;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        levelbackground.SetActive(false);
        locks = new GameObject[10];
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        // Defaults to the newest unlocked level: totalLevels 3 stores CurrentLevel 3 until a
        // button is pressed.
        selectedLevel = totalLevels - 1;
        PlayerPrefs.SetInt("CurrentLevel", (selectedLevel + 1));
        GameObject locksParent = GameObject.Find("Locks");

        // Expects ten children under the object named "Locks", in level order, where child i
        // covers level i + 1.
        for (int i = 0; i < 10; i++)
        {
            locks[i] = locksParent.transform.GetChild(i).gameObject;
        }

        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }
        // All locks are shown first, then the first totalLevels are hidden; GameplayScript keeps
        // totalLevels at 10 or less, matching the ten locks.
        for (int i = 0; i < totalLevels; i++)
        {
            locks[i].SetActive(false);
        }

      
        SetStars(totalLevels);
    }

    void SetStars(int totalLevels )
    {
        for (int i = 0; i < (totalLevels); i++)
        {
            // Ratings are stored per level under "Level" + number + "Stars"; a missing key reads 0
            // and lights no stars.
            int RatingValue = PlayerPrefs.GetInt("Level" + (i + 1)+"Stars");
            
            Debug.Log(PlayerPrefs.GetInt("Level" + i + "Stars"));
            GameObject Level = GameObject.Find("Level" + (i + 1));
            Debug.Log("Stars Get "+RatingValue+ "Star On "+ Level +"" );
            // A rating of 1 to 3 enables that many of the first three child images; any other
            // value leaves them as the scene set them.
            if (RatingValue == 3)
            {
                Level.transform.GetChild(0).GetComponent<Image>().enabled = true;
                Level.transform.GetChild(1).GetComponent<Image>().enabled = true;
                Level.transform.GetChild(2).GetComponent<Image>().enabled = true;
            }
            if (RatingValue == 2)
            {
                Level.transform.GetChild(0).GetComponent<Image>().enabled = true;
                Level.transform.GetChild(1).GetComponent<Image>().enabled = true;
            }
            if (RatingValue == 1)
            {
                Level.transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
        }
    }
    void RatingStars()
    {
    }
    public void LevelButtonClicked(int level)
    {

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Buttons pass a 0-based index, so level 0 stores CurrentLevel 1.
        PlayerPrefs.SetInt("CurrentLevel", level + 1);
        Debug.Log(PlayerPrefs.GetInt("CurrentLevel"));
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        StartCoroutine(LevelLoad("BusSelection"));
    }
    IEnumerator LevelLoad(string name)
     {
         // The wait uses scaled time, which Start sets to 1 so it ends.
         yield return new WaitForSeconds(1.0f);
  
         Application.LoadLevel(name);
     }

   

	public void SelectButtonClicked()
	{
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
	}
    
    // Update is called once per frame
    void Update()
    {
    }
    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        
        Application.LoadLevel("MainMenu");
    }
}
