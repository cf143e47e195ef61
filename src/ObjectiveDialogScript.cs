using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {
    /*this script is attached to the objective dialogue, when the player confirms it the level starts*/
    public GameObject ObjectiveDialog;
    // Use this for initialization
    void Start () {
	}
    
    public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }
    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }
    public void OkButtonClicked()
    {
        Time.timeScale = 1;
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();
        
    }
}
