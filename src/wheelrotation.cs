using UnityEngine;

public class wheelrotation : MonoBehaviour {
    /*this script turns the wheels of an opponent, it is switched off when the opponent arrives*/
    public GameObject[] wheels;

    void Update()
    {
        foreach (GameObject wheel in wheels)
        {
            wheel.transform.localEulerAngles = new Vector3(wheel.transform.localEulerAngles.x + Time.deltaTime * 360, wheel.transform.localEulerAngles.y, wheel.transform.localEulerAngles.z);
        }
    }
}
