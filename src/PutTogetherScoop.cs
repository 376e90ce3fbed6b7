/*
 * Lets the player drag a scoop and fill it from two bowls in turn, using GameData.FillIndex as the
 * step counter. Touching FirstBowlName at step 1 shows ingredient 1 on the scoop and moves the
 * step to 2. Touching SecondBowlName at step 3 swaps in ingredient 2 and moves the step to 4. At
 * any other step a touch does nothing. Messages registered in Awake deliver bowl touches, stage
 * completion and creation of the second scoop. Update drags whichever scoop was clicked by the
 * cursor's movement.
 */
using UnityEngine;

public class PutTogetherScoop : MonoBehaviour 
{
	public string FirstBowlName;
	public string SecondBowlName;
	public GameObject Ingrediant1OnScoop;
	public GameObject Ingrediant2OnScoop;	
	public string interactPreName;
	public string secondObject;
	public AudioClip clipBrush;
	private string whoDidITouch;			//谁触摸了它
	private string whowasclicked;
	public bool isMouseDown = false;
	Vector3 lastMousePosition = Vector3.zero;
	Vector3 originalPosition = Vector3.zero;
	private bool isCollided = false;

	void Awake()
	{
		//添加观察者
		NotificationCenter.DefaultCenter ().AddObserver(this, "PutTogetherScoop_Enter");
		NotificationCenter.DefaultCenter ().AddObserver(this, "FinishThisStage");
		NotificationCenter.DefaultCenter ().AddObserver(this, "PutTogetherScoop_CreateSecond");
	}

	void PutTogetherScoop_Enter(Notification noti)
	{
		// The payload must be a string with the touched object's name, or the cast throws.
		whoDidITouch = (string)noti.data;
		isCollided = true;
		Fill ();
	}

	public void PutTogetherScoop_CreateSecond()
	{
		//显示底部配料
		this.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		//销毁铲子一
		Destroy (GameObject.Find (interactPreName + 1));
		//实例化铲子二
		GameObject second = (GameObject)Instantiate (Resources.Load (interactPreName + 2));
		// Removing "(Clone)" lets later lookups and Update's name check find the new scoop under
		// its prefab name.
		second.name = second.name.Replace ("(Clone)", "");

	}

	/// <summary>
	/// For example, with FillIndex 1, touching FirstBowlName plays the sound, shows ingredient 1
	/// and sets the index to 2. A second touch matches neither branch, so nothing changes until the
	/// index reaches 3.
	/// </summary>
	void Fill()
	{
		if (GameData.FillIndex == 1 && whoDidITouch == FirstBowlName) 
		{
			if(clipBrush!=null)
			{
				SoundManager.instance.PlaySingle(clipBrush);
			}
			Ingrediant1OnScoop.GetComponent<SpriteRenderer>().enabled =true;
			// Hiding the other sprite keeps only one ingredient visible on the scoop at a time.
			Ingrediant2OnScoop.GetComponent<SpriteRenderer>().enabled =false;
			GameData.FillIndex ++;
		}
		else if(GameData.FillIndex == 3 && whoDidITouch == SecondBowlName)
		{
			if(clipBrush!=null)
			{
				SoundManager.instance.PlaySingle(clipBrush);
			}
			Ingrediant1OnScoop.GetComponent<SpriteRenderer>().enabled =false;
			Ingrediant2OnScoop.GetComponent<SpriteRenderer>().enabled =true;
			GameData.FillIndex ++;
		}
	}

	/// <summary>
	/// Relays the stage-end message as SM_LoadNextStage, with this scoop as the sender.
	/// </summary>
	void FinishThisStage()
	{
		NotificationCenter.DefaultCenter ().PostNotification (this, "SM_LoadNextStage");
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);

			if(hit.collider!=null)
			{
				if (hit.collider.name.ToLower().Contains("scoop")) 
				{
					isMouseDown = true;
					whowasclicked = hit.collider.name;
				}
			} 
		}

		// whowasclicked stays set after release, so the scoop clicked last keeps handling mouse-up
		// and drag until another scoop is clicked.
		if (whowasclicked != this.gameObject.name) 
		{
			return;
		} 

		if (Input.GetMouseButtonUp (0)) 
		{
			if (isMouseDown) 
			{
				isMouseDown = false;
				lastMousePosition = Vector3.zero;
			}
		}

		if (isMouseDown) 
		{
			if (lastMousePosition != Vector3.zero) 
			{
				// Adding the cursor's world delta, rather than snapping to the cursor, keeps the
				// grab offset; the object is looked up by the clicked name every frame.
				Vector3 dis = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
				GameObject.Find(whowasclicked).transform.position += dis;
			} 
			lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} 
		else 
		{
			if(!isCollided)
			{
				return;
			}
		}
	}
}
