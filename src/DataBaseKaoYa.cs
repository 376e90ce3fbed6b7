using UnityEngine;

public class DataBaseKaoYa : MonoBehaviour
{
	private DbAccess db;
	
	// Use this for initialization
	void Start ()
	{
		// This dish sets up no table and reports loading done at once so the loading screen can
		// close.
		NotificationCenter.DefaultCenter ().PostNotification (this, "UI_Loading_LoadFinish");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
