using UnityEngine;

public class PlayFooed : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Records that this scene was reached by setting the flag to "y" when it starts.
        GameData2.SetPlayedFood("y");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
