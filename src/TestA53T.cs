/*
 * Drags a puzzle piece with the mouse and drops it onto a free target tagged with Tag. On release,
 * the piece either slides into the first unmatched target whose bounds contain its centre, or
 * slides back to its start. After it lands, the script marks the target matched and disables the
 * target's collider. It then enables the piece's TestA53TRotation, hands it the target angle,
 * posts TestA53GameManager_Check with this piece, and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TestA53T : MonoBehaviour
{
    public string Tag;
    public bool Condition1Meeted = false;

    private float OriginalSize;
    public float DragSize = 0.5f;
    private bool HasMoved = false;

    /// <summary>
    /// Set when a mouse press hits any collider, not just this one; the name check in Update
    /// filters it.
    /// </summary>
    bool isMouseDown = false;
    /// <summary>
    /// Vector3.zero doubles as "no sample yet", so the first held frame only records a position
    /// without moving.
    /// </summary>
    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPosition = Vector3.zero;


    private bool isCollided = false;
    private bool dontTouchMe = false;
    /// <summary>
    /// Holds the chosen target after the search breaks; MoveToTarget reads it when the slide ends.
    /// </summary>
    private GameObject goTarget;

    /// <summary>
    /// Every piece stores the name of whatever collider was pressed, so piece names must be unique
    /// for only one piece to react.
    /// </summary>
    private string whowasclicked;

    // Use this for initialization
    void Start()
    {
        originalPosition = gameObject.transform.position;
        OriginalSize = gameObject.transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2D.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit2D.collider.name;
            }
        }

        // Pieces that were not the one pressed stop here, which also skips the release and drag
        // handling below.
        if (whowasclicked != gameObject.name)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
            // Undoes the shrink applied while dragging.
            gameObject.transform.localScale = new Vector3(OriginalSize, OriginalSize, OriginalSize);

            bool flag = true;

            // 如果 没有搬运过
            if (!HasMoved)
            {
                GameObject[] gos = GameObject.FindGameObjectsWithTag(Tag);

                foreach (GameObject go in gos)
                {
                    goTarget = go;

                    // 计算 当前物体的 中心点 是否 处于 target 的包围盒之内
                    PolygonCollider2D pc = goTarget.GetComponent<PolygonCollider2D>();
                    Vector3 point = gameObject.transform.position;
                    // Only the piece's centre point is tested against the target's axis-aligned
                    // bounds, not its whole shape.
                    if (pc.bounds.Contains(point))
                    {
                        // 如果该 target点 上 已经 匹配过 其他物体，不删除该 target点 的碰撞器
                        if (goTarget.GetComponent<TestA53StarPiece>().HasMatched == true)
                        {
                            continue;
                        }

                        flag = false;
                        // HasMoved is set inside the coroutine, so later releases skip this search
                        // for good.
                        StartCoroutine(MoveToTarget(gameObject.transform.position, goTarget.transform.position, 0.3f));

                        // 这里跳出 foreach
                        break;
                    }
                }

                // 不落在 任何 点上，回退
                if (flag)
                {
                    TestA1OptionObject_MoveBack();
                }
            }
        }

        if (isMouseDown && !HasMoved)
        {
            if (lastMousePosition != Vector3.zero)
            {
                // Interpolating with Time.deltaTime as t moves the piece only a small fraction
                // toward the cursor each frame, so it trails the mouse. At 60 fps, t is about
                // 0.017.
                Vector3 pos = Vector3.Lerp(lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                pos = new Vector3(pos.x, pos.y, gameObject.transform.position.z);
                gameObject.transform.position = pos;

                gameObject.transform.localScale = new Vector3(DragSize, DragSize, DragSize);
            }

            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

    }

    public void TestA1OptionObject_MoveBack()
    {
        // Slides back over 0.3 seconds; HasMoved stays false, so the piece can be dragged again.
        StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.3f));
    }

    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;

        float i = 0.0f;
        // The last pass pushes i past time, and Vector3.Lerp clamps t to 1, so the piece ends
        // exactly on endPos. For example, with time 0.3 and 0.12-second frames, t runs 0.4, 0.8,
        // then clamps to 1.
        while (i <= time)
        {
            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }

        dontTouchMe = false;
        // Cleared so the piece no longer counts as pressed until a new press hits it.
        whowasclicked = string.Empty;
    }

    IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;

        HasMoved = true;

        float i = 0.0f;
        while (i <= time)
        {
            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }

        dontTouchMe = false;
        whowasclicked = string.Empty;


        // Set before the notification so the manager sees the placement.
        Condition1Meeted = true;

        // 搬运完之后，可以开始播放动作（角度改变）
        gameObject.GetComponent<TestA53TRotation>().enabled = true;

        // 获取目标角度
        gameObject.GetComponent<TestA53TRotation>().TargetAngel = goTarget.transform.rotation.z;

        // 设置 已匹配
        goTarget.transform.GetComponent<TestA53StarPiece>().HasMatched = true;

        // 搬运完之后，相接触的 目标碰撞器 失效
        // 这样物体就不能再在 这个 target上移动了，也不能被拿起
        goTarget.GetComponent<PolygonCollider2D>().enabled = false;

        NotificationCenter.DefaultCenter().PostNotification(this, "TestA53GameManager_Check", gameObject);

        // 本脚本失效
        this.enabled = false;
    }


}
