/*
 * Drag-and-drop option that is dropped into frames. Frames post Enter and Exit with "frame_option"
 * names on 2D trigger contact. The named option stores or clears that frame's position and name.
 * In Update each click raycasts, and only the option whose name was hit follows the mouse. On
 * release an option touching no frame, or the wrong frame, slides home. On its correct frame it
 * snaps there, and an answer option posts MatchMethod with CodeNumber. A non-answer option is
 * parented to the frame and swaps out its earlier occupant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA113OptionObject : MonoBehaviour
{
    /// <summary>
    /// Frame name compared with the stored frameName on release; only a drop on this frame can post
    /// a match.
    /// </summary>
    public string CorrectFrameName;
    /// <summary>
    /// Sent as notification data on a match; GameManagerA113 handlers act on "A", "B" and "C".
    /// </summary>
    public string CodeNumber;
    public string MatchMethod;
    public bool AmItheAnswer;
    /// <summary>
    /// Each option keeps its own copy of the last clicked collider name and compares it to its own
    /// name to decide whether it is being dragged.
    /// </summary>
    private string whowasclicked;
    private Vector3 TargetPos;
    public bool isMouseDown = false;
    /// <summary>
    /// Vector3.zero marks "no sample yet", so the first drag frame only records the mouse and does
    /// not move the object.
    /// </summary>
    private Vector3 lastMousePosition = Vector3.zero;
    /// <summary>
    /// Set once in Start; both slide-back paths aim here.
    /// </summary>
    private Vector3 originalPosition = Vector3.zero;
    private bool isCollided = false;
    bool dontTouchMe;
    string frameName;
    void Start()
    {
        originalPosition = gameObject.transform.position;
        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Exit");
    }

    private void Awake()
    {
        
    }

    void Enter(Notification noti)
    {
        // The data is split on '_', index 0 being the frame and index 1 the option, so neither
        // name may contain '_' or the indices shift.
        string str = (string)noti.data;
        // Every option receives every Enter; only the one named second reacts and keeps the frame.
        string bocName = str.Split('_')[1];
        if (bocName == gameObject.name)
        {
            frameName = str.Split('_')[0];
            // GameObject.Find looks the frame up by name, so the frame name must be unique among
            // active objects.
            TargetPos = GameObject.Find(frameName).transform.position;
            isCollided = true;
        }
    }

    void Exit(Notification noti)
    {
        string str = (string)noti.data;
        string bocName = str.Split('_')[1];
        if (bocName == gameObject.name)
        {
            frameName = str.Split('_')[0];
            // Exit keeps the exiting frame's name but clears isCollided, so a release afterwards
            // slides the option home.
            TargetPos = Vector3.zero;
            isCollided = false;
        }
    }

    void Update()
    {
        // Set while a move coroutine runs, so the option ignores input until it has arrived.
        if (dontTouchMe)
        {
            return;
        }
        // Every option raycasts on each click and stores whatever collider was hit, even one that
        // belongs to no option.
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }
        if (whowasclicked != gameObject.name)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }

        if (isMouseDown)
        {
            if (lastMousePosition != Vector3.zero)
            {
                // Lerps between the previous and current mouse world points by deltaTime, not from
                // the object's position: with last (0,0), current (6,0) at 60 fps, x becomes 0.1,
                // so the object trails the cursor by about a frame.
                Vector3 newMousePosition = Vector3.Lerp(lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                // Keeps the object's own z, since ScreenToWorldPoint returns the camera's z.
                newMousePosition = new Vector3(newMousePosition.x, newMousePosition.y, gameObject.transform.position.z);
                gameObject.transform.position = newMousePosition;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            // Nothing has been clicked yet, so there is no release to handle.
            if(string.IsNullOrEmpty(whowasclicked))
            {
                return;
            }

            // Still at home, so there is nothing to undo.
            if(gameObject.transform.position == originalPosition)
            {
                return;
            }
            Debug.Log("GameObjectName:" + gameObject + "   ");
            if (!isCollided && !dontTouchMe)//不是成功对象 直接移动回去
            {
                TestA1OptionObject_MoveBack();
            }
            else
            {
                if (!isCollided)
                {
                    return;
                }
                
                // Placed at the frame with z one lower than the frame's.
                gameObject.transform.position = TargetPos + new Vector3(0, 0, -1);
                // Cleared so the next frames stop at the name check and the snap is not repeated.
                whowasclicked = string.Empty;
                if (!string.IsNullOrEmpty(frameName) && frameName == CorrectFrameName)
                {
                    if (AmItheAnswer)
                    {
                        NotificationCenter.DefaultCenter().PostNotification(this, MatchMethod, CodeNumber);
                        // Matched once: the option takes no more drags.
                        this.enabled = false;
                    }
                    else
                    {
                        // Any other option already parented in the frame is sent back and returned
                        // to this option's parent before this one takes its place.
                        GameObject frameObject = GameObject.Find(frameName);
                        // This also finds an option already sitting in the frame, and the
                        // comparison with this avoids displacing itself.
                        TestA113OptionObject testA1OptionObject = frameObject.GetComponentInChildren<TestA113OptionObject>();
                        if (testA1OptionObject != null && testA1OptionObject != this)
                        {
                            testA1OptionObject.TestA1OptionObject_MoveBack();
                            testA1OptionObject.transform.parent = transform.parent;
                        }
                        gameObject.transform.parent = frameObject.transform;
                    }
                }
                else
                {
                    TestA1OptionObject_MoveBack();
                }
            }

        }
    }

    public void TestA1OptionObject_MoveBack()
    {
        // Slides back over 0.3 seconds and locks input until arrival.
        StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.3f));
    }

    /// <summary>
    /// Vector3.Lerp clamps t/time at 1, so the last step lands exactly on endPos; at 60 fps a
    /// 0.3-second move takes about 19 frames.
    /// </summary>
    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        float t = 0;
        while (t <= time)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, t / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);
        dontTouchMe = false;
        // Cleared so the release branch in Update does not run again after arrival.
        whowasclicked = string.Empty;
    }
}
