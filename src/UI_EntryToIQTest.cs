using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_EntryToIQTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Sends the player to the IQ test only once, on a later play, by marking it played before
        // loading.
        if (PlayerPrefs.GetInt("GamePlayTimes") >= 1 && GameData2.GetPlayedIQ() == "n")
        {
            GameData2.SetPlayedIQ("y");
            SceneManager.LoadScene("IQTest Level Select");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 进入IQTest Level Select
    /// </summary>
    public void EntryToIQTest()
    {
        SceneManager.LoadScene("IQTest Level Select");
    }
}
