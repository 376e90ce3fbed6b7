/*
 * Lets the player drag a food item and drop it into the pan to start cooking. Enter and Leave
 * notifications toggle the overlap flag this depends on. A release while the flag is set moves the
 * item to destPos under the pan, removes Plate4, and posts the cooking notifications, once. A
 * release without the flag returns the item to its starting position, z included.
 */
using UnityEngine;

/// <summary>
/// 放肉饼进锅的过程
/// </summary>
public class MoveCookingFood : MonoBehaviour
{
    public string PanName = "Pan";
    public Vector3 destPos;
    /// <summary>
    /// Depth held while dragging; the saved start position brings the original z back after a
    /// missed drop.
    /// </summary>
    private float zIndexClicked = -8.0f;
    /*********************************************/
    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    private GameObject Pan;
    private float zIndexReleased;
    private Vector3 originalPos;
    private string whowasclicked;
    /// <summary>
    /// Set and cleared only by the Enter and Leave notifications; any sender of those names toggles
    /// it.
    /// </summary>
    private bool isCollided = false;
    private bool IsTrigger = false;
    // Use this for initialization

    void Start()
    {
        this.Pan = GameObject.Find(PanName);
        originalPos = this.gameObject.transform.position;
        zIndexReleased = originalPos.z;
        originalPosition = originalPos;
        // Subscribing in Start rather than Awake means an Enter posted before this object starts
        // is not received.
        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Leave");
    }

    void Enter()
    {
        Debug.Log("Enter()");
        isCollided = true;
    }

    void Leave()
    {
        isCollided = false;
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                //可以拖拽的食材的tag为Ingrediant
                if (hit.collider.tag.Contains("Ingrediant"))
                {
                    isMouseDown = true;
                    whowasclicked = hit.collider.name;
                }
            }
        }

        // Every instance records the clicked name, and only the one carrying that name goes on, so
        // item names must be unique.
        if (whowasclicked != gameObject.name)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }
        if(isMouseDown)
        {
            if (lastMousePosition != Vector3.zero)
            {
                //计算食材当前位置和笔的距离(在鼠标拖动的过程中始终保持距离差不变）（因为食材要在鼠标下面，用模糊的眼镜还能看到它，否则识别不了目的地）
                Vector3 dt = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                Vector3 newPosition = GameObject.Find(whowasclicked).transform.position + dt;
                // x and y follow the cursor delta while z stays pinned to zIndexClicked.
                GameObject.Find(whowasclicked).transform.position = new Vector3(newPosition.x, newPosition.y, zIndexClicked);
                
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            

        }
        else//食材放下
        {
            if (!isCollided)
            {
                Debug.Log("没有碰到");
                if (this.transform.position != originalPosition)//将素材放回原来的位置
                {
                    this.transform.position = originalPosition;
                }
            }
            else
            {
                // IsTrigger and disabling the component both keep the pan entry from running
                // twice.
                if (!IsTrigger)
                {
                    Debug.Log("碰到了");
                    //食材进入锅子
                    this.gameObject.transform.position = destPos;
                    IsTrigger = true;

                    // Parenting keeps the world position already set to destPos.
                    this.gameObject.transform.parent = this.Pan.transform;
                    this.gameObject.GetComponent<MoveCookingFood>().enabled = false;

                    GameObject goBoard = GameObject.Find("Plate4");
                    // Plate4 is destroyed one second later; three notifications follow, for the
                    // food, the pan and step four.
                    Destroy(goBoard, 1.0f);
                    NotificationCenter.DefaultCenter().PostNotification(this, "CookingFood_StartCook");
                    NotificationCenter.DefaultCenter().PostNotification(this, "Pan_StartCook");
                    //最后一步
                    NotificationCenter.DefaultCenter().PostNotification(this, "CookManger_Step4");
                }

            }
          
        }

    }
    
}
