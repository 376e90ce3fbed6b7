/*
 * Pause menu actions: Back closes the pause canvas and re-enables the other UI canvases, Replay
 * reloads the current scene and ToMain loads Entry. Each one sets Time.timeScale back to 1, since
 * the value is global and outlasts a scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Pause : MonoBehaviour
{

    public GameObject ui_common;
    public GameObject[] canvasToShow;

    public string reloadScene = "Entry";
    public AudioClip clip;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Back()
    {
        SoundManager.instance.PlaySingle(clip);
        if (canvasToShow.Length > 0)
        {
            foreach (GameObject g in canvasToShow)
            {
                // Entries without a Canvas component are skipped.
                Canvas c = g.GetComponent<Canvas>();
                if (c != null)
                {
                    c.enabled = true;
                }
            }
        }
        Time.timeScale = 1;
        ui_common.GetComponentInChildren<Canvas>().enabled = true;
        GetComponentInChildren<Canvas>().enabled = false;
    } 

    public void Replay()
    {
        SoundManager.instance.PlaySingle(clip);
        Time.timeScale = 1;
        GetComponentInChildren<Canvas>().enabled = false;
        // Application.loadedLevelName gives the name of the active scene, so the same level
        // restarts.
        SceneManager.LoadScene(Application.loadedLevelName);
    }

    public void ToMain()
    {
        SoundManager.instance.PlaySingle(clip);
        Time.timeScale = 1;
        SceneManager.LoadScene("Entry");
    }
}
