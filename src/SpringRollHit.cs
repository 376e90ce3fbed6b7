/*
 * Runs a spring roll that is tapped four times. The "SpringRollHit_ReadyToHit" notification
 * enables tapping and, when GameData2.IsTips is set, posts the tip position. A tap on this object
 * starts HitRoll. HitRoll disables the collider, squashes and restores the scale, and then,
 * depending on hitTime, shows the next wrapper sprite with a touch sound and particle. On the
 * fourth tap it plays the star effect and hands off to Delay2Seconds, which removes the roll and
 * posts the progress notification and MethodName.
 */
using UnityEngine;
using System.Collections;

public class SpringRollHit : MonoBehaviour 
{
	public Vector3 PosOnPlate;
	public GameObject goParticles;
	
	public GameObject HitParticle;
	public GameObject FinishParticle;
	
	public Vector3 TipPos;
	
	public string MethodName;
	
	public AudioClip ClipTouch;
	public AudioClip StarEffect;
	
	public GameObject Wrapper;
	
	public GameObject Ingrediant1OnWrapper;
	public GameObject Ingrediant2OnWrapper;
	
	private int hitTime = 0;
	/// <summary>
	/// Indices 1 to 3 are used, so at least four sprites are needed.
	/// </summary>
	public Sprite[] SpriteSpringRoll;
	
	public bool CanHit = false;
	
	void Start()
	{
		TipPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -8f);
		// Moves the particle templates to this object's x and y, keeping HitParticle's z, because
		// Instantiate later copies them at these positions.
		HitParticle.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,HitParticle.transform.position.z);
		FinishParticle.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, HitParticle.transform.position.z);
	
	}
	
	void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver (this, "SpringRollHit_ReadyToHit");
	}
	
	public void SpringRollHit_ReadyToHit()
	{
		if (GameData2.IsTips == true) 
		{
			NotificationCenter.DefaultCenter ().PostNotification (this, 
			        "ClickTips_ShowTips", 
			        TipPos);
		}
		
		CanHit = true;
	}
	
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if(CanHit == false)
			return;
		if (Input.GetMouseButtonDown (0)) 
		{
			
			// RaycastAll finds this object even when other colliders lie on top of it under the
			// cursor.
			RaycastHit2D[] hits =Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			// The default hit has a null collider, so the check below fails when no hit matched
			// this object's name.
			RaycastHit2D hit = new RaycastHit2D();
			foreach(RaycastHit2D h in hits)
			{
				if(h.collider.name != gameObject.name)
					continue;
	
				hit = h;
				break;
			}
			
			if (hit.collider != null && hit.collider.name == gameObject.name) 
			{
				
				StartCoroutine (HitRoll());
				
				

				  
			}
			
			
		}
	}
	
	IEnumerator HitRoll()
	{
		// While the animation runs, the disabled collider cannot be hit by taps, which keeps hits
		// from starting overlapping coroutines.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		
		float oriScaleX = gameObject.transform.localScale.x;
		float oriScaleY = gameObject.transform.localScale.y;
		float oriScaleZ = gameObject.transform.localScale.z;
		
		// Widening the object to 1.4 times its width and flattening it to 0.6 times its height
		// gives the squash pose.
		float BigScaleX = oriScaleX * 1.4f;
		float BigScaleY = oriScaleY * 0.6f;

		float nextScaleX = oriScaleX;
		float nextScaleY = oriScaleY;

		float time = 0.11f;
		float deltaTime = 0f;
		
		Ingrediant1OnWrapper.GetComponent<SpriteRenderer>().enabled = false;
		Ingrediant2OnWrapper.GetComponent<SpriteRenderer>().enabled = false;

		while (deltaTime <= time) 
		{
			deltaTime += Time.deltaTime;
			// Each step lerps from the previous value with t equal to elapsed time divided by
			// 0.11. This eases the motion, and once elapsed time passes 0.11, t clamps to 1 and
			// the scale lands exactly on the target.
			nextScaleX = Mathf.Lerp (nextScaleX, BigScaleX, deltaTime / time);
			nextScaleY = Mathf.Lerp (nextScaleY, BigScaleY, deltaTime / time);

			gameObject.transform.localScale = new Vector3 (nextScaleX, nextScaleY, oriScaleZ);

			yield return null;
		}

		deltaTime = 0f;

		while (deltaTime <= time) 
		{
			deltaTime += Time.deltaTime;
			nextScaleX = Mathf.Lerp (nextScaleX, oriScaleX, deltaTime / time);
			nextScaleY = Mathf.Lerp (nextScaleY, oriScaleY, deltaTime / time);

			gameObject.transform.localScale = new Vector3 (nextScaleX, nextScaleY, oriScaleZ);

			yield return null;
		}
		
		// hitTime values 0, 1 and 2 show sprites 1, 2 and 3. Value 3 finishes the roll, and values
		// above 3 match no branch.
		if(hitTime == 0)
		{
			if(HitParticle != null)
			{
				if(ClipTouch!= null)
				{
					SoundManager.instance.PlaySingle(ClipTouch);
				}
				
				GameObject particle = Instantiate(HitParticle) as GameObject;
				Destroy(particle, 1f);
			}
			
			Wrapper.GetComponent<SpriteRenderer>().sprite = SpriteSpringRoll[1];
		}
		else if(hitTime == 1)
		{
			if(HitParticle != null)
			{
				if(ClipTouch!= null)
				{
					SoundManager.instance.PlaySingle(ClipTouch);
				}
				
				GameObject particle = Instantiate(HitParticle) as GameObject;
				Destroy(particle, 1f);
			}
			
			Wrapper.GetComponent<SpriteRenderer>().sprite = SpriteSpringRoll[2];
		}
		else if(hitTime == 2)
		{
			if(HitParticle != null)
			{
				if(ClipTouch!= null)
				{
					SoundManager.instance.PlaySingle(ClipTouch);
				}
				
				GameObject particle = Instantiate(HitParticle) as GameObject;
				Destroy(particle, 1f);
			}
			
			Wrapper.GetComponent<SpriteRenderer>().sprite = SpriteSpringRoll[3];
		}
		else if(hitTime == 3)
		{
			if(StarEffect!= null)
			{
				SoundManager.instance.PlaySingle(StarEffect);
			}
			
			GameObject particle = Instantiate(FinishParticle) as GameObject;
			Destroy(particle, 2f);
			
			StartCoroutine(Delay2Seconds());
		}
		
		
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		
		// The counter rises only after the animation, so the next tap selects the next stage.
		hitTime ++;
		
		yield return 0;
	}
	
	IEnumerator Delay2Seconds()
	{
		// Unity defers Destroy to the end of the frame, so the notifications below are still
		// posted.
		Destroy (gameObject);
			NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "UI_GameProgress_UpdateLevel");
		
		NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                 MethodName);
		
		yield return 0;
	}
	
	
	/// <summary>
	/// Moves the object's local position toward PosOnPlate at 10 units per second after
	/// incrementing GameData2.CurrnetSushiPiece. Within 0.1 of the target, it plays the star clip,
	/// spawns goParticles, posts the same two notifications and exits the loop.
	/// </summary>
	IEnumerator MoveToPosition()
	{
		bool complete = false;
		
		var TargetPos = PosOnPlate;
		
		GameData2.CurrnetSushiPiece ++;
		
		while(gameObject.transform.localPosition != TargetPos)
		{
			gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, TargetPos, 10f * Time.deltaTime);
			
			var distance = Vector3.Distance(gameObject.transform.localPosition, TargetPos);
			
			if(distance <= 0.1 && complete == false)
			{
				SoundManager.instance.PlaySingle(StarEffect);
				
				GameObject myParticle = Instantiate(goParticles) as GameObject;
				myParticle.transform.position = gameObject.transform.position;
				
				NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "UI_GameProgress_UpdateLevel");
				
				NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                 MethodName);
				
				complete = true;
				
				break;
			}
			
			
			yield return 0;
		}
	}
}
