/*
 * Lets the player drag a brush sprite with the mouse and leave oil spots while it overlaps a
 * target, then ends the step once enough spots exist. Awake loads the spot prefab and subscribes
 * to the Brush_Enter and Brush_Leave notifications, which set and clear isCollided. Update turns a
 * click into a drag and, while isCollided is set, passes the pointer position to CreateSpot.
 * CreateSpot limits spawns by count, time and distance. On the first call after MaxSpots is
 * reached, it plays ClipOk, spawns ParticleDestroy, destroys the brush and posts NextMethod.
 */
using System;
using UnityEngine;
using System.Collections;
public class Brush : MonoBehaviour {
	private Vector2 lastPos;
	
	public string OilPointName="OilPoint";//default name
	public GameObject BrushPoint;
	public float MinDistance=.01f;
	public float MinTimeInterval=.3f;
	
	private int spotCount=0;
	public int MaxSpots = 30;
	public AudioClip ClipBrush;
	public AudioClip ClipOk;
	
	public string NextMethod="StoveManager_Next";
	
	private float distance = 0;
	private float timePassed=0.0f;
	public GameObject ParticleDestroy;
	
	private GameObject OilSpot; 
	void Awake(){
		OilSpot=Resources.Load<GameObject>(OilPointName);
		NotificationCenter.DefaultCenter().AddObserver(this, "Brush_Enter");
		NotificationCenter.DefaultCenter().AddObserver(this,"Brush_Leave");
	}
	public float SoundPlayInterval=3f;//minimum interval between brush sounds
	public bool HasStartAnimation=true;
	// Use this for initialization
	void Start () {	
		originalPosition=originalPos;
		if(HasStartAnimation)
			StartCoroutine(StartAnimation());
	}
	
	/// <summary>
	/// Squashes the brush to 120% width and 80% height over 0.2 s, then back over another 0.2 s.
	/// The collider is off the whole time, so a click cannot grab the brush mid-animation.
	/// </summary>
	IEnumerator StartAnimation(){
		this.gameObject.GetComponent<PolygonCollider2D> ().enabled = false;

		float originalScaleX=this.gameObject.transform.localScale.x;
		float originalScaleY=this.gameObject.transform.localScale.y;
		float originalScaleZ=this.gameObject.transform.localScale.z;


		float dstScaleX=originalScaleX*1.2f;
		float dstScaleY=originalScaleY*0.8f;

		float currentScaleX = originalScaleX;
		float currentScaleY = originalScaleY;

		float SmoothTime=0.2f;
		float currentTime=0.0f;
		while(currentTime<=SmoothTime){
			currentTime+=Time.deltaTime;
			// Each step lerps from the current value, so the motion eases. The last pass has a t
			// of at least 1, so the scale lands exactly on the target.
			currentScaleX=Mathf.Lerp(currentScaleX,dstScaleX,currentTime/SmoothTime);
			currentScaleY=Mathf.Lerp(currentScaleY,dstScaleY,currentTime/SmoothTime);
			this.gameObject.transform.localScale=new Vector3(currentScaleX,currentScaleY,originalScaleZ);
			yield return 0;
		}
		currentTime = 0.0f;
		while(currentTime<=SmoothTime){
			currentTime+=Time.deltaTime;
			currentScaleX=Mathf.Lerp(currentScaleX,originalScaleX,currentTime/SmoothTime);
			currentScaleY=Mathf.Lerp(currentScaleY,originalScaleY,currentTime/SmoothTime);
			this.gameObject.transform.localScale=new Vector3(currentScaleX,currentScaleY,originalScaleZ);
			yield return 0;
		}
		this.gameObject.GetComponent<PolygonCollider2D> ().enabled = true;
	
	}



	private void Brush_Enter()
	{
		isCollided=true;
	}
	private void Brush_Leave()
	{
		isCollided=false;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		timePassed+=Time.deltaTime;
		soundPlayTiem+=Time.deltaTime;
		canSend=false;



		 // Every Brush instance raycasts the same click and stores the hit name, so only the
		 // instance whose name matches whowasclicked goes on. A click on anything else keeps the
		 // previous name.
		 if (Input.GetMouseButtonDown (0)) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);

				
			
			if (hit.collider != null && hit.collider.name.Contains ("Brush")) {
				canSend = true;
				isMouseDown = true;
				whowasclicked = hit.collider.name;
			}
			
			

			
		}
		if (whowasclicked != this.gameObject.name) {
			return;
		}

		// Release is handled before the drag block, so the release frame neither moves the brush
		// nor spawns a spot. Zeroing lastMousePosition lets the next drag start without a jump.
		if (Input.GetMouseButtonUp (0) && isMouseDown) {
			canSend=true;
			isMouseDown = false;
			lastMousePosition = Vector3.zero;			
		}


		if (isMouseDown) {
			// Zero marks the first frame of a drag, when there is no earlier pointer position to
			// take a delta from.
			if(lastMousePosition != Vector3.zero){

					Vector3 deltaPos = Camera.main.ScreenToWorldPoint (Input.mousePosition) - lastMousePosition;
					GameObject.Find (whowasclicked).transform.position += deltaPos;
				
			}
			lastMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			//if found collied, then create oil spot
			if(!isCollided)
				return;

			CreateSpot(new Vector3(lastMousePosition.x, lastMousePosition.y, -3));
			
		}
		
	} 
	
	
		private float soundPlayTiem=1f;
	
	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 originalPosition = Vector3.zero;
	private Vector3 originalPos;
	private string whowasclicked;
	private Vector3 destPos;
	private bool isMouseDown = false;
	private bool isCollided=false;
	private bool canSend=true;

	void CreateSpot(Vector3 pos)
	{

		// With the defaults, a spot needs fewer than 30 already placed, more than 0.3 s since the
		// last one, and more than 0.01 units from it (the Vector2 conversion drops z). The brush
		// sound also waits until soundPlayTiem, which starts at 1, passes 3 s.
		if (spotCount < MaxSpots) {
			if (timePassed > MinTimeInterval) {
				distance = Vector2.Distance (lastPos, pos);
				if (Mathf.Abs (distance) > MinDistance) {
						if(soundPlayTiem>SoundPlayInterval)
						{
							SoundManager.instance.PlaySingle (ClipBrush);
							soundPlayTiem=0f;
						}
						spotCount++;
						Quaternion rotation;
						rotation = Quaternion.Euler (0, 0, UnityEngine.Random.Range (0.0f, 360.0f));
						Instantiate (OilSpot, pos, rotation);
						timePassed = 0;
						lastPos = pos;
				}
				
			}
		} else {
		
			SoundManager.instance.PlaySingle (ClipOk);
			
			GameObject g=Instantiate (ParticleDestroy, this.gameObject.transform.position, Quaternion.identity);
			Destroy(g,2);
			
			// Destroy takes effect after the current frame, so the notification below is still
			// posted.
			Destroy (this.gameObject);
			
			NotificationCenter.DefaultCenter().PostNotification (this, NextMethod);
			
		}
		

	}

	
	
	
	
	
}
