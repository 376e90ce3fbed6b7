using UnityEngine;

public class UI_ToFruitName : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// The scene name must be in the build settings, or the load fails.
    /// </summary>
    public void GoToFruitMatch()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("FruitMatch");
    }

    public void GoToFruitCategory()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("FruitCategory");
    }
}
