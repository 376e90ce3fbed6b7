/*
 * Lets the player drag a food sprite with the mouse, flavour it by holding it next to one of three
 * sauce objects, and then feed it to a mouth object. Every instance reads the same mouse input on
 * each frame, but only the one whose name matches the last clicked Ingrediant collider goes on. In
 * the AddSauce phase, hovering near a sauce picks it, destroys the other two with a particle
 * burst, and fades in the matching overlay sprite; when the fade completes the phase becomes
 * ReadyToEat. After that, nearness to the mouth posts open and normal notifications while
 * dragging, and an eat notification while the button is up.
 */
using UnityEngine;

public class BaiCaiEatable : MonoBehaviour {


	/// <summary>
	/// The three sauce names are looked up with GameObject.Find, so each must match the name of an
	/// active object in the scene.
	/// </summary>
	public string SoySauceName = "SoySaurce" ;

	public string SeasomeSauceName = "SeasomeSauce" ;

	public string ChilliSauceName = "ChilliSauce" ;

	/// <summary>
	/// Drives both timers below: the pick threshold is half of it, and the overlay is full when the
	/// fill count reaches it. With 2.0, picking takes about 0.2 s of hovering and the fade about
	/// another 0.2 s, because the timers run at 5x and 10x real time.
	/// </summary>
	public float TimeRequire = 2.0f ;

	/// <summary>
	/// Measured in world units on x and y only; the mouth test uses twice this, which is 1.0 by
	/// default.
	/// </summary>
	public float DistanceRequire = 0.5f ;

	public GameObject ChilliSauceOnFood ;

	public GameObject SoySauceOnFood ;

	public GameObject SeasomSauceOnFood ;

	public AudioClip ClipAddDope ;

	public string MouthName = "mouth" ;

	private bool isMouseDown = false ;



	private Vector3 lastMousePosition = Vector3.zero ;

	private Vector3 originalPosition = Vector3.zero ;

	private GameObject SoySauce ;

	private GameObject SeasomeSauce ;

	private GameObject ChilliSauce ;

	private GameObject Mouth ;

	private GameObject WalledSmallParticles ;

	/// <summary>
	/// Every instance stores the same name, because all of them raycast the same click.
	/// </summary>
	private string whowasclicked ;

	private bool canDrag ;

	/// <summary>
	/// Holds the literal sauce name that was picked; while it is empty, the sauce distance checks
	/// still run.
	/// </summary>
	private string chosenFlavor ;

	private float distanceToSoySauce ;
	private float distanceToChilli ;
	private float distanceToSeasom ;
	private float distanceToMouth ;

	private float chosenFlavorTimeCount = 0.0f ;

	/// <summary>
	/// Hover timer for picking; it resets to zero on any frame when the food is out of range of all
	/// three sauces.
	/// </summary>
	private float chosenFlavorCacheTime = 0.0f ;
	
	/// <summary>
	/// Only moves forward, from AddSauce to ReadyToEat.
	/// </summary>
	private string phase = "AddSauce" ;
	
	/// <summary>
	/// Tracks what was last posted to the mouth, so open and normal notifications go out once per
	/// change rather than every frame.
	/// </summary>
	private string mouthStatus = "close" ;


	// Use this for initialization
	void Start () {
	
		// Prefab for the bursts spawned where the unpicked sauces are destroyed.
		WalledSmallParticles = (GameObject)Resources.Load( "WalledSmallParticles" ) ;

		SoySauce = GameObject.Find( SoySauceName ) ;

		SeasomeSauce = GameObject.Find( SeasomeSauceName ) ;

		ChilliSauce = GameObject.Find( ChilliSauceName ) ;

		Mouth = GameObject.Find( "mouth" ) ;
	}
	
	// Update is called once per frame
	void Update () {
	
		if ( Input.GetMouseButtonDown( 0 ) ) 
		{

			RaycastHit2D  hit =  Physics2D.Raycast( Camera.main.ScreenToWorldPoint( Input.mousePosition ), Vector2.zero  );
			

			if ( hit.collider != null && hit.collider.tag.Contains( "Ingrediant" ) ) 
			{



				// Every instance sets its own flag on a click of any Ingrediant-tagged collider;
				// the name check below stops all but the clicked one from acting.
				isMouseDown = true ;

				whowasclicked = hit.collider.name ;




			}
		}


		// Clicks on other colliders leave whowasclicked unchanged, so the last clicked food keeps
		// control until another ingredient is clicked.
		if ( whowasclicked != gameObject.name )  {
			return ;
		}



		// Clearing lastMousePosition makes the next drag start without a jump; the release also
		// falls through to the else branch below in this same frame.
		if ( Input.GetMouseButtonUp( 0 ) && isMouseDown ) {

			isMouseDown = false ;

			lastMousePosition = Vector3.zero ;




		}


		if ( isMouseDown ) {
			
			// Zero marks the first held frame, when there is no earlier position to take a
			// difference from.
			if ( lastMousePosition != Vector3.zero ) {
				
				// Moves by the mouse delta in world space, so the food keeps its offset from the
				// cursor instead of snapping to it.
				Vector3 offset = Camera.main.ScreenToWorldPoint(  Input.mousePosition  ) - lastMousePosition ;
				
				GameObject.Find( whowasclicked ).transform.position += offset  ;
				
				
			}
			
			
			
			lastMousePosition = Camera.main.ScreenToWorldPoint(  Input.mousePosition  ) ;

			if ( phase == "AddSauce" )  {
				
				
				// Distances are refreshed only while no flavour is picked. After a pick they keep
				// their values from the picking frame, so the fill below continues on each held
				// frame wherever the food is dragged.
				if ( string.IsNullOrEmpty( chosenFlavor ) ) {

					// Finds again any sauce that was missing at Start; Find returns null for
					// inactive or absent objects.
					if ( SoySauce == null )  {
						SoySauce = GameObject.Find( SoySauceName ) ;
					}

					if ( SeasomeSauce == null ) {
						SeasomeSauce = GameObject.Find( SeasomeSauceName ) ;
					}

					if ( ChilliSauce == null ) {
						ChilliSauce = GameObject.Find( ChilliSauceName ) ;
					}

					// Once another food has picked a sauce (or been eaten), a sauce is gone for
					// good and this food can pick none.
					if ( SoySauce == null || SeasomeSauce == null || ChilliSauce == null ) {
						return ;
					}

					distanceToSoySauce =  Vector2.Distance( new Vector2( this.gameObject.transform.position.x , this.gameObject.transform.position.y ) , new Vector2( SoySauce.transform.position.x , SoySauce.transform.position.y ) ) ;

					distanceToChilli  =  Vector2.Distance( new Vector2( this.gameObject.transform.position.x , this.gameObject.transform.position.y ) , new Vector2( ChilliSauce.transform.position.x , ChilliSauce.transform.position.y ) ) ;

					distanceToSeasom  =  Vector2.Distance( new Vector2( this.gameObject.transform.position.x , this.gameObject.transform.position.y ) , new Vector2( SeasomeSauce.transform.position.x , SeasomeSauce.transform.position.y ) ) ;

					Debug.Log( SeasomeSauce.name ) ;
					Debug.Log( this.gameObject.name ) ;

					// Being near any one sauce is enough to run the timer; which sauce wins is
					// decided below.
					if ( distanceToSoySauce <= DistanceRequire || distanceToChilli <= DistanceRequire || distanceToSeasom  <= DistanceRequire ) {
						chosenFlavorCacheTime += Time.deltaTime * 5   ;
					}  else {
						chosenFlavorCacheTime = 0.0f ;
					}

					// When several sauces are in range, the if-else order picks soy first, then
					// chilli, then seasome. For example, with soy at 0.4 and chilli at 0.3, soy is
					// chosen.
					if ( chosenFlavorCacheTime >= TimeRequire * 0.5f ) {

						if ( distanceToSoySauce <= DistanceRequire ) {


							SoundManager.instance.PlaySingle( ClipAddDope ) ;

							// Stores the literal name rather than the name field; the eat step
							// later finds the kept sauce by this string.
							chosenFlavor = "SoySaurce" ;


							
							
							Instantiate( WalledSmallParticles , SeasomeSauce.transform.position  , Quaternion.identity ) ;
							
							Instantiate( WalledSmallParticles , ChilliSauce.transform.position  , Quaternion.identity ) ;
							
							// The kept sauce stays in the scene until this food is eaten.
							Destroy( SeasomeSauce ) ;
							
							Destroy( ChilliSauce ) ;
							
							
						}  else if ( distanceToChilli <= DistanceRequire ) {

							SoundManager.instance.PlaySingle( ClipAddDope ) ;

							chosenFlavor = "ChilliSauce" ;

							
							
							Instantiate( WalledSmallParticles , SeasomeSauce.transform.position  , Quaternion.identity ) ;
							
							Instantiate( WalledSmallParticles , SoySauce.transform.position  , Quaternion.identity ) ;
							
							Destroy( SeasomeSauce ) ;
							
							Destroy( SoySauce ) ;

						}  else if ( distanceToSeasom <= DistanceRequire ) {

							SoundManager.instance.PlaySingle( ClipAddDope ) ;

							chosenFlavor = "SeasomeSauce" ;
							
							

							Instantiate( WalledSmallParticles , SoySauce.transform.position  , Quaternion.identity ) ;
							
							Instantiate( WalledSmallParticles , ChilliSauce.transform.position  , Quaternion.identity ) ;
							
							Destroy( SoySauce ) ;
							
							Destroy( ChilliSauce ) ;
						}
					}
				}


				// Fades in the overlay with alpha equal to count divided by TimeRequire. With
				// TimeRequire 2.0, a 0.1 s frame adds 1.0 to the count and half of the full alpha.
				// The phase switches on the frame after the count reaches TimeRequire.
				if ( chosenFlavor == "SoySaurce" && distanceToSoySauce <= DistanceRequire && chosenFlavorTimeCount < TimeRequire ) {

					chosenFlavorTimeCount += Time.deltaTime * 10   ;

					SoySauceOnFood.GetComponent<SpriteRenderer>().color = new Color( 1.0f , 1.0f , 1.0f , chosenFlavorTimeCount / TimeRequire ) ;
			
				}  else if ( chosenFlavor == "SoySaurce" && distanceToSoySauce <= DistanceRequire && chosenFlavorTimeCount >= TimeRequire ) {

					phase = "ReadyToEat" ;

				}

				if ( chosenFlavor == "SeasomeSauce" && distanceToSeasom <= DistanceRequire && chosenFlavorTimeCount < TimeRequire ) {
					

					chosenFlavorTimeCount += Time.deltaTime * 10   ;

					SeasomSauceOnFood.GetComponent<SpriteRenderer>().color = new Color( 1.0f , 1.0f , 1.0f , chosenFlavorTimeCount / TimeRequire ) ;
					
				}  else if ( chosenFlavor == "SeasomeSauce" && distanceToSeasom <= DistanceRequire && chosenFlavorTimeCount >= TimeRequire ) {

					phase = "ReadyToEat" ;
					
				}

				if ( chosenFlavor == "ChilliSauce" && distanceToChilli <= DistanceRequire && chosenFlavorTimeCount < TimeRequire ) {
					
					
					chosenFlavorTimeCount += Time.deltaTime * 10   ;
					
					ChilliSauceOnFood.GetComponent<SpriteRenderer>().color = new Color( 1.0f , 1.0f , 1.0f , chosenFlavorTimeCount / TimeRequire ) ;
					
				}  else if ( chosenFlavor == "ChilliSauce" && distanceToChilli <= DistanceRequire && chosenFlavorTimeCount >= TimeRequire ) {
					
					phase = "ReadyToEat" ;
					
				}

			}
			else if ( phase == "ReadyToEat" ) {

				// Uses the Mouth object that Start found under the name mouth.
				distanceToMouth =  Vector2.Distance( new Vector2( this.gameObject.transform.position.x , this.gameObject.transform.position.y ) , new Vector2( Mouth.transform.position.x , Mouth.transform.position.y ) ) ;

				if ( distanceToMouth <= DistanceRequire * 2 ) {

					if ( mouthStatus.ToLower() == "close" ) {

						NotificationCenter.DefaultCenter().PostNotification( this , "charactorEat_OpenMouth" ) ;
						mouthStatus = "open" ;
							
					}

				}  else {

					if ( mouthStatus.ToLower() == "open" ) {
						
						NotificationCenter.DefaultCenter().PostNotification( this , "charactorEat_Normal" ) ;
						mouthStatus = "close" ;

					}



				}

			}

		}  else {

			// Runs on every frame while the button is not held, including the release frame.
			if ( phase == "ReadyToEat" ) {
				
				distanceToMouth =  Vector2.Distance( new Vector2( this.gameObject.transform.position.x , this.gameObject.transform.position.y ) , new Vector2( Mouth.transform.position.x , Mouth.transform.position.y ) ) ;
				
				if ( distanceToMouth <= DistanceRequire * 2 ) {
					
					// Sends this food's name with the eat notification.
					NotificationCenter.DefaultCenter().PostNotification( this , "charactorEat_Eat2" , gameObject.name ) ;

					// Removes the kept sauce by its literal name; if it is already gone, nothing
					// is destroyed.
					GameObject sauce = GameObject.Find( chosenFlavor ) ;

					if ( sauce != null ) {

						Destroy( sauce ) ;
											
					}

				}
				

			}  else if ( phase == "AddSauce" ) {


			}


		}







	}
}
