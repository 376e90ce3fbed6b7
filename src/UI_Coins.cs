/*
 * Shows the saved coin count and refreshes it on each UI_Coins_Refresh notification, such as the
 * one UnlockAll posts after spending coins.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Coins : MonoBehaviour {

	public GameObject UI_Text;
	void Start () {

		UI_Text.GetComponent<Text>().text=GameData2.GetCoins().ToString();
	}
	void Awake(){
		
		NotificationCenter.DefaultCenter().AddObserver(this,"UI_Coins_Refresh");
		
	}
	void UI_Coins_Refresh(){
		UI_Text.GetComponent<Text>().text=GameData2.GetCoins().ToString();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
