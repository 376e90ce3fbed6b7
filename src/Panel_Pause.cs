using UnityEngine;
using UnityEngine.SceneManagement;

public class Panel_Pause : MonoBehaviour
{
    public Panel_Pause()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Time.timeScale must go back to 1 here, or gameplay stays frozen after pausing.
    /// </summary>
    public void Panel_Pause_Resume()
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }

    public void Panel_Pause_Back()
    {
        // Restored before loading, since timeScale carries over into the next scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("IQTest Level Select");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
