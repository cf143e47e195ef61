using UnityEngine;

public class PassengerScript : MonoBehaviour {
    /*this script is attached to the passenger walking to the parked bus, it counts itself in when it reaches the bus*/
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            FinalPositionScript.PassengerCount++;
        }
    }
}
