using UnityEngine;

public class SetTimeToZero : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Resets the fry timer and seconds counter whenever this scene object starts.
        GameData2.FriedTimePass = 0;
        GameData2.SecondsPassed = 0;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
