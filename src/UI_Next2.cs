/*
 * Shows or hides the Next button's canvas in response to UI_Next_Show and UI_Next_Hide
 * notifications, and loads NextScene when GoNext is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Next2 : MonoBehaviour
{
    public string NextScene = "SpringRollFried";
    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Next_Show");
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Next_Hide");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UI_Next_Show()
    {
        // GetComponentInChildren also checks this GameObject, so the first Canvas found here or
        // below is toggled.
        GetComponentInChildren<Canvas>().enabled=true;
    }
    public void UI_Next_Hide()
    {
        GetComponentInChildren<Canvas>().enabled = false;
    }
    public void GoNext()
    {
        SceneManager.LoadScene(NextScene);
    }
}
