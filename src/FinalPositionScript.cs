/*
 * Detects the player's bus reaching the level's end spot, fills a UI image while it stays inside
 * the trigger, then snaps every bus into place, swaps to the parking camera and starts the
 * passengers walking. Trigger enter and exit set the in-position flag that Update reads each
 * frame, and once the image is full ActivateParking runs. The level is reported complete to
 * GameplayScript when the static PassengerCount equals 1; this class only ever resets it to zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour
{
    /*This script is attached to the final position in the level, when player parks there 
     * the passengers walk to the bus and the level is completed*/


    bool isInParkingPosition;
    /// <summary>
    /// Latches true in ActivateParking so the fill-and-activate branch in Update stops; it is not
    /// cleared on trigger exit.
    /// </summary>
    bool isReadyTostartParking = false;
    public Image parkingImage;
    public GameObject MainCamera, ParkingCamera;
    /// <summary>
    /// Start overwrites this from the first four children of the object named "Cars", so that
    /// object needs at least four children.
    /// </summary>
    public GameObject[] Buses = new GameObject[4];
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads until Start
    /// zeroes it.
    /// </summary>
    public static int PassengerCount;
    bool isPassengerIsInTheBus;
    public GameObject Characters;
    void Start()
    {
        GameObject GO = GameObject.Find("Cars");
        for (int i = 0; i < 4; i++)
        {
            Buses[i] = GO.transform.GetChild(i).gameObject;
        }
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Fill grows by Time.deltaTime, so reaching 1 takes about one second of staying in the
        // trigger; leaving resets it to 0.
        if (isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking)
        {
            parkingImage.fillAmount += Time.deltaTime;
        }
        else if (isInParkingPosition && !isReadyTostartParking)
        {
            ActivateParking();
        }
        // isPassengerIsInTheBus makes this fire once; without it ShowGameComplete would run every
        // frame.
        if (PassengerCount == 1 && !isPassengerIsInTheBus)
        {
            DriveBusAgain();
        }
    }
    void DriveBusAgain()
    {
        isPassengerIsInTheBus = true;
        FindObjectOfType<GameplayScript>().ShowGameComplete();
    }
    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;
        foreach (GameObject car in Buses)
        {
            // Each bus keeps its own height but takes this spot's x, z and rotation, and kinematic
            // stops physics from moving it afterwards.
            car.transform.position = new Vector3(transform.position.x, car.transform.position.y, transform.position.z);
            car.transform.rotation = transform.rotation;
            car.GetComponent<Rigidbody>().isKinematic=true;
        }
        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        transform.FindChild("arrow").gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(false);
        // Invoke finds the method by its string name, so renaming DoorOpenButtonClicked would
        // break this without a compile error.
        Invoke("DoorOpenButtonClicked", 1.5f);
    }
    public void DoorOpenButtonClicked()
    {
        Characters.SetActive(true);
        GameObject GO=transform.FindChild("Characters").gameObject;
        GO.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);

        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }

}
