/*
 * Rates how closely the player drops a scoop onto ingrediant1 and, on a valid drop, places the
 * ingredient, scores it and hands control to SpringRollHit. It acts only while GameData2.FillIndex
 * is 2. A click on a collider whose name contains "scoop" starts a drag. During the drag, the tips
 * ring shows one to three hearts while scoopCenter is within distanceDemanded. A release inside
 * that range snaps the ingredient into place, writes score and state to GameData2 and disables
 * this component, so the drop counts once.
 */
using UnityEngine;

public class WrapperOneTimeWithRank2 : MonoBehaviour
{
	public string strScoopCenter="scoopCenter";
	public  string strScoop="PutTogetherJiaoZiScoopOne";
	public  string strTips="tip_CircleBig";
	public string strAnchor="tip_Anchor";
	public  string strIngrediant1OnScoop="Ingrediant1OnScoop";
	private GameObject tips;
	private GameObject scoopCenter;
	private  GameObject scoop;
	private GameObject ingrediant1OnScoop;
	public Vector3 TipPos;
	public int PieceIndex=1;
	
	private float distanceDemanded=1.7f;
	public AudioClip clipTouch;
	Sprite spt1Heart;
	Sprite spt2Heart;
	Sprite spt3Heart;
	private bool isDragingScoop=false;
	Vector3 originalScoopPos;
	
	public GameObject ingrediant1;

	private Vector3 actualPoint1;
	private Vector3 actualPoint2;
	private string whowasclicked;
	private GameObject anchor;
	
	// Use this for initialization
	void Start () {
		spt1Heart=Resources.Load<Sprite>("circle1Heart");
		spt2Heart=Resources.Load<Sprite>("circle2Heart");
		spt3Heart=Resources.Load<Sprite>("circle3Heart");
		// GameObject.Find only returns active objects, so each named object must exist and be
		// active at Start, or later transform and GetComponent calls throw.
		scoopCenter=GameObject.Find(strScoopCenter);
		scoop=GameObject.Find(strScoop);
		ingrediant1OnScoop=GameObject.Find(strIngrediant1OnScoop);
		originalScoopPos=scoop.transform.position;
		tips=GameObject.Find(strTips);
		anchor=GameObject.Find(strAnchor);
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
		
		
		// This class never moves the scoop; it only reads where scoopCenter is relative to
		// ingrediant1.
		if (isDragingScoop) {
			
			float distance = 0;
		
			if (GameData2.FillIndex==2) {
				if(tips!=null){
					tips.transform.position=ingrediant1.transform.position;
					anchor.transform.position=new Vector3(ingrediant1.transform.position.x, ingrediant1.transform.position.y, anchor.transform.position.z);
					anchor.GetComponent<SpriteRenderer>().enabled=true;
				}
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant1.transform.position);
			}  
			
			
			// When FillIndex is not 2, distance stays 0 and passes this test, so the early return
			// below is what stops the preview.
			if (distance < distanceDemanded) {
				
				
				
				
				
				if(GameData2.FillIndex!=2){
					return;
				}
				scoop.GetComponent<SpriteRenderer> ().enabled = false;
				
				if (GameData2.FillIndex==2) {

				
					ingrediant1OnScoop.GetComponent<SpriteRenderer> ().enabled = true;
					
				}
				
				
				
				
				
				
				
				
				tips.GetComponent<SpriteRenderer>().enabled=true;
				
				// With distanceDemanded at 1.7, the thirds fall near 0.57 and 1.13. A distance of
				// 1.4 shows one heart, 0.8 shows two and 0.3 shows three. A value exactly on a
				// boundary changes no sprite.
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
			if(GameData2.FillIndex!=2){
				return;
			}
			float distance = 0;
			
			if (GameData2.FillIndex==2) {
				distance = Vector2.Distance (scoopCenter.transform.position, ingrediant1.transform.position);
				
			}  
		
			
			
			if (distance < distanceDemanded) {
				scoop.GetComponent<SpriteRenderer> ().enabled=true;
				// Captured before the scoop is reset, so the ingredient lands where the drop
				// happened even if scoopCenter moves with the scoop.
				Vector3 originalIngrediantPos=scoopCenter.transform.position;
				tips.GetComponent<SpriteRenderer>().enabled=false;
				scoop.transform.position=originalScoopPos;
				
				
				
				
				
				
				
				if (GameData2.FillIndex==2) {
					if(clipTouch!=null){
						SoundManager.instance.PlaySingle (clipTouch);
					}
					
					ingrediant1OnScoop.GetComponent<SpriteRenderer> ().enabled = false;
					
					ingrediant1.GetComponent<SpriteRenderer> ().enabled = true;
					
					actualPoint1=new Vector3(originalIngrediantPos.x,originalIngrediantPos.y,-0.6f);
										
					
					ingrediant1.transform.position = actualPoint1;

					// After FillIndex drops to 1, both branches of Update return early, on top of
					// the component being disabled below.
					GameData2.FillIndex = 1;
					GameData2.CurrnetSushiPiece=2;
					this.gameObject.GetComponent<SpringRollHit>().enabled=true;
					this.gameObject.GetComponent<SpringRollHit>().CanHit=true;
					
					
					if(GameData2.IsTips)
						NotificationCenter.DefaultCenter().PostNotification(this, "ClickTips_ShowTips",TipPos);
					
					
					// Disabling the component stops later Update calls, but the rest of this call
					// still runs, so the scoring below happens once.
					this.gameObject.GetComponent<WrapperOneTimeWithRank2> ().enabled = false;
					scoop.GetComponent<SpriteRenderer> ().enabled = false;
					anchor.GetComponent<SpriteRenderer> ().enabled = false;
					
					

					
					
									
					int score=GameData2.CalculateScoreByDistance(distance,PieceIndex);
					
					
										
					Vector3 pos=new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,-9.0f);
					// Stripping "(Clone)" gives the spawned score popup the prefab's own name,
					// AddScore2.
					GameObject g=Instantiate(Resources.Load("AddScore2"),pos,Quaternion.identity)as GameObject;
					g.name=g.name.Replace("(Clone)","");
					g.GetComponent<AddScore2>().SetScore(score);
					GameData2.Score+=score;
					if(PieceIndex==1)
					{
						GameData2.Piece1Score+=score;
					}
					else if(PieceIndex==2)
					{
						GameData2.Piece2Score+=score;

					}
				
					NotificationCenter.DefaultCenter().PostNotification (this, "UI_GameProgress_UpdateLevel");
					
					
					
				}
			
				
				
			}
			
		}
		
		
		
		
	}
	
}
