/*
 * Two-ingredient form of the scoop drop. GameData.FillIndex 2 targets ingrediant1 and 4 targets
 * ingrediant2. Each release within distanceDemanded of scoopCenter places that ingredient and
 * records its drop distance. A click on a collider whose name contains "scoop" starts the drag,
 * and while dragging the tips ring and anchor follow the current ingredient and show one to three
 * hearts by distance. The first drop raises FillIndex to 3, where this class does nothing until
 * FillIndex becomes 4. The second drop saves the averaged distance and both local positions to
 * GameData, enables SpringRollHit and disables this component.
 */
using UnityEngine;

public class WrapperWithRank : MonoBehaviour
{
	public string  strScoopCenter;
	public  string  strScoop;
	public string  strTips;
	public string strAnchor;
	public  string strIngrediant1OnScoop;
	public  string strIngrediant2OnScoop;
	public Vector3 TipPos;
	private GameObject tips;
	
	private GameObject scoopCenter;
	private  GameObject scoop;
	private GameObject anchor;
	private GameObject ingrediant1OnScoop;
	private GameObject ingrediant2OnScoop;
	public int PieceIndex=1;

	/// <summary>
	/// Has no default, so it must be set from outside. At 0, no drop can ever count, since a
	/// distance is never below zero.
	/// </summary>
	public  float distanceDemanded;
	public AudioClip clipTouch;
	Sprite spt1Heart;
	Sprite spt2Heart;
	Sprite spt3Heart;
	private bool isDragingScoop=false;
	Vector3 originalScoopPos;
	
	public GameObject ingrediant1;
	public GameObject ingrediant2;
	private Vector3 actualPoint1;
	private Vector3 actualPoint2;
	/// <summary>
	/// Drop distances for the first and second ingredient, kept across frames so the second drop
	/// can average them.
	/// </summary>
	private float distance1Doop;   
	private float distance2Doop;
	private string whowasclicked;
	
	
	// Use this for initialization
	void Start () {
		spt1Heart=Resources.Load<Sprite>("circle1Heart");
		spt2Heart=Resources.Load<Sprite>("circle2Heart");
		spt3Heart=Resources.Load<Sprite>("circle3Heart");
		// Each Find must locate an active object at Start. A missing scoop throws here; the others
		// throw on first use.
		scoopCenter=GameObject.Find(strScoopCenter);
		scoop=GameObject.Find(strScoop);
		anchor = GameObject.Find(strAnchor);
		ingrediant1OnScoop=GameObject.Find(strIngrediant1OnScoop);
		ingrediant2OnScoop=GameObject.Find(strIngrediant2OnScoop);
		originalScoopPos=scoop.transform.position;
		tips=GameObject.Find(strTips);
		TipPos=new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,-8);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if (hit.collider != null && hit.collider.name.ToLower().Contains("scoop")) 
			{
				isDragingScoop=true;					
			}
		}
		
		if (Input.GetMouseButtonUp(0) && isDragingScoop) {
			isDragingScoop=false;
		
			
		}
		
		
		if (isDragingScoop) {
			
			float distance = 0;
		
			// For any FillIndex other than 2 or 4, distance stays 0 and passes the range test, and
			// the early return below ends the frame.
			if (GameData.FillIndex==2) {
				if(tips!=null){
					tips.transform.position=ingrediant1.transform.position;
					anchor.transform.position=new Vector3(ingrediant1.transform.position.x, ingrediant1.transform.position.y, anchor.transform.position.z);
					anchor.GetComponent<SpriteRenderer>().enabled=true;
				}
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant1.transform.position);
			} else if(GameData.FillIndex==4) {
				tips.transform.position=ingrediant2.transform.position;
				anchor.transform.position=new Vector3(ingrediant2.transform.position.x, ingrediant2.transform.position.y, anchor.transform.position.z);
				anchor.GetComponent<SpriteRenderer>().enabled=true;
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant2.transform.position);
				
			}
			
			
			if (distance < distanceDemanded) {
				
				
				
				
				
				if(GameData.FillIndex!=2 && GameData.FillIndex!=4){
					return;
				}
				scoop.GetComponent<SpriteRenderer> ().enabled = false;
				
				if (GameData.FillIndex==2) {

				
					ingrediant1OnScoop.GetComponent<SpriteRenderer> ().enabled = true;
					
				}
				else if(GameData.FillIndex==4){
					
					ingrediant2OnScoop.GetComponent<SpriteRenderer> ().enabled = true;
					
				}
				
				
				
				
				
				
				
				
				tips.GetComponent<SpriteRenderer>().enabled=true;
				
				// Thirds of distanceDemanded choose the hearts, and nearer means more. With 1.5, a
				// distance of 1.2 shows one heart, 0.7 shows two and 0.2 shows three.
				if(distance>distanceDemanded*2.0f/3.0f && distance<distanceDemanded)
				{
					tips.GetComponent<SpriteRenderer>().sprite=spt1Heart;
				}
				else if(distance>distanceDemanded*1.0f/3.0f && distance<distanceDemanded*2.0f/3.0f)
				{
					tips.GetComponent<SpriteRenderer>().sprite=spt2Heart;
					
				}
				
				else if (distance>0 && distance<distanceDemanded*1.0f/3.0f)
				{
					tips.GetComponent<SpriteRenderer>().sprite=spt3Heart;
					
				}
				
				
				
			}
			else{
				
				
				
				scoop.GetComponent<SpriteRenderer> ().enabled = true;
				
				tips.GetComponent<SpriteRenderer>().enabled=false;
				
			}
			
			
		}
		else
		{
			if(GameData.FillIndex!=2 && GameData.FillIndex!=4){
				return;
			}
			float distance = 0;
			
			if (GameData.FillIndex==2) {
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant1.transform.position);
				
			} else if(GameData.FillIndex==4) {
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant2.transform.position);
				
			}
			
			
			 
			
			
			
			if (distance < distanceDemanded) {
				scoop.GetComponent<SpriteRenderer> ().enabled=true;
				// Captured before the scoop goes back to originalScoopPos, so the ingredient is
				// placed at the drop point.
				Vector3 originalIngrediantPos=scoopCenter.transform.position;
				tips.GetComponent<SpriteRenderer>().enabled=false;
				scoop.transform.position=originalScoopPos;
				
				
				
				
				
				
				
				
				
				
				if (GameData.FillIndex==2) {
					if(clipTouch!=null){
						SoundManager.instance.PlaySingle (clipTouch);
					}
					
					ingrediant1OnScoop.GetComponent<SpriteRenderer> ().enabled = false;
					
					distance1Doop=distance;
					ingrediant1.GetComponent<SpriteRenderer> ().enabled = true;
					
					actualPoint1=new Vector3(originalIngrediantPos.x,originalIngrediantPos.y,-0.6f);
										
					
					ingrediant1.transform.position = actualPoint1;
					anchor.GetComponent<SpriteRenderer> ().enabled =false;
					
					
					// FillIndex becomes 3, a value this class ignores. The second ingredient is
					// only taken once FillIndex reaches 4.
					GameData.FillIndex++;
					
					
				} else if(GameData.FillIndex==4) {
					if(clipTouch!=null){
						SoundManager.instance.PlaySingle (clipTouch);
					}
					
					ingrediant2OnScoop.GetComponent<SpriteRenderer> ().enabled = false;
					
					distance2Doop=distance;
					ingrediant2.GetComponent<SpriteRenderer> ().enabled = true;
					
					// A z of -0.7 keeps ingredient 2 at a separate depth from ingredient 1, which
					// sits at -0.6.
					actualPoint2=new Vector3(originalIngrediantPos.x,originalIngrediantPos.y,-0.7f);

					ingrediant2.transform.position = actualPoint2;
					anchor.GetComponent<SpriteRenderer> ().enabled =false;
					
					// Resetting to 1 and disabling the component below end this class's part,
					// though the rest of this call still runs.
					GameData.FillIndex = 1;
					GameData.CurrnetSushiPiece=2;
					this.gameObject.GetComponent<SpringRollHit>().enabled=true;
					this.gameObject.GetComponent<SpringRollHit>().CanHit=true;
					
					
					if(GameData.IsTips)
						NotificationCenter.DefaultCenter().PostNotification(this, "ClickTips_ShowTips",TipPos);
					
					
					this.gameObject.GetComponent<WrapperWithRank> ().enabled = false;
					scoop.GetComponent<SpriteRenderer> ().enabled = false;
					
					
					if(PieceIndex==1)
					{
						// Average of both drops; for example, 0.4 and 0.8 give 0.6. A PieceIndex
						// other than 1 or 2 stores nothing.
						GameData.Piece1Distance=(distance1Doop+distance2Doop)/2;
						GameData.Piece1Pos1=ingrediant1.transform.localPosition;
						GameData.Piece1Pos2=ingrediant2.transform.localPosition;
						
					}
					else if(PieceIndex==2)
					{
						GameData.Piece2Distance=(distance1Doop+distance2Doop)/2;
						GameData.Piece2Pos1=ingrediant1.transform.localPosition;
						GameData.Piece2Pos2=ingrediant2.transform.localPosition;
					}

				
					NotificationCenter.DefaultCenter().PostNotification (this, "UI_GameProgress_UpdateLevel");
					
					
					
				}
			
				
				
			}
			
		}
		
		
		
		
	}
	
}
