/*
 * Drag-and-drop for one answer piece. A mouse press raycasts and records which object was pressed,
 * and dragging eases the piece toward the cursor. On release, the piece glides into TargetObject
 * if its position lies inside the target's circle-collider bounds; otherwise it glides back to
 * where it started. Both glides set dontTouchMe so Update ignores input until they finish. A
 * successful drop posts TestA51Circle_Answer with this object and disables the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InnerCircleOption : MonoBehaviour
{
    public GameObject TargetObject;
    public bool IsAnswer = false;
    /// <summary>
    /// Name of the collider hit by the last mouse press. Every instance records it, and only the
    /// instance whose GameObject has that name acts on it, so pieces need distinct names.
    /// </summary>
    private string whowasclicked;

    public bool isMouseDown = false;

    /// <summary>
    /// Cursor world position from the previous drag frame. Vector3.zero means there was none, so
    /// the first drag frame only records the position.
    /// </summary>
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    private bool isCollided = false;

    private bool dontTouchMe = false;

    // Start is called before the first frame update
    void Start()
    {
        originalPosition = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Set while a move coroutine runs, so the piece ignores input until it has arrived.
        if (dontTouchMe)
        {
            return;
        }

        // 鼠标点下去是一个单物体存储的过程，鼠标拖动和放手时会用到这个暂存的结果
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }

        // 不处理非本物体点击逻辑
        if (whowasclicked != this.gameObject.name)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;

            // 判定物体碰撞
            bool isNoCollider = true;

            CircleCollider2D bc = TargetObject.GetComponent<CircleCollider2D>();
            Vector3 pos = this.gameObject.transform.position;
            if (bc.bounds.Contains(pos))
            {
                isNoCollider = false;
                StartCoroutine(MoveToTarget(this.gameObject.transform.position, TargetObject.transform.position, 0.3f));
            }

            // 没有碰撞到正确的答案格子，返回
            if (isNoCollider)
            {
                TestA1OptionObject_MoveBack();
            }
            return;
        }

        if (isMouseDown)
        {
            // 松手前
            if (lastMousePosition != Vector3.zero)
            {
                // Moves a deltaTime fraction of the gap from the last cursor point to the current
                // one. At 60 fps that is about 1.7% per frame, so the piece trails the cursor.
                Vector3 lerpVec = Vector3.Lerp(this.lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);

                lerpVec = new Vector3(lerpVec.x, lerpVec.y, this.gameObject.transform.position.z);

                this.gameObject.transform.position = lerpVec;
            }

            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public void TestA1OptionObject_MoveBack()
    {
        StartCoroutine(MoveObject(this.gameObject.transform.position, originalPosition, 0.3f));
    }


    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        float t = 0f;
        // Lerp clamps t/time to 1, so the frame where t passes time places the piece exactly on
        // endPos.
        while (t <= time)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, t / time);
            yield return null;
        }
        Debug.Log("移动结束" + this.gameObject.name);
        dontTouchMe = false;
        // With the name cleared, a later release does nothing until a new press selects this piece
        // again.
        whowasclicked = string.Empty;
    }

    IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        float t = 0f;
        while (t <= time)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, t / time);
            yield return null;
        }
        Debug.Log("移动结束" + this.gameObject.name);
        dontTouchMe = false;
        whowasclicked = string.Empty;

        // Shows the dropped piece's sprite on the target. The notification below carries this
        // object so the listener can read IsAnswer.
        this.TargetObject.GetComponent<SpriteRenderer>().enabled = true;
        this.TargetObject.GetComponent<SpriteRenderer>().sprite = this.gameObject.GetComponent<SpriteRenderer>().sprite;
        

        // 回调
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA51Circle_Answer", this.gameObject);

        // 删除
        this.enabled = false;
    }
}
