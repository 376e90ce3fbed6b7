/*
 * Counts the time a collider spends inside this trigger. After StayTime seconds it posts
 * MethodName, spawns DestroyParticle and destroys itself.
 */
using UnityEngine;

public class RoastSause : MonoBehaviour {
	public GameObject DestroyParticle;
	public bool brushEnter = false;
	private float totalTime = 0f;
	public float StayTime = 1.0f;
	public string MethodName = "SauseBrush_EnableSause";
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
		brushEnter = true;
	}

	void OnTriggerStay2D(Collider2D other) {

		if (brushEnter) {
			// Exit only clears the flag, so time from separate visits adds up. For example, two
			// stays of 0.6 seconds reach the 1.0 limit.
			totalTime += Time.deltaTime;

			if (totalTime >= StayTime) {

				NotificationCenter.DefaultCenter ().PostNotification (this, MethodName);

				Destroy (this.gameObject);
				Instantiate (DestroyParticle, this.gameObject.transform.position, Quaternion.identity);
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		brushEnter = false;
	}
}
