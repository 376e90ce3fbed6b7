/*
 * Drag-and-drop for one piece in a matching puzzle. A press raycasts and records the pressed
 * object's name, dragging eases the piece toward the cursor, and on release it checks the
 * Finish-tagged boxes found at start. The first box whose bounds contain the piece and whose
 * AnswerType equals PlayerType receives it; otherwise the piece glides back. On arrival it copies
 * its sprite to the box, posts TestA43GameManager_Finish with the box, destroys all Player-tagged
 * objects and disables each box's TestA43Answer, so only one drop per scene counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA43Player : MonoBehaviour
{
    #region variable

    /// <summary>
    /// Filled in Start from the Finish tag, replacing whatever the inspector held.
    /// </summary>
    public GameObject[] GoFinisihes;
    public int PlayerType = 0;
    /// <summary>
    /// Name from the last mouse press. Each piece records it, and only the piece with that name
    /// handles drag and release.
    /// </summary>
    private string whowasclicked;
    GameObject TargetBox;

    public bool isMouseDown = false;

    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    private bool dontTouchMe = false;

    #endregion

    #region lifecycle of unity

    // Start is called before the first frame update
    void Start()
    {
        originalPosition = this.gameObject.transform.position;
        GoFinisihes = GameObject.FindGameObjectsWithTag("Finish");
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

            foreach (GameObject go in GoFinisihes)
            {
                BoxCollider2D bc = go.GetComponent<BoxCollider2D>();
                Vector3 pos = this.gameObject.transform.position;
                // A box whose bounds contain the piece but whose type differs is skipped, so
                // overlapping boxes are tried in order until one matches.
                if (bc.bounds.Contains(pos))
                {
                    // 类型有错误
                    if (PlayerType != go.GetComponent<TestA43Answer>().AnswerType)
                    {
                        continue;
                    }

                    isNoCollider = false;
                    TargetBox = go;
                    StartCoroutine(MoveToTarget(this.gameObject.transform.position, TargetBox.transform.position, 0.3f));
                    // Stops at the first match so only one move coroutine starts.
                    break;
                }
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
                // Covers deltaTime of the gap each frame; a 0.02 s frame moves the piece 2% toward
                // the cursor.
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
        // Lerp clamps values above 1, so the final frame lands on endPos.
        while (t <= time)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, t / time);
            yield return null;
        }
        Debug.Log("移动结束" + this.gameObject.name);
        dontTouchMe = false;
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

        this.TargetBox.GetComponent<SpriteRenderer>().enabled = true;
        this.TargetBox.GetComponent<SpriteRenderer>().sprite = this.gameObject.GetComponent<SpriteRenderer>().sprite;

        // 删除
        this.enabled = false;

        // 回调
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA43GameManager_Finish", this.TargetBox);

        // Removes every Player-tagged object so no other piece can be dropped afterwards.
        GameObject[] GoPlayers = GameObject.FindGameObjectsWithTag("Player");
        foreach(GameObject go in GoPlayers)
        {
            Destroy(go);
        }

        foreach (GameObject go in GoFinisihes)
        {
            go.GetComponent<TestA43Answer>().enabled = false;
        }
    }

    #endregion
}
