/*
 * Listens for "Destroyer_Me" and destroys this object only when the notification data equals its
 * name. It can spawn DestroyEffect and post the notification named by AfterDestroyMethod.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

	public GameObject DestroyEffect;
    public string AfterDestroyMethod;

	void Start () {

	}

	void Awake(){
		NotificationCenter.DefaultCenter().AddObserver(this, "Destroyer_Me");
	}

	public void Destroyer_Me(Notification noti){
		string name = (string)noti.data;
		if(name != gameObject.name){
			return;
		}

		if(DestroyEffect != null){
			Instantiate(DestroyEffect, gameObject.transform.position, Quaternion.identity);
		}

		// Destroy takes effect at frame end, so the posting below still runs.
		Destroy(gameObject);

        if (!string.IsNullOrEmpty(AfterDestroyMethod)) {
            NotificationCenter.DefaultCenter().PostNotification(this, AfterDestroyMethod);
        }
	}

	// Update is called once per frame
	void Update () {

	}
}
