/*
 * A drag variant that reports each phase as a notification. When a drag starts it posts
 * DragMethodName. On release without overlap it snaps back to originalPos and posts
 * ComeBackMethodName. On release with overlap it posts TouchMethodName with its own name and
 * disables itself. While held, the object moves by the cursor's frame-to-frame delta.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class MovingObject3 : MonoBehaviour {
    public Vector3 originalPos;                                 // 初始位置
    public Vector3 destPos;                                     // 目标位置
    string whowasclicked;
    public string TouchMethodName = "charactorEat_Eat";           // 与外观相撞的回调 =》 张嘴吃的动画
    public string DragMethodName = "charactorEat_OpenMouth";      // 被拖拽的回调
    public string ComeBackMethodName = "charactorEat_Normal";

    bool isMouseDown = false;

    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;
    bool canSend = true;

    // Use this for initialization
    void Start() {
        originalPosition = originalPos;
        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Leave");
    }

    #region 碰撞回调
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
        // canSend is cleared every frame and set only on the press or release frame, so each
        // notification posts at most once per press or release. For example, the press frame posts
        // the drag event, and the release frame posts either the come-back or the touch event.
        canSend = false;
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null && hit.collider.tag.Contains(("Ingrediant"))) {
                canSend = true;                                                     // 控制仅发一次
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }
        if (whowasclicked != this.gameObject.name)
            return;
        if (Input.GetMouseButtonUp(0) && isMouseDown) {
            canSend = true;
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }
        if (isMouseDown) {
            if (lastMousePosition != Vector3.zero) {

                // Moving by the world-space cursor delta keeps the object's offset from the
                // cursor. The z of the delta stays zero while the camera does not move.
                var vecSub = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                // Find returns the first object with that name, which is this one when ingredient
                // names are unique.
                GameObject.Find(whowasclicked).transform.position += vecSub;

            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (canSend) {
                if (!string.IsNullOrEmpty(DragMethodName)) {
                    NotificationCenter.DefaultCenter().PostNotification(this, DragMethodName);
                    canSend = false;
                }
            }
        } else {
            if (!isCollided) {
                // While the object is not held and not overlapping, it is put back every frame,
                // but ComeBackMethodName posts only on the release frame.
                if (this.transform.position != originalPosition) {
                    this.transform.position = originalPosition;
                }
                if (canSend) {
                    if (!string.IsNullOrEmpty(ComeBackMethodName)) {
                        NotificationCenter.DefaultCenter().PostNotification(this, ComeBackMethodName);
                        canSend = false;
                    }
                }
            } else {
                if (canSend) {
                    if (!string.IsNullOrEmpty(TouchMethodName)) {
                        // The object's name goes out as notification data, so receivers can tell
                        // which ingredient touched.
                        NotificationCenter.DefaultCenter().PostNotification(this, TouchMethodName, this.gameObject.name);
                        canSend = false;
                    }
                }
                // Once disabled after an overlapping release, TouchMethodName cannot post again.
                this.gameObject.GetComponent<MovingObject3>().enabled = false;
            }
        }

    }
    #endregion
}
