/*
 * Lets the player drag an orange with the mouse and drop it onto a target. A press on any collider
 * records that collider's name, and only the instance with that name gets past the name check.
 * While the button is held, the orange follows the pointer. On release, if an Enter notification
 * has arrived since the last Exit, the orange posts TestA33GameManager_AddOrange and destroys
 * itself. MoveBack glides it to its start position and then clears the recorded name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA33Orange : MonoBehaviour
{
    private string whowasclicked;
    public bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    private bool isCollided = false;
    private bool dontTouchMe = false;
    private void Start()
    {
        originalPosition = gameObject.transform.position;

        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Exit");
        
    }

    void Enter(Notification noti)
    {
        var isTargeth = (GameObject)noti.data;
        // Set by any Enter notification, whatever object it carries, and cleared by Exit; the
        // release check reads it.
        isCollided = true;
    }

    void Exit(Notification noti)
    {
        var isTargeth = (GameObject)noti.data;
        isCollided = false;
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D infor2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (infor2D.collider != null)
            {
                isMouseDown = true;
                whowasclicked = infor2D.collider.name;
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
            if (isCollided)
            {
                Debug.Log("isCollided:" + isCollided);
                NotificationCenter.DefaultCenter().PostNotification(this, "TestA33GameManager_AddOrange");
                Destroy(gameObject);
            }
        }

        if (isMouseDown)
        {
            if (lastMousePosition != Vector3.zero)
            {
                // t is Time.deltaTime, so at 50 fps the orange lands 2% of the way from the
                // previous pointer position to the current one and trails the pointer by about a
                // frame. The first held frame only stores the pointer position, because
                // lastMousePosition starts at zero.
                Vector3 tmp = Vector3.Lerp(lastMousePosition,
                  Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                tmp = new Vector3(tmp.x, tmp.y, gameObject.transform.position.z);
                gameObject.transform.position = tmp;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

    }

    public void TestA1OptionObject_MoveBack()
    {
        StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.30f));
    }

    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        var i = 0.0f;
        // Vector3.Lerp clamps t to 1, so the final step still ends exactly at endPos even when i
        // passes time.
        while (i <= time)
        {

            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);
        dontTouchMe = false;
        whowasclicked = string.Empty;




    }
}
