using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour {
    GameObject LevelParent;
    public Text LevelText;
    // Use this for initialization
    void Start()
    {
        LevelParent = GameObject.Find("Levels");

    }

    // Update is called once per frame
    void Update()
    {

    }
}
