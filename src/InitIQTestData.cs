using UnityEngine;
using UnityEngine.SceneManagement;

public class InitIQTestData : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Loads only when nothing is cached, so returning to this scene reuses the list.
        if (GameData2.ListIQ == null || GameData2.ListIQ.Count == 0)
        {
            HelperXML2.LoadXMLData();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
