/*
 * Lets the player drag an ingredient once a "FoodDrag_EnableDrag" notification has arrived, and
 * decides on release where it goes. A click raycasts at the cursor and remembers the name of the
 * ingredient-tagged collider it hit, and only the instance with that name reacts further. While
 * the button is held the object follows the cursor. After release it snaps back if it lies outside
 * the rectangle set by two edge markers or if its parent doesn't match the current hot pot;
 * otherwise it tells the pot which side it landed on and destroys itself.
 */
using UnityEngine;

public class FoodDrag : MonoBehaviour {

	public Vector3 originalPos;
	public Vector3 destPos;
    GameObject edgeLeftBottom;
    GameObject edgeRightTop;
    GameObject posMiddle;

    /// <summary>
    /// Edges of the drop rectangle and the x that splits the left pot from the right, read once
    /// from the marker objects in Start.
    /// </summary>
    float minX, maxX, minY, maxY, middleX;

    public string EdgeleftbottomName = "EdgeLeftBottom";
    public string EdgerighttopName = "EdgeRightTop";
    public string EdgemiddleName = "PosMiddle";
    public string TouchMethod = "HotPotManager_DragToPot";
    public string WrongMethod = "charactorEat_Angry";
    
    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;

    string whowasclicked;

    private bool canDrag;

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "FoodDrag_EnableDrag");
    }

    // Use this for initialization
    void Start () {
        edgeLeftBottom = GameObject.Find(EdgeleftbottomName);
        edgeRightTop = GameObject.Find(EdgerighttopName);
        posMiddle = GameObject.Find(EdgemiddleName);
        minX = edgeLeftBottom.transform.position.x;
        maxX = edgeRightTop.transform.position.x;
        maxY = edgeRightTop.transform.position.y;
        minY = edgeLeftBottom.transform.position.y;
        middleX = posMiddle.transform.position.x;
    }

    /// <summary>
    /// A zero originalPos counts as unset, so the first enable captures the current position, and
    /// later enables keep that first capture as the snap-back target.
    /// </summary>
    private void FoodDrag_EnableDrag()
    {
        if(originalPos == Vector3.zero)
        {
            originalPos = gameObject.transform.position;
        }
        originalPosition = originalPos;
        canDrag = true;
    }

    // Update is called once per frame
    void Update () {

        if(canDrag == false)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null && hit.collider.tag.Contains("Ingrediant"))
            {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }

        // Every instance raycasts the same click, so each one stops here unless its own name
        // matches the collider that was hit.
        if (whowasclicked != gameObject.name)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (isMouseDown == true)
            {
                isMouseDown = false;
                lastMousePosition = Vector3.zero;
            }
        }

        if (isMouseDown == true)
        {
            // Vector3.zero means no cursor position has been sampled yet, so the first frame of a
            // drag only records the position; each later frame moves the object by the change
            // since the previous frame.
            if (lastMousePosition != Vector3.zero)
            {
                Vector3 offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                GameObject.Find(whowasclicked).transform.position += offset;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            // Once the button is up, a position outside the marker rectangle on either axis sends
            // the object back to originalPosition.
            if (gameObject.transform.position.x > maxX || gameObject.transform.position.x < minX)
            {
                transform.position = originalPosition;
                return;
            }

            if (gameObject.transform.position.y > maxY || gameObject.transform.position.y < minY)
            {
                transform.position = originalPosition;
                return;
            }

            // Inside the rectangle but under a parent whose name differs from the current hot
            // pot's KeyWord, the drop counts as wrong: the optional WrongMethod notification is
            // posted and the object returns.
            if(gameObject.transform.parent.name != GameData2.CurrentHotPot.KeyWord)
            {
                if(!string.IsNullOrEmpty(WrongMethod))
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, WrongMethod);
                }
                transform.position = originalPosition;
                return;
            }

            // TouchMethod
            string sendToPot = "left";
            // A position exactly on the middle counts as left; for example, an x equal to middleX
            // sends "left".
            if (gameObject.transform.position.x > middleX)
            {
                sendToPot = "right";
            }
            else if (gameObject.transform.position.x <= middleX)
            {
                sendToPot = "left";
            }

            // The object is destroyed only when TouchMethod is set; with an empty name it stays
            // where it was dropped.
            if (!string.IsNullOrEmpty(TouchMethod))
            {
                NotificationCenter.DefaultCenter().PostNotification(this, TouchMethod, sendToPot);
                Destroy(gameObject);
            }
        }
    }
}
