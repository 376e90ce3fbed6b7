/*
 * Calls GameData2.AddGamePlayTime once, when this component starts.
 */
using UnityEngine;

public class AddPlayTime : MonoBehaviour {
	private void Start () {
        GameData2.AddGamePlayTime();
    }
	
    private void Update () {
		
	}
}
