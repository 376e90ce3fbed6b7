using UnityEngine;
using UnityEngine.SceneManagement;

public class GoBackToHome : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Leaves for Home only once, on question 3, because the flag is set to "y" before the
        // scene loads.
        if (GameData2.GetIQIndex() == 3 && GameData2.GetEverGoBackHome() == "n")
        {
            GameData2.SetEverGoBackHome("y");
            SceneManager.LoadScene("Home");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
