/*
 * Draggable piece checked against a target area on release. Its home position is recorded only
 * when the TestA12Item_RememberPos notification arrives, which TestA12StageBoard.RemberPos posts.
 * Clicking raycasts and lets only the hit piece follow the mouse. On release the piece returns to
 * its recorded scale and is tested against TargetObject's BoxCollider2D bounds. An answer piece
 * inside them posts a count, jumps to DropPoint, turns physics-driven, plays its clip and is
 * destroyed two seconds later. Any other drop slides home over 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TestA12Item : MonoBehaviour
{
    public GameObject TargetObject;
    public GameObject DropPoint;
    private float OriginalSize;
    public AudioClip ClipMyName;
    private string whowasclicked;
    public bool IsAnswer=false;
    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    /// <summary>
    /// Stays at Vector3.zero until the remember-position notification arrives, so an earlier
    /// slide-back goes to the world origin.
    /// </summary>
    private Vector3 originalPosition = Vector3.zero;
    private bool isCollided = false;
    bool dontTouchMe;

    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA12Item_RememberPos");
        // Only the x scale is kept; the release restores a uniform scale from it.
        OriginalSize = gameObject.transform.localScale.x;
    }

    void TestA12Item_RememberPos()
    {
        // Takes the position at the moment of the notification, not at Start.
        originalPosition = gameObject.transform.position;
    }
    // Update is called once per frame
    void Update()
    {
        // Set while a move coroutine runs, so the piece ignores input until it has arrived.
        if (dontTouchMe)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }
        // Only the piece whose collider name was hit goes on to the drag and drop logic.
        if (whowasclicked != gameObject.name)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
            gameObject.transform.localScale = new Vector3(OriginalSize, OriginalSize, OriginalSize);


            bool isBack = true;
            BoxCollider2D targetSize = TargetObject.GetComponent<BoxCollider2D>();
            Vector3 dropPos = gameObject.transform.position;
            // Tests the drop position against the collider's world bounds, not the mouse position.
            bool IsInBoard = targetSize.bounds.Contains(dropPos);
            if (IsInBoard && IsAnswer)
            {
                isBack = false;
                //修改计数
                NotificationCenter.DefaultCenter().PostNotification(this, "TestA12GameManager_Count");
                // 放置在正确的点位
                gameObject.transform.position = DropPoint.transform.position;
                Debug.Log(DropPoint.transform.position);
                // From here on physics moves the piece, away from DropPoint.
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                SoundManager.instance.PlayChannel2(ClipMyName);
                // Counted once: the piece takes no more drags before it is destroyed.
                this.enabled = false;
                Destroy(gameObject, 2);
            }

            if (isBack)
            {
                // 不在正确的点位，滑回原来的地方
                TestA1OptionObject_MoveBack();
            }
        }

        // Runs after the release check, so on the release frame isMouseDown is already false and
        // the piece does not move.
        if (isMouseDown)
        {
            if (lastMousePosition != Vector3.zero)
            {
                // Lerps between the previous and current mouse world points by deltaTime, so the
                // piece trails the cursor by about one frame.
                Vector3 newMousePosition = Vector3.Lerp(lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                newMousePosition = new Vector3(newMousePosition.x, newMousePosition.y, gameObject.transform.position.z);
                gameObject.transform.position = newMousePosition;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public void TestA1OptionObject_MoveBack()
    {
        StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.3f));
    }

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
        dontTouchMe = false;
        whowasclicked = string.Empty;
    }

    /// <summary>
    /// Same timing, input lock and clearing of the clicked name as MoveObject.
    /// </summary>
    IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        float t = 0;
        while (t <= time)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, t / time);
            yield return null;
        }
        dontTouchMe = false;
        whowasclicked = string.Empty;
    }
}
