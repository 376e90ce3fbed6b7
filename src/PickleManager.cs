/*
 * Drives the seasoning step. Start plays the salt voice clip and finds both bottles by their
 * configured names. The notification handler plays the sauce clip, enables the sauce bottle's
 * MovingObject and posts the bottle name and the "AddSause" action name.
 */
using UnityEngine;

public class PickleManager : MonoBehaviour {

	public string strSaltBottle;
	public string strSauseBottle;
	public AudioClip ClipVoiceAddSause;
	public AudioClip ClipVoiceAddSalt;
	private GameObject goSaltBottle;
	private GameObject goSauseBottle;


	void Awake(){
		NotificationCenter.DefaultCenter().AddObserver(this, "PickleManager_EnableSoySause");
	}
	// Use this for initialization
	void Start () {
		SoundManager.instance.PlayChannel2 (ClipVoiceAddSalt);

        goSaltBottle = GameObject.Find(strSaltBottle);
        goSauseBottle = GameObject.Find(strSauseBottle);

    }

	public void PickleManager_EnableSoySause(){
		SoundManager.instance.PlayChannel2 (ClipVoiceAddSause);
		// Start must have run first, because goSauseBottle is null until it is found.
		goSauseBottle.GetComponent<MovingObject> ().enabled = true;
		NotificationCenter.DefaultCenter().PostNotification(this, "StaticObject_RereshWhoTouchMe", goSauseBottle.name);
        NotificationCenter.DefaultCenter().PostNotification(this, "MeetAddIngrediant_RefreshActionName", "AddSause");

    }
	// Update is called once per frame
	void Update () {
	}
}
