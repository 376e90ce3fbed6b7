/*
 * Posts "Brush_Enter" or "Brush_Leave" when a trigger collider whose name contains whoTouchMe
 * enters or exits. The name filter can be swapped through the "StaticObject_RereshWhoTouchMe"
 * notification.
 */
using UnityEngine;
using System;

//控制烤鸭
public class RoastDuck : MonoBehaviour {
	public string whoTouchMe = "BrushPoint";
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter ().AddObserver (this, "StaticObject_RereshWhoTouchMe");
	}
	
	// Update is called once per frame
    void Update()
    {

    }

	void StaticObject_RereshWhoTouchMe(Notification noti) {
		// The notification's data must be a string, because the cast requires it.
		whoTouchMe = (string)noti.data;
	}

	void OnTriggerEnter2D(Collider2D other) {
		// The match uses Contains, so any name that includes the filter text counts.
		if (other.gameObject.name.Contains (whoTouchMe)) {
			NotificationCenter.DefaultCenter ().PostNotification (this, "Brush_Enter");
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.name.Contains (whoTouchMe)) {
			NotificationCenter.DefaultCenter ().PostNotification (this, "Brush_Leave");
		}
	}
}
