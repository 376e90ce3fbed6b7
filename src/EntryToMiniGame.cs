using UnityEngine;
using UnityEngine.SceneManagement;

public class EntryToMiniGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Opens the mini-game once, after at least two plays; the flag is saved first so it never
		// opens again.
		if (PlayerPrefs.GetInt ("GamePlayTimes") >= 2&&PlayerPrefs.GetString("PlayMiniGame","n") == "n") {
			PlayerPrefs.SetString ("PlayMiniGame", "y");
			SceneManager.LoadScene ("HarvestingFruit");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
