/*
 * Slides the object from where it starts to EnterPos when the EnterExit_Enter notification
 * arrives, then may spawn dust, play a whip sound and post EnterMethodName. On EnterExit_Exit it
 * slides back and destroys itself. Both slides take MoveTime seconds.
 */
using UnityEngine;
using System.Collections;

public class EnterExit : MonoBehaviour {

	public float MoveTime = 0.5f;
	public Vector3 EnterPos;
	private Vector3 originalPos;
	public string EnterMethodName = "FoodDrag_EnableDrag";
	public GameObject ParticleDust;
	public AudioClip clipWhip;

	void Awake()
	{
		NotificationCenter.DefaultCenter ().AddObserver(this,"EnterExit_Enter");
		NotificationCenter.DefaultCenter ().AddObserver(this,"EnterExit_Exit");
		// Recorded in Awake, before any slide, so both slides share the same home point.
		originalPos = gameObject.transform.position;


	}

	public void EnterExit_Enter()
	{
		StartCoroutine(Enter(MoveTime));

	}

	public void EnterExit_Exit()
	{
		StartCoroutine(Exit(MoveTime));
	}
		
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Enter(float time)
	{
		float i = 0.0f;

		while( i <= time)
		{
			i += Time.deltaTime;
			// On the last frame i can pass time, and Lerp clamps i/time above 1 to EnterPos.
			transform.position = Vector3.Lerp (originalPos,EnterPos,i/time);
			yield return null;
		}
		// An empty name skips both the dust and the notification.
		if (!string.IsNullOrEmpty (EnterMethodName)) {
			if (ParticleDust != null) {
				GameObject chips = (GameObject)Instantiate (ParticleDust, new Vector3 (transform.position.x - 2f, transform.position.y, -9f), Quaternion.identity);
				chips.transform.Rotate (new Vector3 (0, -90, 0));

				if (clipWhip != null) {
					SoundManager.instance.PlaySingle (clipWhip);
				}
			}



			NotificationCenter.DefaultCenter().PostNotification(this,EnterMethodName);
		}
	}

	IEnumerator Exit(float time)
	{
		float i = 0.0f;

		while( i <= time)
		{
			i += Time.deltaTime;
			transform.position = Vector3.Lerp (EnterPos,originalPos,i/time);
			yield return null;
		}
		Destroy(gameObject);
	}
}
