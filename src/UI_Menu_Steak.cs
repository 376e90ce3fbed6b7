/*
 * Menu button handler that plays a click sound, stores the chosen order ID in GameData2 and opens
 * the SteakHammer scene.
 */
using UnityEngine;

public class UI_Menu_Steak : MonoBehaviour {

    public AudioClip ClipEffect;
	// Use this for initialization
	void Start () {
		
	}

    public void ChooseMenu(int currentOrderID)
    {
        SoundManager.instance.PlaySingle(ClipEffect);
        GameData2.CurrentOrderID = currentOrderID;
        UnityEngine.SceneManagement.SceneManager.LoadScene("SteakHammer");
    }
		
	void Update ()
    {
		
	}
}
