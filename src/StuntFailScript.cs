using UnityEngine;

public class StuntFailScript : MonoBehaviour {
    /*this script is attached to stunt levels, it is switched off once the stunt is finished*/
}
