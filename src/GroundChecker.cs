/*
 * Keeps a static flag saying whether a "mycar"-tagged collider stays in this trigger; touching a
 * "CrashPlane" shows a failure image, then game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundChecker : MonoBehaviour {

    /// <summary>
    /// Static, so every GroundChecker shares one flag, which starts true before any trigger event.
    /// </summary>
    public static bool isGrounded = true; //create bool for collide

    void OnTriggerStay(Collider other)
    {
            if (other.GetComponent<Collider>().tag.Equals("mycar"))
            {
            isGrounded = true;//change bool to true
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("mycar"))
        {
            isGrounded = false; //change bool to false
        }
    }

    // trigger for crash
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "CrashPlane")
        {
            GameObject.Find("failedimage").GetComponent<Image>().enabled = true;
            // Called by name after two seconds so the failure image shows first; renaming
            // ShowGameOver breaks this call.
            Invoke("ShowGameOver", 2f);
        }
    }

    void ShowGameOver()
    {
        Object.FindObjectOfType<GameplayScript>().ShowGameOver();
    }

}
