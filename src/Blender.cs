/*
 * Lets the player drag this object onto a target found by name, and advances the stage once it has
 * overlapped that target long enough. Each click is raycast and the hit collider's name recorded;
 * only the instance whose name matches goes on. While held, the object eases toward the cursor
 * inside a fixed box and tilts, and overlap with the target's collider bounds starts the work
 * animation and sound. When the overlap time passes BlendTime, it posts a load-stage notification
 * and destroys itself; releasing earlier resets rotation, animation and sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blender : MonoBehaviour
{
    public GameObject PariticleRight;
    public AudioClip ClipBlending;
    private GameObject TargetBox;

    public string TargeName = "LargeBowl";
    public float MoveSpeed = 25;
    public float BlendTime = 5;

    /// <summary>
    /// Seconds spent overlapping the target while held; it is never reset on release, so time adds
    /// up across several drags.
    /// </summary>
    private float blendTimeCount = 0;

    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    private bool Blending = false;
    private bool dontTouchMe = false;

    private string whowasclicked;

    void Start()
    {
        originalPosition = gameObject.transform.position;
        // Resolved once here; the target must exist and be active at Start, since GameObject.Find
        // skips inactive objects and Update reads its collider on every held frame.
        TargetBox = GameObject.Find(TargeName);
    }

    // Update is called once per frame
    void Update()
    {
        //滑鼠按下时，判断是否在物件上
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                isMouseDown = true;
                // Any collider hit sets isMouseDown on each instance of this script; the name
                // check below lets only the object with the clicked name act.
                whowasclicked = hit.collider.name;
            }
        }

        if (whowasclicked != gameObject.name)
            return;

        //滑鼠松开时，设置标志位为false
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
            if (Blending)
            {
                transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
                Blending = false;
                gameObject.GetComponent<Animator>().SetTrigger("BlenderNormal");
                SoundManager.instance.StopSingle();
            }
        }

        //滑鼠按下时，跟随着滑鼠移动
        if (isMouseDown)
        {
            // lastMousePosition is only a marker that a previous held frame exists, so the first
            // frame after the click does not move the object.
            if (lastMousePosition != Vector3.zero)
            {
                Vector3 mouseWordPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Eases rather than snaps: with deltaTime 0.02 and MoveSpeed 25 the factor is 0.5,
                // so the object covers half the remaining distance each frame; a factor of 1 or
                // more lands on the cursor.
                float screenX = Mathf.Lerp(transform.position.x, mouseWordPosition.x, Time.deltaTime * MoveSpeed);
                float screenY = Mathf.Lerp(transform.position.y, mouseWordPosition.y, Time.deltaTime * MoveSpeed);
                // Keeps the object inside the world rectangle x 0.5 to 4.6, y -0.2 to 10.
                float x = Mathf.Clamp(screenX, 0.5f, 4.6f);
                float y = Mathf.Clamp(screenY, -0.2f, 10);
                transform.position = new Vector3(x, y, transform.position.z);
                bool rendererIsInsideBox = true;

                PolygonCollider2D inputbound = TargetBox.GetComponent<PolygonCollider2D>();

                Bounds rendererbound = gameObject.GetComponent<PolygonCollider2D>().bounds;
                Bounds inputbound2d = inputbound.bounds;

                // Axis-aligned bounds, so any overlap of the two boxes counts even where the
                // polygon outlines themselves do not touch.
                rendererIsInsideBox = rendererbound.Intersects(inputbound2d);

                if(transform.rotation.x<50)
                {
                    transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
                }

                Debug.Log("rendererIsInsideBox:" + rendererIsInsideBox);

                if (rendererIsInsideBox)
                {
                    blendTimeCount += Time.deltaTime;
                    // The Blending flag makes the trigger and sound start once per overlap rather
                    // than every frame; the clip is skipped if the shared effects source is
                    // already playing.
                    if(!Blending)
                    {
                        Blending = true;
                        gameObject.GetComponent<Animator>().SetTrigger("BlenderWork");
                        if(!SoundManager.instance.efxSource.isPlaying&& ClipBlending!=null)
                        {
                            SoundManager.instance.PlaySingle(ClipBlending);
                        }
                    }

                    // Example: with BlendTime 5 the stage advances on the first held, overlapping
                    // frame where the total exceeds 5 seconds.
                    if(blendTimeCount>BlendTime)
                    {
                        NotificationCenter.DefaultCenter().PostNotification(this, "Donut1Manager_LoadStage");
                        SoundManager.instance.StopSingle();
                        Destroy(gameObject);
                    }
                }
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public void TestA1OptionObject_MoveBack()
    {
        // Slides back to the position captured in Start over 0.3 seconds.
        StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.3f));
    }

    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        var i = 0.0f;
        dontTouchMe = true;

        while (i <= time)
        {
            i += Time.deltaTime;
            // On the last step i/time passes 1 and Vector3.Lerp clamps it, so the object ends
            // exactly on endPos.
            gameObject.transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);

        dontTouchMe = false;
        // Clearing the name makes Update return early until this object is clicked again.
        whowasclicked = string.Empty;
    }

    IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
    {
        var i = 0.0f;
        dontTouchMe = true;

        while (i <= time)
        {
            i += Time.deltaTime;
            gameObject.transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }

        Debug.Log("移动结束" + gameObject.name);
        gameObject.GetComponent<Animator>().enabled = true;
    }
}
