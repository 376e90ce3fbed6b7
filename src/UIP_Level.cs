using UnityEngine;
using UnityEngine.SceneManagement;
public class UIP_Level : MonoBehaviour {

    public GameObject GoUnlocked;
    public GameObject GoLocked;
    public GameObject Cleared;

    public int MyIndex;
    // Use this for initialization
    void Start () {

        // The progress index decides each button's state: equal is the open level, higher means
        // cleared, lower means locked.
        int i = GameData2.GetIQIndex();

        if (i==MyIndex)
        {
            GoUnlocked.SetActive(true);
            GoLocked.SetActive(false);
            Cleared.SetActive(false);
        }else if (i>MyIndex)
        {
            GoUnlocked.SetActive(false);
            GoLocked.SetActive(false);
            Cleared.SetActive(true);
        }else if ((i < MyIndex))
        {
            GoUnlocked.SetActive(false);
            GoLocked.SetActive(true);
            Cleared.SetActive(false);
        }

    }
    public void GoToNext()
    {
        if (GameData2.ReedQuestion)
        {
            GUIAnimSystem.Instance.LoadLevel("Test_A_ReadQuestion", 1.5f);
        }
        else
        {
            // The list is loaded first when it is not loaded yet, as the scene is read from it.
            if (GameData2.ListIQ == null || GameData2.ListIQ.Count == 0)
            {
                HelperXML2.LoadXMLData();
            }

            // The index is 1-based, hence the minus one when reading ListIQ.
            GUIAnimSystem.Instance.LoadLevel(GameData2.ListIQ[GameData2.GetIQIndex() - 1].SceneName, 1.5f);
        }
        
    }


    // Update is called once per frame
    void Update () {
		
	}
}
