/*
 * Runs a nitro boost on this object's rigidbody along with its visual effects. Driving through an
 * object tagged nitro switches the boost on. While the car is under maxVelocity, the boost pushes
 * it forward, drains nitrobar and widens the main camera's view toward EndLook. An empty bar or a
 * button release ends it, and the view and ambient light ease back. Each frame it also saves the
 * car's speed as BusSpeed.
 */
using System;
using UnityEngine;
using EVP;
using UnityEngine.UI;

public class VehicleNitro : MonoBehaviour
{

    public enum Mode { Acceleration, Impulse }

    public Mode mode;
    public float startLook;
    public float EndLook;

    [Range(10.0f, 70.0f)]
    bool NitroClicked;
    public Image nitrobar;

    bool nitrobarimage;
    bool isnitrofinish;
    public GameObject Car1AfterBurner1;
    public GameObject Car1AfterBurner2;

    GameObject Nitrobutton1;

    bool isAirRight;
    bool isAirLeft;

    VehicleCameraController MainCameraController;
    public float value = 10.0f;

    public float maxVelocity = 50;
    private Rigidbody m_rigidbody;

    private bool isNitro;
    bool isambient;

    void Awake()
    {
        MainCameraController = GameObject.Find("Main Camera").GetComponent<VehicleCameraController>();
    }
    // Start is called before the first frame update
    void Start()
    {
        isnitrofinish = true;
        isAirLeft = false;
        isAirRight = false;
    }
    public void AirRiightButtonDown()
    {
        FindObjectOfType<GameplayScript>().isAirRight = true;
    }
    public void AirRiightButtonUp()
    {
        FindObjectOfType<GameplayScript>().isAirRight = false;
    }
    public void AirLeftButtonDown()
    {
        FindObjectOfType<GameplayScript>().isAirLeft = true;
    }
    public void AirLeftButtonUp()
    {
        FindObjectOfType<GameplayScript>().isAirLeft = false;
    }
    void OnEnable()
    {
        m_rigidbody = this.GetComponent<Rigidbody>();
    }
    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetFloat("BusSpeed", m_rigidbody.velocity.magnitude);
        if (Input.GetKeyDown(KeyCode.P))
        {
            print("In P");
        }
        // Impulse mode pushes once per rendered frame in Update, while Acceleration mode pushes in
        // FixedUpdate.
        if (mode == Mode.Impulse)
        {
            if (NitroClicked)
            {
                if (m_rigidbody.velocity.magnitude < this.maxVelocity)
                {
                    m_rigidbody.AddRelativeForce(Vector3.forward * this.value, ForceMode.Impulse);
                }
            }
        }

        if (nitrobarimage == true)
        {
            if (nitrobar.fillAmount < 1)
            {
                // At 35 per second the bar refills within about 0.03 s, so it stays nearly full
                // while the car is inside a pickup.
                nitrobar.fillAmount += (35 * Time.deltaTime);
            }

        }

        if (nitrobar.fillAmount == 0f)
        {
            if (isnitrofinish == true)
            {
                NitroButtonClickedUp1();
            }
        }
        if (isambient)
        {
            // Light rises at 5 per second to a cap of 3, then falls at 2 per second to a floor of
            // 1, so going from 3 back to 1 takes one second.
            RenderSettings.ambientIntensity += 5 * Time.deltaTime;

        }
        if (isambient == true && RenderSettings.ambientIntensity >= 3)
        {
            RenderSettings.ambientIntensity = 3;
        }
        if (isambient == false)
        {
            RenderSettings.ambientIntensity -= 2 * Time.deltaTime;

        }
        if (isambient == false && RenderSettings.ambientIntensity < 1f)
        {
            RenderSettings.ambientIntensity = 1;
        }

        if (NitroClicked == true)
        {
            // Update drains 0.3 per second, and Acceleration mode also drains the same amount in
            // FixedUpdate, so a full bar lasts about 1.7 s rather than 3.3 s.
            nitrobar.fillAmount -= 0.3f * Time.deltaTime;
        }
    }

    void FixedUpdate()
    {
        if (mode == Mode.Acceleration)
        {
            if (NitroClicked == true)
            {
                if (this.m_rigidbody.velocity.magnitude < this.maxVelocity)
                {
                    nitrobar.fillAmount -= 0.3f * Time.deltaTime;
                    isNitro = true;
                    this.m_rigidbody.AddRelativeForce(Vector3.forward * this.value, ForceMode.Acceleration);
                    // The view widens at 40 per second up to EndLook, so going from 60 to 80 takes
                    // half a second.
                    if (Camera.main.fieldOfView < EndLook)
                    {
                        Camera.main.fieldOfView += 40 * Time.deltaTime;
                    }
                    if (Camera.main.fieldOfView > EndLook)
                    {
                        Camera.main.fieldOfView = EndLook;
                    }
                }

            }
            if (NitroClicked == false)
            {
                isNitro = false;
            }

        }
        // When isNitro is false the view narrows at 60 per second down to startLook, and in
        // Impulse mode isNitro stays false.
        if (Camera.main.fieldOfView > startLook && isNitro == false)
        {
            Camera.main.fieldOfView -= 60 * Time.deltaTime;
        }
        if (Camera.main.fieldOfView < startLook && isNitro == false)
        {
            Camera.main.fieldOfView = startLook;
        }
    }

    public void NitroButtonClickedDown1()
    {
        NitroClicked = true;
    }
    public void NitroButtonClickedUp1()
    {
        NitroClicked = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The pickup only hides its mesh here, and the object itself is deactivated on exit.
        if (other.GetComponent<Collider>().tag.Equals("nitro"))
        {
            nitrobarimage = true;
            nitrobar.enabled = true;
            NitroClicked = true;
            isambient = true;
            isnitrofinish = true;

            if (other.gameObject.tag.Equals("nitro"))
            {
                other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("nitro"))
        {
            nitrobarimage = false;
            other.gameObject.SetActive(false);

            // The ambient light keeps rising for half a second after the pickup before it fades.
            Invoke("ambientintensity", 0.5f);
        }

    }
    public void ambientintensity()
    {
        isambient = false;
    }
}
