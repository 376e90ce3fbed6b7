using UnityEngine;

/// <summary>
/// Stage controller whose Start and Update are both empty, so attaching it changes nothing.
/// </summary>
public class KaoYaStageManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
