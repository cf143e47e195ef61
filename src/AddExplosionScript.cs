/*
 * Blows the player's car apart when an object tagged mycar enters this trigger. It plays a sound,
 * removes every Suspension and disables every Wheel in the scene, and throws the four wheel
 * objects loose as free rigidbodies. Awake picks the car from GameplayScript by the saved bus
 * index, and tyres fills in the sound source and wheels shortly after Start. Timed calls then pin
 * the car's height and later make its rigidbody kinematic, while GameplayScript shows game over.
 */
using EVP;
using UnityEngine;
public class AddExplosionScript : MonoBehaviour
{
    public GameObject[] mycarwheels;
    public GameObject mycar;
    AudioSource ExplosionSound;
    private bool isexplosion;
    void Awake()
    {
        int selectedBus = PlayerPrefs.GetInt("SelectedBus");
        // SelectedBus is one-based: a saved 1 picks cars[0], while a missing key reads as 0 and
        // gives index -1, which is out of range.
        mycar = FindObjectOfType<GameplayScript>().cars[selectedBus - 1];
    }

    // Start is called before the first frame update
    void Start()
    {
        // The lookups by name run 0.1 s after Start, and mycarwheels must already hold at least
        // four slots by then.
        Invoke("tyres", 0.1f);
    }
    void tyres()
    {
        ExplosionSound = GameObject.Find("ExplosionSound").GetComponent<AudioSource>();
        // Each wheel is the first child of its named suspension object, stored front-left,
        // front-right, rear-right, rear-left.
        mycarwheels[0] = GameObject.Find("suspensionFL").transform.GetChild(0).gameObject;
        mycarwheels[1] = GameObject.Find("suspensionFR").transform.GetChild(0).gameObject;
        mycarwheels[2] = GameObject.Find("suspensionRR").transform.GetChild(0).gameObject;
        mycarwheels[3] = GameObject.Find("suspensionRL").transform.GetChild(0).gameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "mycar" && !isexplosion)
        {
            // The flag makes the explosion run once, so later entries by the car are ignored.
            isexplosion = true;
            print("hit");
            ExplosionSound.Play();
            Invoke("freezepos", 0.4f);
            Suspension[] suspensions = FindObjectsOfType<Suspension>();

            foreach (Suspension suspension in suspensions)
            {
                Destroy(suspension.gameObject.GetComponent<Suspension>());
            }
            Wheel[] wheels = FindObjectsOfType<Wheel>();
            foreach (Wheel wheel in wheels)
            {
                wheel.enabled = false;
            }

            foreach (GameObject mycarwheel in mycarwheels)

            {
                // Each wheel gets its own rigidbody pushed along world forward and a sphere
                // collider on its first child, and clearing the parent lets it fly off separately.
                mycarwheel.AddComponent<Rigidbody>();
                mycarwheel.GetComponent<Rigidbody>().AddForce(Vector3.forward * 500f);
                mycarwheel.transform.GetChild(0).gameObject.AddComponent<SphereCollider>();
                mycarwheel.transform.parent = null;
            }
            if (gameObject.tag == "DastiBomb")
            {
                Invoke("isKinemetic", 5f);
                FindObjectOfType<GameplayScript>().ShowGameOver();
                gameObject.SetActive(false);
            }
            Invoke("isKinemetic", 3f);
            FindObjectOfType<GameplayScript>().ShowGameOver();
        }
    }
    void freezepos()
    {
        mycar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
    }
    void unfreezey()
    {
        mycar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }
    void isKinemetic()
    {
        print("isKinemetic");
        mycar.GetComponent<Rigidbody>().isKinematic = true;
    }

    void OnExplosionSound()
    {
        ExplosionSound.Play();
    }
    void OffExplosionSound()
    {
        ExplosionSound.Stop();
    }
}
