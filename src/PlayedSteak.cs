using UnityEngine;

public class PlayedSteak : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Records that the steak stage has been played by storing the flag "y".
        GameData2.SetPlaySteak("y");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
