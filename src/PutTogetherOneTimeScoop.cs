/*
 * Lets the player drag a scoop to a bowl and fill it once with a single ingredient, and relays
 * stage notifications. Awake registers this object with NotificationCenter for three messages,
 * which are delivered to the methods of the same names. When PutTogetherScoop_Enter arrives with
 * the touched object's name, Fill shows the ingredient on the scoop only while GameData2.FillIndex
 * is 1 and the name matches FirstBowlName. It then advances the index, so later touches do
 * nothing. Update moves the dragged scoop by the cursor's frame-to-frame movement.
 */
using UnityEngine;

//添加一次配料
public class PutTogetherOneTimeScoop : MonoBehaviour 
{
	public string FirstBowlName;
	public GameObject Ingrediant1OnScoop;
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
		// noti.data must be a string naming the touched object, or the cast throws.
		whoDidITouch = (string)noti.data;
		isCollided = true;
		Fill ();
	}

	/// <summary>
	/// interactPreName plus 1 and plus 2 give the names of the two scoops: the first is found in
	/// the scene and destroyed, and the second is loaded from Resources and instantiated.
	/// </summary>
	public void PutTogetherScoop_CreateSecond()
	{
		//显示底部配料
		this.gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		//销毁铲子一
		Destroy (GameObject.Find (interactPreName + 1));
		//实例化铲子二
		GameObject second = (GameObject)Instantiate (Resources.Load (interactPreName + 2));
		// Stripping "(Clone)" gives the new scoop its prefab name, so name comparisons such as the
		// one in Update can match it.
		second.name = second.name.Replace ("(Clone)", "");

	}

	void Fill()
	{
		if (GameData2.FillIndex == 1 && whoDidITouch == FirstBowlName) 
		{
			if(clipBrush!=null)
			{
				SoundManager.instance.PlaySingle(clipBrush);
			}
			Ingrediant1OnScoop.GetComponent<SpriteRenderer>().enabled =true;
			// Raising FillIndex from 1 to 2 closes this branch, so the fill happens once.
			GameData2.FillIndex ++;
		}
	}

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

		// Every scoop instance sees every click, and this name check keeps the ones that were not
		// clicked from dragging.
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
				// Moving by the cursor's world-space change since last frame keeps the offset at
				// which the scoop was grabbed.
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
