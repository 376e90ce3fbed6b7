/*
 * Lets an object be dragged with the mouse and decides what happens to it on release. Overlap is
 * reported through the MatchObject_Enter and MatchObject_Leave notifications, keyed by ObjectName.
 * If no overlap is recorded, the object snaps back to its start position with a wrong-answer clip.
 * Otherwise it posts MatchCard_Complete with its name and destroys itself.
 */
using UnityEngine;

public class MatchObject : MonoBehaviour
{

    public string ObjectName;
    public AudioClip[] ClipsWrong;

    private string whowasclicked;

    public bool isMouseDown = false;    // 鼠标左键是否按下
    Vector3 lastMousePosition = Vector3.zero;   // 最后一次鼠标的位置

    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;


    // Use this for initialization
    void Start()
    {
        originalPosition = this.gameObject.transform.position;
    }
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "MatchObject_Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "MatchObject_Leave");
    }

    void MatchObject_Enter(Notification noti)
    {
        string str = (string)noti.data;
        // Only a payload equal to ObjectName changes the flag, so each listening object filters
        // the shared notification by its own name.
        if (ObjectName==str)
        {
            isCollided=true;
        }
    }

    void MatchObject_Leave(Notification noti)
    {
        
        string str = (string)noti.data;
        if (ObjectName==str)
        {
            isCollided=false;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit;
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                // Every instance raycasts on each click, so all of them record the same clicked
                // name; the name check below lets only the matching object carry on.
                if (hit.collider.tag.Contains("Ingrediant"))
                {
                    isMouseDown = true;
                    whowasclicked = hit.collider.name;
                }
            }
        }

        if (whowasclicked != gameObject.name)//被点击到的对象是否等于自己
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)    // 松开鼠标左键
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }

        if (isMouseDown)
        {
            // Vector3.zero means "no previous frame", so the first frame of a drag only records
            // the cursor and later frames move the object by the cursor's delta.
            if (lastMousePosition != Vector3.zero)      // 计算偏移
            {
                Vector3 offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                gameObject.transform.position += offset;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {

            if (!isCollided)
            {
                // This runs every idle frame, but the sound plays once per failed drop because the
                // position is restored straight away.
                if (transform.position != originalPosition)
                {
                    transform.position = originalPosition;
                    //警报声
                    SoundManager.instance.PlayChannel2(ClipsWrong[Random.Range(0, ClipsWrong.Length)]);
                }

            }
            else
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "MatchCard_Complete", ObjectName);
                Destroy(this.gameObject);
            }
        }
    }
}
