/*
 * Handles a single drop of ingredient1 from a scoop onto this wrapper and ranks the drop by
 * distance. Start looks up the scoop, its center marker, the on-scoop ingredient, the tip ring and
 * the anchor by name, so all of them must exist at that point. While GameData.FillIndex is 2, a
 * click on any collider whose name contains "scoop" starts tracking. The scoop center's distance
 * to ingredient1 then swaps the plain scoop for the loaded one and shows one to three hearts. A
 * release within distanceDemanded drops the ingredient at the scoop center and records the
 * distance and position for the current piece in GameData. It also resets FillIndex to 1, enables
 * SpringRollHit and disables this component.
 */
using UnityEngine;

public class WrapperOneTimeWithRank : MonoBehaviour
{
	public int PieceIndex = 1;

	public string strScoopCenter = "scoopCenter";
	public string strScoop = "PutTogetherJiaoZiScoopOne";
	public string strTips = "tip_CircleBig";
	public string strAnchor = "tip_Anchor";
	public string strIngrediant1OnScoop = "Ingrediant1OnScoop";

	private GameObject tips;
	private GameObject scoopCenter;
	private GameObject scoop;
	private GameObject ingrediant1OnScoop;
	public Vector3 TipPos;
	public AudioClip clipTouch;

	private Sprite spt1Heart;
	private Sprite spt2Heart;
	private Sprite spt3Heart;

	/// <summary>
	/// A radius of 1.7 puts the heart thresholds at about 0.57 and 1.13: three hearts below the
	/// first, two between, and one above the second.
	/// </summary>
	private float distanceDemanded = 1.7f;

	private Vector3 originalScoopPos;

	public GameObject ingrediant1;

	bool isDragingScoop = false;
	Vector3 actualPoint1;
	Vector3 actualPoint2;
	float distance1Doop = 0f;
	float distance2Doop = 0f;
	
	private string whowasclicked;
	private GameObject anchor;

	// Use this for initialization
	void Start () 
	{
		spt1Heart = Resources.Load<Sprite>("circle1Heart");
		spt2Heart = Resources.Load<Sprite>("circle2Heart");
		spt3Heart = Resources.Load<Sprite>("circle3Heart");
		scoopCenter = GameObject.Find (strScoopCenter);
		
		scoop = GameObject.Find (strScoop);
		ingrediant1OnScoop = GameObject.Find (strIngrediant1OnScoop);
		// strScoop must name an existing object when Start runs; the position saved here is where
		// the scoop returns after a drop.
		originalScoopPos = scoop.transform.position;
		
		tips = GameObject.Find (strTips);
		
		anchor = GameObject.Find (strAnchor);
		TipPos = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,-8f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider!=null)
			{
				// Lowercasing the name makes the match case-insensitive, so "Scoop" and "scoop"
				// both start tracking.
				if (hit.collider.name.ToLower().Contains("scoop")) 
				{
					isDragingScoop = true;
				}
			} 
		}
		
		//如果鼠标没有按下 并且昨天还在拖动铲子
		if (Input.GetMouseButtonUp (0)) 
		{
			if (isDragingScoop) 
			{
				isDragingScoop = false;
			}
		}

		//如果是拖动铲子
		if (isDragingScoop) 
		{
			// When FillIndex is not 2, distance stays 0 and passes the range test, but the next
			// check returns early, so nothing changes.
			float distance = 0;

			if (GameData.FillIndex == 2) {
				if(tips != null)
				{
					tips.transform.position = ingrediant1.transform.position;

					anchor.transform.position = new Vector3(ingrediant1.transform.position.x,ingrediant1.transform.position.y,anchor.transform.position.z);
					anchor.GetComponent<SpriteRenderer> ().enabled = true;
				}
				
				// Measured from the scoop's center marker rather than the scoop's pivot, and z is
				// ignored.
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant1.transform.position);
			}
			if (distance < distanceDemanded) {

				if(GameData.FillIndex != 2)
				{
					return;
				}

				// Inside the range, the plain scoop is hidden and the one carrying the ingredient
				// is shown.
				scoop.GetComponent<SpriteRenderer>().enabled = false;
				if(GameData.FillIndex == 2)
				{
					ingrediant1OnScoop.GetComponent<SpriteRenderer>().enabled = true;
				}
				tips.GetComponent<SpriteRenderer> ().enabled = true;
				if(distance > distanceDemanded *2f/3f && distance <distanceDemanded )
				{
					tips.GetComponent<SpriteRenderer> ().sprite = spt1Heart;
				}
				else if(distance > distanceDemanded *1f/3f && distance <distanceDemanded * 2f/3f )
				{
					tips.GetComponent<SpriteRenderer> ().sprite = spt2Heart;
				}
				else if(distance >0f && distance <distanceDemanded * 1f/3f )
				{
					tips.GetComponent<SpriteRenderer> ().sprite = spt3Heart;
				}
			}
			else
			{
				// Outside the range, the plain scoop shows again and the hearts are hidden.
				scoop.GetComponent<SpriteRenderer>().enabled = true;
				tips.GetComponent<SpriteRenderer> ().enabled = false;
			}
			
		}
		else//拖动状态为否  即铲子抬起
		{
			// Runs on every frame without a drag, but acts only while FillIndex is 2. A successful
			// drop sets it to 1 and disables this component, so the drop is handled once.
			if(GameData.FillIndex != 2)
			{
				return;
			}

			float distance = 0;
			if(GameData.FillIndex == 2)
			{
				distance = Vector2.Distance(scoopCenter.transform.position , ingrediant1.transform.position);
			}
			
			// A release outside the range does nothing here.
			if (distance< distanceDemanded) 
			{
				scoop.GetComponent<SpriteRenderer>().enabled = true;
				Vector3 pos = scoopCenter.transform.position;
				tips.GetComponent<SpriteRenderer>().enabled = false;




				// The scoop snaps back to the position saved in Start.
				scoop.transform.position = originalScoopPos;
				
				if(GameData.FillIndex == 2)
				{
					if(clipTouch!=null)
					{
						SoundManager.instance.PlaySingle(clipTouch);
					}
					
					//铲子显示完整状态  选中状态内部配料消失   撒落的配料显示
					ingrediant1OnScoop.GetComponent<SpriteRenderer>().enabled = false;

					// Both samples hold the same value, so the stored average (d + d) / 2 equals
					// d; for example, a distance of 0.9 stores 0.9.
					distance1Doop = distance;
					distance2Doop = distance;
					
					ingrediant1.GetComponent<SpriteRenderer>().enabled = true;
					// ingrediant1 lands at the scoop center's x and y, at a depth of -0.6.
					actualPoint1 = new Vector3(pos.x,pos.y,-0.6f);
					ingrediant1.transform.position = actualPoint1;
					// Setting FillIndex to 1 and CurrnetSushiPiece to 2 moves the shared game
					// state on. Because FillIndex is no longer 2, this component's branches stop
					// acting.
					GameData.FillIndex = 1;
					GameData.CurrnetSushiPiece = 2;
					// Control passes to SpringRollHit, which is enabled and allowed to hit.
					this.gameObject.GetComponent<SpringRollHit>().enabled = true;
					this.gameObject.GetComponent<SpringRollHit>().CanHit = true;
					
					if(GameData.IsTips)
					{
						// When GameData.IsTips is set, this asks listeners to show a tip at
						// TipPos, which is this wrapper's x and y at depth -8.
						NotificationCenter.DefaultCenter().PostNotification(this,"ClickTips_ShowTips",this.TipPos);
					}

					this.gameObject.GetComponent<WrapperOneTimeWithRank>().enabled = false;
					
					scoop.GetComponent<SpriteRenderer>().enabled = false;
					anchor.GetComponent<SpriteRenderer>().enabled = false;
					if(PieceIndex == 1)
					{
						// Both position slots hold the same local position because only one
						// ingredient is placed.
						GameData.Piece1Distance = (distance1Doop + distance2Doop)/2f;
						GameData.Piece1Pos1 = ingrediant1.transform.localPosition;
						GameData.Piece1Pos2 = ingrediant1.transform.localPosition;
					}
					else if(PieceIndex == 2)
					{
						GameData.Piece2Distance = (distance1Doop + distance2Doop)/2f;
						GameData.Piece2Pos1 = ingrediant1.transform.localPosition;
						GameData.Piece2Pos2 = ingrediant1.transform.localPosition;
					}
					// Sent last, after the piece's distance and positions are stored.
					NotificationCenter.DefaultCenter().PostNotification(this,"UI_GameProgress_UpdateLevel");
				}
				
			} 
			else 
			{
			}
		}
	}
}
