/*
 * Lets the player drag one "Ingrediant"-tagged object with the mouse and drop it on a target.
 * While the button is held the object trails the cursor. On release it snaps back to originalPos
 * unless an "Enter" notification has set isCollided. In that case it glides to destPos over 0.3
 * seconds, plays clipLand, posts MethodName and disables itself. When GameData2.IsTips is set,
 * Start also posts a tip path from the object to TipsEnd.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class MovingObject : MonoBehaviour {
    public Vector3 originalPos;                                 // 初始位置
    public Vector3 destPos;                                     // 目标位置
    public string MethodName;                                   // 当该物体落到牌子上后 抛出的事件名
    public Vector3 TipsStart;                                   // 提示新手引导的起点
    public Vector3 TipsEnd;                                     // 提示新手引导的终点
    public AudioClip clipLand;

    string whowasclicked;
    bool isMouseDown = false;

    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;
    bool imMovingDontTouchMe = false;

    // Use this for initialization
    void Start() {
        // Any inspector value of TipsStart is replaced by the object's own x and y, with z -8.
        TipsStart = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y,-8);              // 起点就是自己
        if (GameData2.IsTips) {
            NotificationCenter.DefaultCenter().PostNotification(this, "DragTips_ShowTips", new List<Vector3>() { TipsStart, TipsEnd });
        }
        // originalPos is copied once here, so later changes to originalPos do not move the
        // snap-back point.
        originalPosition = originalPos;
        // Listens for StaticObject's "Enter" and "Leave", which set and clear the collided flag.
        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Leave");

    }
    #region 当其他物体碰撞的回调
    void Enter() {
        isCollided = true;
    }

    void Leave() {
        isCollided = false;
    }
    #endregion
    #region 每帧回调检测
    // Update is called once per frame
    void Update() {

        if (Input.GetMouseButtonDown(0)) {
            // With a zero direction the raycast only tests the point under the cursor. The tag
            // check accepts any tag that contains the substring.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null && hit.collider.tag.Contains(("Ingrediant"))) {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }
        // Every instance records the clicked name, but only the one whose name matches goes on.
        // Before any click whowasclicked is null, so all of them return here.
        if (whowasclicked != this.gameObject.name)
            return;
        if (Input.GetMouseButtonUp(0) && isMouseDown) {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }
        if (isMouseDown) {
            // Vector3.zero marks that there is no previous sample, so the first held frame only
            // records the cursor.
            if (lastMousePosition != Vector3.zero) {

                // This lerps between the previous and current cursor points, not from the object.
                // For example, if the last cursor x is 0, the current one is 6 and deltaTime is
                // 0.0167, the object goes to x of about 0.1. It therefore sits about one frame
                // behind the cursor.
                Vector3 vecSub = Vector3.Lerp(lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                vecSub = new Vector3(vecSub.x, vecSub.y, this.gameObject.transform.position.z);
                this.gameObject.transform.position = vecSub;

            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        } else {
            // While the object is neither held nor overlapping, it is reset to originalPosition
            // every frame.
            if (!isCollided) {
                this.transform.position = originalPosition;
            } else {
                // This flag is never cleared, so the landing coroutine can start only once.
                if (!imMovingDontTouchMe) {
                    imMovingDontTouchMe = true;
                    StartCoroutine(MoveObject(this.gameObject.transform.position, destPos, 0.3f));

                }
            }
        }
    }

    /// <summary>
    /// Interpolates linearly by elapsed time. The last step can push i/time past 1, but Lerp clamps
    /// t, so the object ends exactly on endPos. At 60 fps a time of 0.3 takes about 19 frames.
    /// </summary>
    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time) {
        float i = 0.0f;
        while (i <= time) {
            i += Time.deltaTime;
            this.transform.position = Vector3.Lerp(startPos, endPos, i / time);//设置物体位置,Lerp差值函数>>
            yield return null;

        }
        if (!string.IsNullOrEmpty(MethodName)) {
            if(clipLand != null) {
                SoundManager.instance.PlaySingle(clipLand);
            }
            NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
        }
        // Disabling the component stops Update, so the landed object can no longer be dragged or
        // snapped back.
        this.gameObject.GetComponent<MovingObject>().enabled = false;
        isCollided = false;


    }

    #endregion
}
