/*
 * Controls one falling item that the player drags to a basket. Start picks the basket and
 * drop-point names from Type and sets the item falling at 2 units per second. BasketCategory
 * notifications keep isCollided current. Update remembers which item was pressed, moves it with
 * the mouse while the button is held, and sets Trigged on release. From then on, an item that is
 * not over its basket falls away and is destroyed. An item over its basket is snapped to the drop
 * point, spun, parented to the basket and counted with "CategoryObjectEmiter_Correct".
 */
using UnityEngine;

public class FruitDropping : MonoBehaviour 
{
	#region Events

	#endregion

	#region Fields
	public string Type;

	public AudioClip[] ClipsCorrect;
	public AudioClip[] ClipsWrong;

	public GameObject SmokeParticle;
	public GameObject StarsParticle;

	private string BasketName;
	private string DropPosName;

	bool isMouseDown = false;
	Vector3 lastMousePosition = Vector3.zero;
	string whowasclicked;


	GameObject Basket;

	Vector3 originalPosition = Vector3.zero;

	private bool isCollided = false;

	private bool hasMoveToDropPoint = false;

	private bool Trigged = false;

	#endregion

	#region Setup

	// Use this for initialization
	void Start () 
	{
		originalPosition = transform.position;

		// Any other Type leaves both names null, so Start finds no basket and the drop point is
		// never set.
		if (Type == "Fruit")
		{
			BasketName = "FruitBasket";
			DropPosName = "FruitDropPos";
		}
		else if(Type == "Vegetable")
		{
			BasketName = "VegetableBasket";
			DropPosName = "VegetableDropPos";
		}

		Basket = GameObject.Find(BasketName);

		gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.down * 2.0f;
	}

	void FruitDropping_Enter(Notification noti)
	{
		// Every instance receives every basket notification. The payload "name_BasketType" is
		// split so that only the item whose name and Type both match changes its isCollided flag.
		string[] mydata = ((string)noti.data).Split('_');

		string fruitname = mydata[0];
		string type = mydata[1];

		if(fruitname == gameObject.name && type == Type)
		{
			isCollided = true;
		}
	}

	void FruitDropping_Exit(Notification noti)
	{
		
		string[] mydata = ((string)noti.data).Split('_');

		string fruitname = mydata[0];
		string type = mydata[1];

		if(fruitname == gameObject.name && type == Type)
		{
			isCollided = false;
		}
	}

	void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver (this, "FruitDropping_Enter");
		NotificationCenter.DefaultCenter().AddObserver (this, "FruitDropping_Exit");
	}
	#endregion





	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (hit.collider != null && hit.collider.tag.Contains("Ingrediant")) 
			{
				isMouseDown = true;

				// Every instance runs this raycast, so all of them store the same clicked name.
				// The check below then lets only the matching item go on.
				whowasclicked = hit.collider.name;
			}
		}

		
		if(whowasclicked != gameObject.name)
		{
			return;
		}
		
		
		if (Input.GetMouseButtonUp (0) && isMouseDown == true) 
		{
			
			isMouseDown = false;
			lastMousePosition = Vector3.zero;
			
			Trigged = true;
		}



		
		
		if (isMouseDown == true) 
		{
			// A zero lastMousePosition marks the first frame of a drag. That frame only records
			// the cursor position, so the item does not jump on the first frame.
			if (lastMousePosition != Vector3.zero) 
			{
				// set body type
				gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
				
				// update transform.
				Vector3 delta = Camera.main.ScreenToWorldPoint (Input.mousePosition) - lastMousePosition;

				
				GameObject go = GameObject.Find(whowasclicked);
				
				// Setting z to -8 draws the held item in front of the scene while it is dragged.
				go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -8f);
				
				go.transform.position += delta;

				
				

			}
			
			lastMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			
		} 
		else
		{
			// Trigged stays true after the release, so this branch runs on every frame that
			// follows.
			if(Trigged)
			{
				// When the item is not over its basket, it is made kinematic, given 4 units per
				// second of downward velocity and has its collider turned off, so it falls through
				// everything and is destroyed after 2 seconds.
				if(isCollided == false)
				{
					gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -8f);
					gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
					gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.down * 4.0f;	
					gameObject.GetComponent<PolygonCollider2D>().enabled = false;
					
					Destroy (gameObject, 2f);
					
					
				}
				else
				{
					// move over the basket
					
					if(hasMoveToDropPoint == false)
					{
						Vector3 myPos = GameObject.Find(DropPosName).transform.position;
						
						// The random z between -0.2 and -0.9 staggers the depth of items that land
						// in the same basket.
						gameObject.transform.position = new Vector3(myPos.x, myPos.y, Random.Range(-0.2f, -0.9f));
						
						hasMoveToDropPoint = true;
					}
					
					gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
					gameObject.GetComponent<Rigidbody2D>().gravityScale = 1f;
					
					gameObject.GetComponent<Rigidbody2D>().AddTorque(80);
					
					gameObject.GetComponent<PolygonCollider2D>().isTrigger = false;
					
					
					
					SoundManager.instance.PlaySingle(ClipsCorrect[Random.Range(0, ClipsCorrect.Length)]);
					
					
					Destroy (gameObject, 1f);
					// Disabling this component stops Update after this frame, so the sound, the
					// notification and the stars happen once.
					gameObject.GetComponent<FruitDropping>().enabled = false;
						
					gameObject.transform.parent = Basket.transform;
						
					NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "CategoryObjectEmiter_Correct");
						
					Instantiate(StarsParticle, gameObject.transform.position, Quaternion.identity);
					
					
					
					
					
					
				}
			}
			
		}
		
	}
}
