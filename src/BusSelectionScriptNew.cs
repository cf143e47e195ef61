/*
 * Drives a bus-selection screen in which the arrows step currentBus through buses 1 to 4 and show
 * the matching model (bus n shows the model named Bus with n + 4, so bus 1 shows Bus5). BusStatus
 * shows a lock, buy button and price for buses not yet owned. Ownership and cash are kept in
 * PlayerPrefs under "BusNStatus" (0 locked, 1 owned) and "UserCash", and buying goes through
 * BuyButtonClicked, then one of the dialog handlers. Owning the Soomla no-ads item unlocks every
 * bus through UnLockEveryThing; this is checked at Start, on store initialisation and on purchase.
 * Selecting an owned bus stores SelectedBus, shows an interstitial after 0.5 s and loads the
 * current level after 2.5 s, and a finished rewarded video adds 500 cash.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using Soomla.Store;


public class BusSelectionScriptNew : MonoBehaviour {
	public Text cashText;
	public GameObject BuyButton;
	public GameObject Locked;
	/// <summary>
	/// Indexed by bus number minus 2 because bus 1 is free, so bus 2 costs busPrices[0] and bus 4
	/// costs busPrices[2].
	/// </summary>
	public int[] busPrices;
	public Text BusPriceText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
	public GameObject leftButton, rightButton, VideoButton;
	public GameObject Bus5,Bus6,Bus7,Bus8;
	/// <summary>
	/// Selected bus number, set to 1 in Start and read by Update, BusStatus, the buy handlers and
	/// SelectButtonClicked.
	/// </summary>
	int currentBus;
	public GameObject unlockAll;
	/// <summary>
	/// Read in SelectButtonClicked and kept here so that loadlevel, run later by Invoke, can build
	/// the scene name.
	/// </summary>
	int currentlevel;

	void Awake()
	{
		
		// The handlers are added here and removed in OnDestroy, so the static store events stop
		// calling into this component once it is destroyed.
		StoreEvents.OnSoomlaStoreInitialized+= onSoomlaStoreInitialized;
		StoreEvents.OnItemPurchased += onItemPurchased;

		cashText.text=" " + PlayerPrefs.GetInt("UserCash");

	}

	void OnDestroy()
	{
		StoreEvents.OnSoomlaStoreInitialized-= onSoomlaStoreInitialized;
		StoreEvents.OnItemPurchased -= onItemPurchased;
	}
	
	void Start()
	{

		currentBus = 1;
		
		// The static flag makes the store initialise only once per run, even when this screen is
		// loaded again.
		if(!GameConstants.soomlaInit) {
			GameConstants.soomlaInit = true;
			SoomlaStore.Initialize(new SoomlaIAPScript());
		}
		// Covers an item already owned when the store is initialised; if it is not initialised
		// yet, onSoomlaStoreInitialized makes the same check later.
		if (StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0 && SoomlaStore.Initialized) {
			UnLockEveryThing();
		}

		Time.timeScale = 1;

		// Bus5 is the model for bus 1, matching currentBus = 1.
		HideAllBuses ();
		Bus5.SetActive (true);
	}

	public void unlockAllButtonClicked()
	{
		StoreInventory.BuyItem(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);
		
	}

	public void UnLockEveryThing()
	{
		// Marks buses 2 to 5 as owned, then refreshes the lock UI for the bus now on show.
		PlayerPrefs.SetInt("Bus2Status",1);
		PlayerPrefs.SetInt("Bus3Status",1);
		PlayerPrefs.SetInt("Bus4Status",1);
		PlayerPrefs.SetInt("Bus5Status",1);
		
		BusStatus(currentBus);
		if (unlockAll) {
			unlockAll.SetActive(false);
		}
		else if(unlockAll!=null)
			GameObject.Find("unlockall").SetActive(false);
	}

	public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
		
		
		if (pvi.ItemId.Equals(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)) {
			UnLockEveryThing();
		}
		
		
	}

	public void onSoomlaStoreInitialized()
	{
		
		if (StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID) > 0) {
			UnLockEveryThing ();
		}
		
	}

	
	void Update()
	{
		
		// Arrow and video-button visibility is recomputed every frame, so changes other methods
		// make to leftButton, rightButton and VideoButton last only until the next frame.
		if (currentBus == 1) {
			leftButton.SetActive(false);
		} else {
			leftButton.SetActive(true);
		}

		if (currentBus == 4) {
			rightButton.SetActive(false);
		} else {
			rightButton.SetActive(true);
		}
		
		if (Advertisement.IsReady())
		{
			VideoButton.SetActive(true);
		}
		else
			VideoButton.SetActive(false);
	}

	public void LeftButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// Shows the model for currentBus minus 1; for example, from bus 3 Bus6 is shown and
		// currentBus becomes 2.
		if (currentBus == 1) {
		} else if (currentBus == 2) {
			HideAllBuses ();
			Bus5.SetActive (true);
		}else if (currentBus == 3) {
			HideAllBuses ();
			Bus6.SetActive (true);
		}else if (currentBus == 4) {
			HideAllBuses ();
			Bus7.SetActive (true);
		}else if (currentBus == 5) {
			HideAllBuses ();
			Bus8.SetActive (true);
		}
		
		if (currentBus == 1) {
			currentBus=5;
		}
		else
		currentBus --;
		
		BusStatus(currentBus);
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
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

		// Shows the model for currentBus plus 1; from bus 4 no model changes and the number wraps
		// to 1.
		if (currentBus == 1) {
			HideAllBuses ();
			Bus6.SetActive (true);
		}else if (currentBus == 2) {
			HideAllBuses ();
			Bus7.SetActive (true);
		}else if (currentBus == 3) {
			HideAllBuses ();
			Bus8.SetActive (true);
		}

		if(currentBus==4)
			currentBus=1;
		else
		currentBus ++;
		
		BusStatus(currentBus);
		
	}

	void BusStatus(int busNumber)
	{
		// Bus 1 is always treated as owned. For other buses, status 0 (also what GetInt returns
		// for a missing key) shows the lock, the buy button and a price such as busPrices[1] +
		// "XP" for bus 3, and status 1 hides them. Any other value leaves the UI unchanged.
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
				HideLockAndResetPriceAfterInApp();
			}
		}
		else if (busNumber == 1)
		{
			HideLockAndResetPriceAfterInApp();
		}
	}

	void HideLockAndResetPriceAfterInApp()
	{
		if (Locked) {
			Locked.SetActive(false);
		}
		else if(Locked!=null)
			GameObject.Find("locked").SetActive(false);
	
		
		if (BuyButton) {
			BuyButton.SetActive(false);
		}
		else if(BuyButton!=null)
			GameObject.Find("Buy").SetActive(false);

		if (BusPriceText) {
			BusPriceText.text = string.Empty;
		}
		else if(BusPriceText!=null)
			GameObject.Find("BusPrice").GetComponent<Text>().text=string.Empty;
	}

	public void BuyButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		int usercash=PlayerPrefs.GetInt("UserCash");
		// Reached from SelectButtonClicked only for buses 2 to 4, since bus 1 has no price entry.
		// Either outcome hides the lock, the buy button and the arrows while a dialog is open.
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
		// Closing either dialog restores the lock, the buy button and the arrows hidden by
		// HideLockedButtons.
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

		// Cash is not checked again here, since BuyButtonClicked opens this dialog only when cash
		// covers the price; for example, 1200 minus 1000 leaves 200. The lock and buy button stay
		// hidden from HideLockedButtons.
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
		// Bus 1 can be chosen without a status key, and a locked bus opens the buy flow instead.
		if (busStatus == 1 || currentBus==1) {
			PlayerPrefs.SetInt("SelectedBus",currentBus);
			currentlevel=PlayerPrefs.GetInt("CurrentLevel");

			// Invoke calls the methods by name, so renaming showad or loadlevel breaks these
			// calls. The ad appears at 0.5 s and the level loads at 2.5 s, for example "Level3"
			// when CurrentLevel is 3.
			Invoke("showad",0.5f);
			Invoke("loadlevel",2.5f);
			GameObject.Find("Loading").GetComponent<Image> ().enabled = true;
		}
		else {
			BuyButtonClicked();
		}
	}
	private void loadlevel()
	{
		Application.LoadLevel("Level"+currentlevel);
	}
	private void showad()
	{
		// Needs a GoogleMobileAdsDemoScript in the scene to call ShowInterstitial on.
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	//when watch video click
	public void VideoButtonClicked() 
	{
		// Only the "rewardedVideo" placement is shown, and HandleShowResult receives the outcome.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
		
	}

	public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel("LevelSelection");
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			
			
			// Only a finished video pays: 500 is added to the stored cash (300 becomes 800) and
			// the label is updated, while skips and failures are only logged.
			int usercash=PlayerPrefs.GetInt("UserCash");
			usercash+=500;
			PlayerPrefs.SetInt("UserCash",usercash);
			
			cashText.text=usercash+string.Empty;
			
			
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

}
