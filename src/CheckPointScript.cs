/*
 * Reacts to what this object hits. Fast hits on opponents stop their spline movement, and hurdles
 * drain a health bar until game over. Coins are collected with a sound and particles, checkpoints
 * give way to the next one, and the stunt end zone finishes the level. The speed test reads the
 * BusSpeed value that VehicleNitro saves each frame.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class CheckPointScript : MonoBehaviour
{

    public static bool isOver;
    public int checkpointcount;
    GameObject checkpointParent;
    public Image healthBar;
    public int coinCounter;
    public GameObject particles;
    public AudioSource adsource;
    public AudioClip coinCollection;
    // Start is called before the first frame update
    void Start()
    {
    }
    public void OnCollisionEnter(Collision collision)
    {
        // BusSpeed times 3 must exceed 60, so the saved speed must be above 20 before the
        // opponent's splineMove is stopped.
        if (collision.gameObject.tag == "opponents" && PlayerPrefs.GetFloat("BusSpeed") * 3 > 60f)
        {
            Debug.Log("Speed Is Ok " + collision.gameObject.tag);
            collision.transform.GetComponent<SWS.splineMove>().Stop();
        }
        if (collision.gameObject.tag == "hurdles")
        {

            // Each hurdle removes a quarter, so four hits from full give exactly 0, which the
            // equality test below then matches.
            healthBar.fillAmount -= 0.25f;
            Debug.Log(healthBar.fillAmount);
            checkStatusOfFillbar();

        }
    }
    void checkStatusOfFillbar()
    {
        // Game over is shown only while the level is not yet complete.
        if (healthBar.fillAmount == 0 && !GameplayScript.isGameComplete)
        {
            FindObjectOfType<GameplayScript>().ShowGameOver();
        }
    }

    public void enableNextCheckPoint()
    {
        if (checkpointParent.transform.childCount != 0)
        {
            // checkpointcount is not changed here; with the default 0, unparenting the reached
            // checkpoint shifts the next sibling into index 0, so that one is enabled.
            checkpointParent.transform.GetChild(checkpointcount).gameObject.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Coin")
        {
            particles.SetActive(true);
            other.gameObject.SetActive(false);
            GameplayScript.CoinSUpdated();
            transform.GetComponent<AudioSource>().PlayOneShot(coinCollection);
            Invoke("ParticlesActive", 0.5f);
        }
        if (other.gameObject.tag.Equals("checkpoint"))
        {

            // The trigger sits two levels down: its parent is one checkpoint, and that parent's
            // parent holds all of them.
            checkpointParent = other.transform.parent.parent.gameObject;
            other.transform.parent.gameObject.SetActive(false);
            other.transform.parent.gameObject.transform.parent = null;

            enableNextCheckPoint();
        }

        if (other.gameObject.tag.Equals("stuntfinalposition"))
        {
            // At the end zone the camera stops following, the buttons hide, isOver is set,
            // steering input becomes -1, the timers are switched off, and completion shows after
            // 2.5 seconds.
            Camera.main.GetComponent<EVP.VehicleCameraController>().target = null;
            FindObjectOfType<GameplayScript>().HideGameButtons();
            isOver = true;
            FindObjectOfType<VehicleStandardInput>().SetSteerInput(-1);
            FindObjectOfType<TimeTrialScript>().enabled = false;
            if (FindObjectOfType<StuntFailScript>())
            {
                FindObjectOfType<StuntFailScript>().enabled = false;
            }

            GameObject.Find("LevelCompleteText").GetComponent<Text>().enabled = true;
            Invoke("ShowAd", 0.5f);
            Invoke("GameComplete", 2.5f);
        }
    }

    void ParticlesActive()
    {
        particles.SetActive(false);
    }
    void ShowAd()
    {
    }
    public void GameComplete()
    {
       
        FindObjectOfType<GameplayScript>().ShowGameComplete();
    }
}
