/*
 * Turns on MobileInput's boost when the object tagged mycar enters and turns it off 3 seconds
 * later, while any object leaving the trigger deactivates the pickup.
 */
using UnityEngine;

public class BoostScript : MonoBehaviour
{
    VehicleParent vp;
    GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindWithTag("Player");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "mycar")
        {
            FindObjectOfType<MobileInput>().SetBoost(true);
            
            Invoke("disableBoost",3f);
        }
    }
    void OnTriggerExit()
    {
        gameObject.SetActive(false);
    }
    void disableBoost()
    {
        FindObjectOfType<MobileInput>().SetBoost(false);
    }
}
