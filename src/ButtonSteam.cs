/*
 * Handles the single click that turns off the steamer fire and scores both buns. Clicks are
 * ignored until the ButtonFire_EnableCanHit notification arrives, which Steamer.FireSound posts.
 * The click stops sounds, particles and both buns' Steam coroutines, swaps the UI, and opens the
 * steamer through the Animator. It also disables its own collider so later raycasts miss it.
 */
using UnityEngine;

public class ButtonSteam  : MonoBehaviour  {

	public  Sprite SpriteButtonOff ;
	public  GameObject ParticleFire ;
	public  GameObject ParticleSmoke ;
	/// <summary>
	/// Scene object names of the two buns; each object needs a Steam component.
	/// </summary>
	public  string StrBaoZi1 ;
	public  string StrBaoZi2 ;
	public  AudioClip ClipButton ;

	private  Animator animator ;
	private  GameObject BaoZi1 ;
	private  GameObject BaoZi2 ;
	private  bool canHit = false ;


	void  Awake ()  {

		NotificationCenter.DefaultCenter().AddObserver( this , "ButtonFire_TurnItOff" );

		NotificationCenter.DefaultCenter().AddObserver( this , "ButtonFire_EnableCanHit" );
	}

	
	// Use this for initialization
	void  Start ()  {
	
		// The Animator comes from this object or a parent, and it must have a SteamerOpen trigger.
		animator = this.GetComponentInParent<Animator>() ;

		BaoZi1 = GameObject.Find( StrBaoZi1 ) ;

		BaoZi2 = GameObject.Find( StrBaoZi2 ) ;
	}

	void  ButtonFire_EnableCanHit ()  {

		canHit = true ;
	}

	/// <summary>
	/// Enables ZoomInOut on this button; the click disables it again.
	/// </summary>
	void  ButtonFire_TurnItOff ()  {

		( gameObject.GetComponent<ZoomInOut>() as ZoomInOut ).enabled = true ;

	}
	
	// Update is called once per frame
	void  Update ()  {
	
		if ( Input.GetMouseButtonDown( 0 ) ) {
			
			RaycastHit2D  hit =  Physics2D.Raycast( Camera.main.ScreenToWorldPoint( Input.mousePosition ), Vector2.zero  );
			
			// The hit is matched by collider name rather than by object identity.
			if ( hit.collider  != null && hit.collider.name == gameObject.name  ) {


				if ( !canHit ) {
					return ;
				}
				
				SoundManager.instance.StopSingle( );
				
				NotificationCenter.DefaultCenter().PostNotification( this , "UI_FriedPercentage_Hide" ) ;
				
				NotificationCenter.DefaultCenter().PostNotification( this , "UI_CountDown_Hide" ) ;
				
				NotificationCenter.DefaultCenter().PostNotification( this , "UI_Next_Show" ) ;
				
				gameObject.GetComponent<SpriteRenderer>().sprite = SpriteButtonOff ;
				
				gameObject.transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f ) ;
				
				( gameObject.GetComponent<ZoomInOut>() as ZoomInOut ).enabled = false ;
				
				ParticleFire.GetComponentInChildren<ParticleSystem>().Stop() ;
				
				ParticleSmoke.GetComponentInChildren<ParticleSystem>().Stop() ;
				
				BaoZi1.GetComponent<Steam>().StopSteam( ) ;
				
				BaoZi2.GetComponent<Steam>().StopSteam( ) ;
				
				animator.SetTrigger( "SteamerOpen" ) ;
				
				( gameObject.GetComponent<BoxCollider2D>() as BoxCollider2D ).enabled = false ;
				
				
				
				// One level score counts once for each bun. With a score of 3, the total gains 6,
				// pieces 1 and 2 gain 3 each, and the popup shows 3.
				int CurrentScore = GameData2.GetScoreByLevel( GameData2.SpringRollFriedLevel )   ;
				
				Vector3  v3 = new Vector3( gameObject.transform.position.x , gameObject.transform.position.y , -9 ) ;
				
				GameObject free1  = (GameObject)Instantiate(  Resources.Load( "AddScore2" ) , v3 , Quaternion.identity  ) ;
				
				free1.name = free1.name.Replace( "(Clone)" , "" ) ;
				
				free1.GetComponent<AddScore2>().SetScore( CurrentScore ) ;
				
				
				GameData2.Score += CurrentScore * 2 ;
				
				GameData2.Piece1Score += CurrentScore ;
				
				GameData2.Piece2Score += CurrentScore ;
				
				
				if ( ClipButton != null ) {
					SoundManager.instance.PlaySingle( ClipButton );
				}

				
			}

			
		}



	}
}
