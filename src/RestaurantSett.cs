using UnityEngine;

public class RestaurantSett : MonoBehaviour {

   private string AppName = "ChineseFood3";
   public int CurrentCharactorIndex = 1;

    // Use this for initialization
    void Awake () {
        // Set in Awake so GameData2 has the app name and restaurant index before any Start method
        // reads them.
        GameData2.AppName = AppName;
        GameData2.RestaurantIndex = CurrentCharactorIndex;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
