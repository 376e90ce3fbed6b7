/*
 * Acts as an on/off boil button driven by notifications. ButtonBoil_TurnItOn shows the on sprite
 * and arms clicks. While armed, a click posts the left or right pot notification named by the
 * fields, chosen by GameData2.CurrentSide. ButtonBoil_TurnItOff runs once per on cycle: it hides
 * the percentage UI, asks for a sauce, plays a ding, scores the cook into GameData2, shows a score
 * popup and posts the heart UI update.
 */
using UnityEngine;

public class ButtonBoil : MonoBehaviour {

	public Sprite OnSprite ;

	public Sprite OffSprite ;

	private string whowasclicked ;

	public string ClickLeftMethodName = "FoodInLeftPot_Interupt" ;

	public string ClickRightMethodName = "FoodInRightPot_Interupt" ;

	public string AddUIScoreMethodName = "UI_Heart_UpdateHeart" ;
	
	public AudioClip ClipDing ;
	
	private bool isMouseDown = false ;

	private bool isOn = false ;

	/// <summary>
	/// Observers are registered in Awake, so notifications posted from other objects' Start methods
	/// already reach this button.
	/// </summary>
	void Awake ( )  {
		NotificationCenter.DefaultCenter().AddObserver( this , "ButtonBoil_TurnItOn" ) ;
		NotificationCenter.DefaultCenter().AddObserver( this , "ButtonBoil_TurnItOff" ) ;
		NotificationCenter.DefaultCenter().AddObserver( this , "ButtonBoil_StartRemind" ) ;
	}

	void  ButtonBoil_StartRemind () {
		( gameObject.GetComponent<ZoomInOut>() as ZoomInOut ).enabled = true ;
	}

	void ButtonBoil_TurnItOn ( ) {
		isOn = true ;
		gameObject.GetComponent<SpriteRenderer>().sprite = OnSprite ;
	}

	void  ButtonBoil_TurnItOff() {

		// A second off message while already off does nothing, so scoring happens only once per on
		// cycle.
		if ( isOn == false ) {
			return ;
		}

		isOn = false ;


		gameObject.GetComponent<SpriteRenderer>().sprite = OffSprite ;



		( gameObject.GetComponent<ZoomInOut>() as ZoomInOut ).enabled = false ;




		NotificationCenter.DefaultCenter().PostNotification( this , "UI_HotPotPercentage_Hide" ) ;

		NotificationCenter.DefaultCenter().PostNotification( this , "HotPotManager_CreateSauce" ) ;
	

		SoundManager.instance.StopSingle( ) ;

		SoundManager.instance.PlaySingle( ClipDing ) ;

		int CurrentScore = CaculateScore( )  ;

		Vector3  v3 = new Vector3( gameObject.transform.position.x , gameObject.transform.position.y , -9 ) ;

		// The popup is placed at this button with z set to -9, and stripping (Clone) gives it the
		// prefab's plain name.
		GameObject free1  = (GameObject)Instantiate(  Resources.Load( "AddScore2" ) , v3 , Quaternion.identity  ) ;

		free1.name = free1.name.Replace( "(Clone)" , "" ) ;

		free1.GetComponent<AddScore2>().SetScore( CurrentScore ) ;
		
		// Posted after CaculateScore has added to GameData2, so the UI reads the new total.
		NotificationCenter.DefaultCenter().PostNotification( this , AddUIScoreMethodName ) ;

	}

	/// <summary>
	/// Scores by how much of the total fried time has passed. A ratio from 0.62 up to but not
	/// including 0.72 gives 3, and every other ratio gives 2. For example, 6.5 of 10 is 0.65 and
	/// gives 3, while 5 of 10 is 0.5 and gives 2. The points go to the total and to the piece given
	/// by PieceNumber; a PieceNumber outside 1 to 3 changes only the total.
	/// </summary>
	int CaculateScore ( ) {
		
		int CurrentScore = 0 ;
		
		float timePercentage = GameData2.FriedTimePass / GameData2.TotalFriedTime ;
		
		if ( timePercentage < 0.33f ) {
			
			CurrentScore = 2 ;
		}  else if ( timePercentage >= 0.33f && timePercentage < 0.62f ) {
			
			CurrentScore = 2 ;
		}  else if ( timePercentage >= 0.62f && timePercentage < 0.72f ) {
			
			CurrentScore = 3 ;
		}  else if ( timePercentage >= 0.72f && timePercentage < 0.9f ) {
			
			CurrentScore = 2 ;
		}  else if ( timePercentage >= 0.9f && timePercentage < 1.0f ) {
			
			CurrentScore = 2 ;
		}  else {
			
			CurrentScore = 2 ;
		}

		GameData2.Score += CurrentScore ;

		switch (  GameData2.PieceNumber ) {
			
		case 1 :
			GameData2.Piece1Score += CurrentScore ;
			break ;
		case 2 :
			GameData2.Piece2Score += CurrentScore ;
			break ;
		case 3 :
			GameData2.Piece3Score += CurrentScore ;
			break ;
			
		}
		
		
		
		
		
		return CurrentScore ;

	}



	void Update () {

		if ( Input.GetMouseButtonDown( 0 ) ) 
		{
			
			RaycastHit2D  hit =  Physics2D.Raycast( Camera.main.ScreenToWorldPoint( Input.mousePosition ), Vector2.zero  );

			// Clicks on empty space keep the last whowasclicked, so the check below also needs a
			// hit: a click that hits nothing never counts as this button.
			if ( hit.collider != null ) 
			{  
				
				
				isMouseDown = true ;
				
				whowasclicked = hit.collider.name ;
				
				
				
			}

			if ( hit.collider == null || whowasclicked != gameObject.name )  {
				return ;
			}
			
			
			// Clicks do nothing while the button is off, and a CurrentSide other than left or
			// right posts nothing.
			if ( isOn ) {
				if ( GameData2.CurrentSide == "left" ) {

					if ( string.IsNullOrEmpty( ClickLeftMethodName ) == false ) {
						NotificationCenter.DefaultCenter().PostNotification( this , ClickLeftMethodName ) ;
					}




				}  else if ( GameData2.CurrentSide == "right" ) {
					
					if ( string.IsNullOrEmpty( ClickRightMethodName ) == false ) {
						Debug.Log( "ButtonBoil点击" ) ;
						NotificationCenter.DefaultCenter().PostNotification( this , ClickRightMethodName ) ;
					}
				}

			}

		}

	}
}
