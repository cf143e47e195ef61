/*
 * Runs the main menu: Start initializes Unity Ads, resets the dialogs and, every third time this
 * scene starts until the player rates, opens the rate dialog. Buttons save the chosen mode and
 * load level selection, open store pages, or open the exit dialog, which first tries a Unity ad
 * and otherwise an interstitial from GoogleMobileAdsDemoScript. The menu buttons and each dialog
 * are toggled together so only one of them is visible.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class MainMenuScriptNew : MonoBehaviour
{
    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    void Start()
    {
        Time.timeScale = 1;
       
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        // The counter starts at 1 and is saved incremented after every Start, so the dialog shows
        // when it reads 3, 6, 9 and so on, unless AlreadyRated is 1.
        int rateDialogVal = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
        if (alreadyRated == 0 && rateDialogVal % 3 == 0)
        {
            ShowRateDialog();
        }
        rateDialogVal++;
        PlayerPrefs.SetInt("ShowRateDialog", rateDialogVal);
    }
    public void PlayButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Loads the next scene by build index, so it depends on the build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void FreeModeClicked()
    {
        // Modes are saved under SelectedMode as 1 free, 2 time trial and 3 arcade.
        PlayerPrefs.SetInt("SelectedMode", 1);
        Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();


    }
    public void TimeTrialModeClicked()
    {
        PlayerPrefs.SetInt("SelectedMode", 2);
        Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
    }
    public void ArcadeModeClicked()
    {
        PlayerPrefs.SetInt("SelectedMode", 3);
        Application.LoadLevel("LevelSelection");
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {
        // Escape is also the Android back button, so pressing back opens the exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }
    #region ratingbuttons

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }
    public void LikeButtonClicked()
    {
        // Setting AlreadyRated stops Start from showing the rate dialog again; Later does not set
        // it, so the dialog returns on a later third start.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("market://details?id=com.example.offroadbusgame");
    }

    public void LaterButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);

    }
    #endregion
    #region ExitDialogButtons


    public void ShowExitDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // An ad is attempted every time the exit dialog opens, whether through Escape or
        // QuitButtonClicked.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);



    }

    public void YesButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    public void NoButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);
    }

    public void QuitButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ShowExitDialog();
    }
    #endregion

    public void MoreAppsButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.OpenURL("market://search?q=pub:Example Studio");
    }

}
