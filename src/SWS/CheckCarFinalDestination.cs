/*
 * Acts as a destination trigger for spline-driven vehicles. When a collider with a splineMove
 * among its parents enters, it logs the hit and disables the wheelrotation component found in that
 * collider's parents.
 */
using UnityEngine;

namespace SWS
{
    public class CheckCarFinalDestination : MonoBehaviour
    {
        public GameplayScript gms;
        // Use this for initialization
        void Start()
        {
            gms = FindObjectOfType<GameplayScript>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnTriggerEnter(Collider collider)
        {
            Debug.Log("Destination Trigger with " + collider.gameObject.name);
            if (collider.gameObject.GetComponentInParent<splineMove>())
            {
                Debug.Log("Destination ");
                collider.transform.GetComponentInParent<wheelrotation>().enabled = false;
            }

        }
    }
}
