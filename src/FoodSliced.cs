/*
 * Launches a food piece upward at speed and, once it falls below minY, posts MethodName a single
 * time, guarded by isExecuted. Trigger contacts with any object whose name contains whoTouchMe
 * post SliceManager_Enter and SliceManager_Leave. The FoodSliced_RereshWhoTouchMe notification
 * sets whoTouchMe.
 */
using UnityEngine;

public class FoodSliced : MonoBehaviour {
	
	public float speed=14.0f;
	public float minY=-8.5f;
	public string MethodName="SliceManager_FinishThisStage";
	
	private bool isExecuted=false;
	private Rigidbody2D rigidbody2D_;
	
	public string  whoTouchMe;
	
	// Use this for initialization
	void Start () {
		rigidbody2D_=this.gameObject.GetComponent<Rigidbody2D>();
		rigidbody2D_.velocity=Vector2.up*speed;
	}
	
	void FixedUpdate() 
	{
	}
	// Update is called once per frame
	void Update () {
		if(isExecuted)
			return;
		if(this.gameObject.transform.position.y<minY)
		{
			
			isExecuted=true;
			NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
		}
	}
	
	void Awake () {
		NotificationCenter.DefaultCenter ().AddObserver (this, "FoodSliced_RereshWhoTouchMe");
	}
	private void FoodSliced_RereshWhoTouchMe(Notification noti)
	{
		// The notification's data must be a string, or the cast throws.
		whoTouchMe=(string)noti.data;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name.Contains(whoTouchMe))
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "SliceManager_Enter");
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name.Contains(whoTouchMe))
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "SliceManager_Leave");			
		}
	}
	
}
