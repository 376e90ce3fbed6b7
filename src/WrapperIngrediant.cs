/*
 * Places ingredients onto a wrapper by drag and drop and scores how close each drop lands to its
 * target slot. A click on a collider tagged exactly "Ingrediant" starts a drag, and the
 * ingredient's own PutTogetherIngrediant does the moving. While dragging, the target is
 * Ingrediants[ingrediantIndex - 1], and a tip ring shows one, two or three hearts as the distance
 * shrinks. A release within distanceDemanded reveals the slot at the drop point, adds the distance
 * to the GameData2 totals, destroys the matching plate object with a particle, and moves to the
 * next slot. A release outside that range sends the ingredient back. After as many placements as
 * there are Sprites, control passes to KaoYaReadyToHit.
 */
using UnityEngine;

public class WrapperIngrediant : MonoBehaviour
{
	public int PieceIndex;
	public Sprite[] Sprites;
	public string[] Plates;
	public Vector3 TipPos;
	public AudioClip clipTouch;
	public GameObject DestroyParticle;

	public string strTips = "tip_CircleBig";
	public string strAnchor = "tip_Anchor";

	private Sprite spt1Heart;
	private Sprite spt2Heart;
	private Sprite spt3Heart;

	/// <summary>
	/// Placement radius in world units, split into thirds for the hearts: below 0.5 gives three
	/// hearts, 0.5 to 1.0 gives two, and 1.0 to 1.5 gives one.
	/// </summary>
	private float distanceDemanded = 1.5f;

	private Vector3 originalScoopPos;

	public GameObject[] Ingrediants;
	/// <summary>
	/// Counts from 1, so Ingrediants[ingrediantIndex - 1] is the current target slot.
	/// </summary>
	int ingrediantIndex = 1;

	public AudioClip ClipClickDoughToWrap;

	bool isDragingIngrediant = false;
	Vector3 actualPoint1;
	Vector3 actualPoint2;
	/// <summary>
	/// Holds the last value measured while dragging, which the release branch reads. Starting at
	/// 100, far beyond the radius, makes a release with no measured drag frame count as a miss.
	/// </summary>
	float distance = 100f;
	float distance1Doop = 0f;
	float distance2Doop = 0f;
	
	private string whowasclicked;
	private GameObject anchor;
	private GameObject tips;
	private GameObject ingrediantClicked;

	// Use this for initialization
	void Start () 
	{
		spt1Heart = Resources.Load<Sprite>("circle1Heart");
		spt2Heart = Resources.Load<Sprite>("circle2Heart");
		spt3Heart = Resources.Load<Sprite>("circle3Heart");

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
				if (hit.collider.tag=="Ingrediant") 
				{
					isDragingIngrediant = true;
					ingrediantClicked = hit.collider.gameObject;
				}
			} 
		}

		// Nothing runs until an ingredient is picked. ingrediantClicked is cleared after each
		// release, so the release branch acts once per drop.
		if (ingrediantClicked == null) 
		{
			return;
		} 

		if (Input.GetMouseButtonUp (0)) 
		{
			if (isDragingIngrediant) 
			{
				isDragingIngrediant = false;
			}
		}

		//如果是拖动配料
		if (isDragingIngrediant) 
		{
			if(tips != null)
			{
				tips.transform.position = Ingrediants[ingrediantIndex - 1].transform.position;

				// The anchor follows the target slot's x and y but keeps its own depth.
				anchor.transform.position = new Vector3(Ingrediants[ingrediantIndex - 1].transform.position.x,Ingrediants[ingrediantIndex - 1].transform.position.y,anchor.transform.position.z);
				anchor.GetComponent<SpriteRenderer> ().enabled = true;
			}

			// Vector2.Distance ignores z, so a difference in depth between the ingredient and the
			// slot does not count.
			distance = Vector2.Distance(ingrediantClicked.transform.position , Ingrediants[ingrediantIndex - 1].transform.position);
			if(distance < distanceDemanded)
			{
				tips.GetComponent<SpriteRenderer>().enabled = true;
				// Values exactly on a band edge, such as 0.5 or 1.0, match no band and leave the
				// previous sprite showing.
				if(distance > distanceDemanded * 2f/3f && distance < distanceDemanded )
				{
					tips.GetComponent<SpriteRenderer>().sprite = spt1Heart;
				}
				else if(distance > distanceDemanded * 1f/3f && distance < distanceDemanded * 2f/3f )
				{
					tips.GetComponent<SpriteRenderer>().sprite = spt2Heart;
				
				}
				else if(distance > 0f && distance <distanceDemanded * 1f/3f)
				{
					tips.GetComponent<SpriteRenderer>().sprite = spt3Heart;			
				}
			}
			else
			{
				tips.GetComponent<SpriteRenderer>().enabled = false;
			}
			
		}
		else
		{
			// Reached on every frame without a drag, including the release frame.
			if (distance < distanceDemanded) 
			{
				Debug.Log ("在范围内distance" + distance);
				Vector3 pos = ingrediantClicked.transform.position;

				tips.GetComponent<SpriteRenderer>().enabled = false;
				anchor.GetComponent<SpriteRenderer>().enabled = false;

				if(clipTouch!=null)
				{
					SoundManager.instance.PlaySingle(clipTouch);
				}
				
				if(ingrediantIndex == 1)
				{
					distance1Doop = distance;
					Ingrediants[ingrediantIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
					// The slot moves to where the ingredient was dropped, at a fixed depth of
					// -1.2, rather than staying at its planned spot.
					actualPoint1 = new Vector3(pos.x,pos.y,-1.2f);
					Ingrediants[ingrediantIndex - 1].transform.position = actualPoint1;

				}
				else if(ingrediantIndex == 2)
				{
					distance2Doop = distance;
					Ingrediants[ingrediantIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
					actualPoint2 = new Vector3(pos.x,pos.y,-1.2f);
					Ingrediants[ingrediantIndex - 1].transform.position = actualPoint2;
				}
				// Lower sums mean drops that landed closer to their slots.
				if (PieceIndex == 1) 
				{
					GameData2.Piece1Distance += distance;
				} 
				else if (PieceIndex == 2) 
				{
					GameData2.Piece2Distance += distance;
				}
				
				GameData2.TotalDistance += distance;

				// The text before the first underscore of the dropped object's name is the key;
				// for example, "abc_1" gives "abc". The key selects the first entry in Sprites and
				// the first in Plates whose name contains it.
				string ingrediantClickedName = ingrediantClicked.name.Split('_')[0];
				Ingrediants[ingrediantIndex - 1].GetComponent<SpriteRenderer>().sprite = GetSprite(ingrediantClickedName);
				GameObject toBedestroyed = GetGameObject(ingrediantClickedName);



				// The key must match a Plates entry that names an existing object; the particle
				// appears at that object's position before the object is destroyed.
				Instantiate(DestroyParticle,toBedestroyed.transform.position,Quaternion.identity);

				Destroy(toBedestroyed);

				// Disabling its PutTogetherIngrediant stops the placed ingredient from being
				// dragged again.
				ingrediantClicked.GetComponent<PutTogetherIngrediant>().enabled = false;

				ingrediantIndex ++;


				// With 2 Sprites, the second placement raises the index to 3, which disables this
				// component and enables KaoYaReadyToHit.
				if(ingrediantIndex > Sprites.Length)
				{
					this.gameObject.GetComponent<WrapperIngrediant>().enabled = false;
					this.gameObject.GetComponent<KaoYaReadyToHit>().enabled = true;
		
				}
			} 
			else 
			{
				// A missed drop makes the ingredient glide back to its start over 0.3 seconds.
				ingrediantClicked.GetComponent<PutTogetherIngrediant>().PutTogetherIngrediant_MoveBack();
			}
			ingrediantClicked = null;
		}
	}

	/// <summary>
	/// Returns the first sprite whose name contains the key, or null if none does.
	/// </summary>
	Sprite GetSprite(string name)
	{
		Sprite spt = null;


		for (int i = 0; i < Sprites.Length; i++) 
		{
			if(Sprites[i].name.Contains(name))
			{
				spt = Sprites[i];
				break;
			}
		}

		return spt;
	}

	GameObject GetGameObject(string name)
	{
		string tagName = string.Empty;

		for (int i = 0; i < Plates.Length; i++) 
		{
			if(Plates[i].Contains(name))
			{
				tagName = Plates[i];
				break;
			}
		}

		// The object is looked up by the name taken from the first Plates entry that contains the
		// key.
		GameObject go = GameObject.Find (tagName);
		return go;
	}

}
