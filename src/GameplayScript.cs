/*
 * Runs a single play session: Awake enables the saved bus and spawns the environment prefab from
 * Resources, Start resets the static flags and loads the countdown from TimeTrialScript, and
 * Update ticks that countdown once ObjectiveDialogScript sets isGameStarted. Success and failure
 * follow parallel Invoke chains: a result image and sound, a wait overlay after 2 seconds, an
 * interstitial 1.5 seconds later, then the result dialog 1 second after that. Completing a level
 * pays cash, may raise the environment unlock counter and can raise the saved count of unlocked
 * levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EVP;


public class GameplayScript : MonoBehaviour
{
    /*ths script is used to give control of gameplay if anything is faulty the complete gameplay goes wrong 
	* The environment is loaded at runtime and the level timer is handled here*/


    public GameObject[] GameButtons;
    /// <summary>
    /// Static flags shared with other scripts; isGameComplete stops the timeout branch in Update
    /// from calling ShowGameOver again.
    /// </summary>
    public static bool isGameStarted;
    public static bool isGameComplete;
    public Text TimeText;
    /// <summary>
    /// Seconds left, copied from TimeTrialScript.leveltime in Start and reduced in Update.
    /// </summary>
    float currentTime = 0;
    public GameObject GameCompleteDialog, GameFailDialog;
    public Text RewardText;
    public GameObject Complete;
    public GameObject pleaseWaitimg;
    /// <summary>
    /// While either is true Update turns the player about x at 50 degrees per second; right adds to
    /// the angle, left subtracts.
    /// </summary>
    public bool isAirRight = false, isAirLeft = false;
    public GameObject pausedialouge;
    public AudioSource nitrobuttonsound;
    public Text objectivetext;
    public GameObject player;
    public GameObject[] cars;
    public GameObject[] activecoins;
    public static int activecoin;
    #region Loading Enviroment

    void Awake()
    {

        int selectedBus = PlayerPrefs.GetInt("SelectedBus");
        selectedbus(selectedBus);
        Debug.Log(PlayerPrefs.GetInt("CurrentLevel", 1));

        // The environment prefab is loaded by name from a Resources folder and instantiated at
        // runtime instead of living in the scene.
        Instantiate(Resources.Load("Off Road Ultr4 ENV"));
        activecoin = 0;


    }
#endregion
    // Use this for initialization
    void Start()
    {

        Time.timeScale = 1;
        isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();
        currentTime = FindObjectOfType<TimeTrialScript>().leveltime;
        if (GameObject.Find("Opponent"))
        {
            CheckPointScript.isOver = false;

        }
        // player stays unset until Getplayer runs 0.1 seconds after Start.
        Invoke("Getplayer", 0.1f);


    }
    /// <summary>
    /// The stored bus number is treated as 1-based: 1 enables cars[0].
    /// </summary>
    public void selectedbus(int busnum)
    {
        cars[busnum - 1].SetActive(true);
    }
    void Getplayer()
    {

        player = GameObject.FindWithTag("Player");
        // The bus stays frozen until ShowGameButtons releases it when the objective dialog is
        // confirmed.
        player.GetComponent<Rigidbody>().isKinematic = true;
        isAirLeft = false;
        isAirRight = false;

    }
    public static void CoinSUpdated()
    {
    }

    public void HideGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(false);
        }
    }
    public void ShowGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(true);
        }
        player.GetComponent<Rigidbody>().isKinematic = false;
        // Control scheme, default 2: 2 shows buttons 0 and 1, 1 shows only button 2, 3 hides all
        // three and switches VehicleStandardInput to tilt; other values keep every button from the
        // loop above. GameButtons needs at least three entries.
        int controls = PlayerPrefs.GetInt("Controls", 2);
        if (controls == 2)
        {
            GameButtons[0].SetActive(true);
            GameButtons[1].SetActive(true);
            GameButtons[2].SetActive(false);
        }
        if (controls == 1)
        {
            GameButtons[2].SetActive(true);
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);

        }
        if (controls == 3)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
            GameButtons[2].SetActive(false);
            FindObjectOfType<VehicleStandardInput>().SetTilt();
        }
    }
    void Update()
    {
        PlayerPrefs.SetFloat("Time", Time.fixedTime);
        // The countdown runs only while started and not paused; at zero the else branch ends the
        // game once.
        if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
        {
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
        {
            ShowGameOver();
        }

        if (isAirRight == true)
        {
            // Multiplying by Time.deltaTime keeps the turn rate at 50 degrees per second
            // regardless of frame rate.
            player.transform.eulerAngles = new Vector3(player.transform.eulerAngles.x + Time.deltaTime * 50, player.transform.eulerAngles.y, player.transform.eulerAngles.z);
        }
        else if (isAirLeft == true)
        {
            player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x - Time.deltaTime * 50, player.transform.localEulerAngles.y, player.transform.localEulerAngles.z);
        }
    }
    public void ShowGameOver()
    {
        isGameComplete = true;
        HideGameButtons();
        GameObject.Find("failedimage").GetComponent<Image>().enabled = true;
        if (GameObject.Find("Racing Controls"))
        {
            GameObject.Find("Racing Controls").SetActive(false);
        }
        GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();
        // pleasewaitFail runs at 2 s, ShowGameADonFail 1.5 s later and GameFailDialogue 1 s after
        // that, so the fail dialog appears about 4.5 s after the result.
        Invoke("pleasewaitFail", 2);
    }
    void pleasewaitFail()
    {
        pleaseWaitimg.SetActive(true);
        player.GetComponent<Rigidbody>().isKinematic = true;
        GameObject.Find("failedimage").GetComponent<Image>().enabled = false;

        Invoke("ShowGameADonFail", 1.5f);
    }

    void ShowGameADonFail()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("GameFailDialogue", 1f);

    }

    void GameFailDialogue()
    {
        pleaseWaitimg.SetActive(false);
        GameFailDialog.SetActive(true);

    }

    public void ShowGameComplete()
    {

        GameObject.Find("completeimg").GetComponent<Image>().enabled = true;
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // Finishing level 4 raises environmentUnlocked to 1 and level 7 raises it to 2, each only
        // if it is still below that; the counter is static and not written to PlayerPrefs here.
        if (currentLevel == 4 && GameConstants.environmentUnlocked < 1)
        {
            GameConstants.environmentUnlocked += 1;
        }
        else if (GameConstants.environmentUnlocked < 2 && currentLevel == 7)
        {
            GameConstants.environmentUnlocked += 1;
        }
        else
        {
            Debug.Log("All Environments Unlocked");
        }
        Debug.Log("Current Level Played " + currentLevel);

        int cash = PlayerPrefs.GetInt("UserCash");
        // Reward is 500 per level number, e.g. level 3 adds 1500 to UserCash.
        cash += 500 * currentLevel;
        RewardText.text = 500 * currentLevel + "";

        PlayerPrefs.SetInt("UserCash", cash);
        // Only finishing the highest unlocked level raises totalLevels, and never past 10;
        // replaying an earlier level leaves it unchanged.
        if (currentLevel == totalLevels && totalLevels < 10)
        {
            totalLevels += 1;
            PlayerPrefs.SetInt("totalLevels", totalLevels);
        }

        isGameComplete = true;
        HideGameButtons();
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        // Same timing as the fail path: wait overlay at 2 s, ad at 3.5 s, complete dialog at 4.5
        // s.
        Invoke("pleasewait", 2);
    }
    void pleasewait()
    {
        pleaseWaitimg.SetActive(true);
        GameObject.Find("completeimg").GetComponent<Image>().enabled = false;
        Invoke("ShowGameAD", 1.5f);

    }

    void ShowGameAD()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("GameCompleteDialogue", 1f);

    }

    void GameCompleteDialogue()
    {
        pleaseWaitimg.SetActive(false);
        GameCompleteDialog.SetActive(true);

    }
    string ToMinuteSeconds(float time)
    {
        // Only whole seconds are shown: 125.7 truncates to 125, giving 2 minutes 5 seconds, padded
        // to "2 : 05".
        int minute = (int)time / 60;
        int seconds = (int)time % 60;


        if (seconds < 10)
        {
            return minute + " : 0" + seconds;
        }
        else
        {
            return minute + " : " + seconds;
        }
    }

    public void pausebuttonclicked()
    {

        // A saved counter alternates ad sources: even values try Unity Ads, falling back to the
        // GoogleMobileAdsDemoScript interstitial, and odd values invoke ShowChartboostAd by name
        // after 1 second.
        int AdCallNo = PlayerPrefs.GetInt("AdCallNo", 0);
        if (AdCallNo % 2 == 0)
        {
            print("Call to unity ad");
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
                FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        else
        {
            print("Call to chartboost ad");
            Invoke("ShowChartboostAd", 1.0f);
        }
        AdCallNo++;
        PlayerPrefs.SetInt("AdCallNo", AdCallNo);
        pausedialouge.SetActive(true);
        FindObjectOfType<CamSmoothFollow>().reset = true;
        // This class makes the bus non-kinematic again only in ShowGameButtons.
        player.GetComponent<Rigidbody>().isKinematic = true;
    }
    public void NitroButtonClickedDown()
    {
        FindObjectOfType<VehicleNitro>().NitroButtonClickedDown1();
        nitrobuttonsound.Play();
    }
    public void NitroButtonClickedUp()
    {
        FindObjectOfType<VehicleNitro>().NitroButtonClickedUp1();
        nitrobuttonsound.Stop();
    }
    public void ResetButtonClicked()
    {
        Vector3 current;
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        current = car.transform.position;
        // Lifts the bus 5 units and sets it upright facing 90 degrees about y, so a flipped
        // vehicle can drop back onto its wheels.
        current.y += 5;
        car.transform.position = current;
        car.transform.localRotation = Quaternion.Euler(0, 90, 0);
    }
}
