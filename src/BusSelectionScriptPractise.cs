/*
 * Lets the player page through buses 1 to 4 on a camera rail. The arrow handlers change currentBus
 * and shift the models in AllBuses along z, while FixedUpdate eases the camera's x toward
 * CameraVal[currentBus]. Cash and ownership use the same PlayerPrefs keys as the other selection
 * screen ("UserCash", "BusNStatus", "SelectedBus"), and buying goes through BuyButtonClicked and
 * the dialog handlers. Selecting an owned bus, or bus 1, loads the current level straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Practice variant. currentBus runs over buses 1..4, as in BusSelectionScriptNew, and indexes
/// CameraVal and AllBuses directly.
/// </summary>
public class BusSelectionScriptPractise : MonoBehaviour {
	public Text cashText;
	public Camera MyCamera;
	public GameObject BuyButton;
	public GameObject Locked;
	public int[] busPrices;
	public Text BusPriceText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
	public GameObject leftButton, rightButton, VideoButton;
	/// <summary>
	/// Indexed by currentBus, so it needs at least five entries to reach bus 4.
	/// </summary>
	public GameObject[] AllBuses;
	public GameObject Bus5,Bus6,Bus7,Bus8;
	public GameObject busInfo5,busInfo6,busInfo7,busInfo8;
	int currentBus;
	public GameObject unlockAll;
	
	/// <summary>
	/// Camera x for each bus number; the arrows never reach index 0, and index 4 is the right-hand
	/// limit because RightButtonClicked stops at Length - 1.
	/// </summary>
	float[] CameraVal = new float[]{446.31f,444f,442f,440f,438f};

	void Awake()
	{
		cashText.text=" " + PlayerPrefs.GetInt("UserCash");
	}
	
	void Start()
	{
		currentBus = 1;
		
		Time.timeScale = 1;
	}
	void FixedUpdate()
	{
		// Time.deltaTime in FixedUpdate is the fixed step, so t is 0.2 at the default 0.02 s,
		// which SmoothStep turns into about 0.104. Each step therefore covers about a tenth of the
		// remaining gap, and the camera eases toward the target and only approaches it.
		MyCamera.transform.localPosition = new Vector3 (Mathf.SmoothStep (MyCamera.transform.localPosition.x, CameraVal [currentBus], Time.deltaTime * 10f), MyCamera.transform.localPosition.y , MyCamera.transform.localPosition.z);
	}

	public void unlockAllButtonClicked()
	{
	}

	public void UnLockEveryThing()
	{
		// Marks buses 2 to 4 as owned and refreshes the lock UI for the bus on show; unlockAll
		// must be assigned.
		PlayerPrefs.SetInt("Bus2Status",1);
		PlayerPrefs.SetInt("Bus3Status",1);
		PlayerPrefs.SetInt("Bus4Status",1);
		
		BusStatus(currentBus);
		unlockAll.SetActive (false);
	}

	void HideAllInfo()
	{
		// Clears every info panel so that the arrow handlers can then show exactly one.
		busInfo5.SetActive (false);
		busInfo6.SetActive (false);
		busInfo7.SetActive (false);
		busInfo8.SetActive (false);
	}
	
	
	void Update()
	{

	}

	public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel("LevelSelection");
	}

	public void LeftButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// At bus 1 only the click plays. Otherwise the model and info panel for the new, lower bus
		// are shown, so from bus 3 Bus6 and busInfo6 are shown.
		if (currentBus == 1) {
			return;
		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus5.SetActive (true);
			HideAllInfo ();
			busInfo5.SetActive (true);
		}else if (currentBus == 3) {
			HideAllBuses ();
			Bus6.SetActive (true);
			HideAllInfo ();
			busInfo6.SetActive (true);
		}else if (currentBus == 4) {
			HideAllBuses ();
			Bus7.SetActive (true);
			HideAllInfo ();
			busInfo7.SetActive (true);
		}

		// The step back mirrors RightButtonClicked: the newly selected bus moves 5 forward in z and
		// the previous one 5 back.
		currentBus--;
		AllBuses [currentBus].transform.localPosition=new Vector3(AllBuses[currentBus].transform.localPosition.x,AllBuses[currentBus].transform.localPosition.y,AllBuses[currentBus].transform.localPosition.z+5);
		AllBuses [currentBus + 1].transform.localPosition=new Vector3(AllBuses[currentBus + 1].transform.localPosition.x,AllBuses[currentBus + 1].transform.localPosition.y,AllBuses[currentBus + 1].transform.localPosition.z-5);
	}

	void HideAllBuses()
	{
		Bus5.SetActive (false);
		Bus6.SetActive (false);
		Bus7.SetActive (false);
		Bus8.SetActive (false);
	}

	public void RightButtonClicked()
	{
		Debug.Log("Current Bus "+currentBus);
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

		// Stops at bus 4. Moving from 2 to 3 moves AllBuses[3] 5 forward in z and AllBuses[2] 5
		// back, and the Bus5 to Bus8 models and info panels are left as they are.
		if (currentBus == CameraVal.Length - 1)
			return;
		currentBus++;

		AllBuses [currentBus].transform.localPosition=new Vector3(AllBuses[currentBus].transform.localPosition.x,AllBuses[currentBus].transform.localPosition.y,AllBuses[currentBus].transform.localPosition.z+5);
		AllBuses [currentBus - 1].transform.localPosition=new Vector3(AllBuses[currentBus - 1].transform.localPosition.x,AllBuses[currentBus - 1].transform.localPosition.y,AllBuses[currentBus - 1].transform.localPosition.z-5);
		
	}

	void BusStatus(int busNumber)
	{
		// Called only from UnLockEveryThing in this class. Bus 1 and status 1 hide the lock, the
		// buy button and the price, while status 0, the default for a missing key, shows them with
		// the price from busPrices[busNumber - 2].
		if (busNumber != 1) 
		{
			int busStatus=PlayerPrefs.GetInt("Bus"+busNumber+"Status");
			if(busStatus==0)
			{
				Locked.SetActive(true);
				BuyButton.SetActive(true);
				BusPriceText.text = busPrices[busNumber-2]+"XP";
			}
			else if(busStatus==1)
			{
				Locked.SetActive(false);
				BuyButton.SetActive(false);
				BusPriceText.text = string.Empty;
			}
		}
		else if (busNumber == 1)
		{
			Locked.SetActive(false);
			BuyButton.SetActive(false);
			BusPriceText.text = string.Empty;
		}
	}

	public void BuyButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		int usercash=PlayerPrefs.GetInt("UserCash");
		// Reached from SelectButtonClicked only for buses 2 to 4 that are not owned, and the price
		// index is the bus number minus 2.
		if (usercash >= busPrices[currentBus-2]) {
			BuyDialog.SetActive(true);
			HideLockedButtons();
		} else {
			NotEnoughCashDialog.SetActive(true);
			HideLockedButtons();
		}
	}

	void HideLockedButtons()
	{
		BuyButton.SetActive(false);
		Locked.SetActive(false);
		leftButton.SetActive(false);
		rightButton.SetActive(false);
	}

	void ShowLockedButtons()
	{
		BuyButton.SetActive(true);
		Locked.SetActive(true);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
	}

	public void OkButtonNotEnoughCash()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		NotEnoughCashDialog.SetActive(false);
		ShowLockedButtons ();
	}

	public void NoButtonClickedBuyDialog()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		BuyDialog.SetActive(false);
		ShowLockedButtons ();
	}

	public void YesButtonClickedBuyDialog()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		BuyDialog.SetActive(false);

		leftButton.SetActive(true);
		rightButton.SetActive(true);

		// The dialog opens only when cash covers the price, so the subtraction is not checked
		// again; for example, 800 minus 500 leaves 300.
		PlayerPrefs.SetInt("Bus"+currentBus+"Status",1);
		int usercash=PlayerPrefs.GetInt("UserCash");
		usercash-=busPrices[currentBus-2];
		PlayerPrefs.SetInt("UserCash",usercash);
		
		cashText.text=usercash+string.Empty;
	}

	public void nextButtonClicked()
	{

	}

	public void SelectButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		int busStatus=PlayerPrefs.GetInt("Bus"+currentBus+"Status");
		// Bus 1 needs no status key, and any other bus that is not owned goes to the buy flow.
		if (busStatus == 1 || currentBus==1) {
			PlayerPrefs.SetInt("SelectedBus",currentBus);
			// The level loads at once, with no ad delay.
			int level=PlayerPrefs.GetInt("CurrentLevel");
			Application.LoadLevel("Level"+level);
			GameObject.Find("Loading").GetComponent<Image> ().enabled = true;
		}
		else {
			BuyButtonClicked();
		}
	}
	//when watch video click
	public void VideoButtonClicked() 
	{
		// Only the click sound plays.
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

	}

}
