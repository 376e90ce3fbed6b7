/*
 * Lets the player pick one of several bottles, drag it tilted over the donut and squeeze out spots
 * until a limit is reached. The first bottle click hides the other GameController-tagged objects.
 * While the bottle is held it eases toward the cursor, and whenever its pour point lies inside the
 * donut's collider bounds, CreateSpot spawns a spot subject to time, distance and count limits.
 * Releasing slides the bottle back home and blocks dragging until it arrives. Once the spot count
 * is full, the next pour clears the spots, shows the finished sprite, sets the score, posts
 * NextMethod and destroys the bottle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DonutBottle : MonoBehaviour
{
    public GameObject Donut;
    public GameObject MustardFinish;
    public GameObject SauseBottlePoint;

    public AudioClip ClipSauseBottle;
    public GameObject ParticleDestroy;
    public AudioClip ClipOk;

    private Vector2 lastPos;
    public GameObject OilSpot;

    public float MoveSpeed = 25;
    public float MinDistance = 0.01f;
    public float MinTimeInterval = 0.3f;
    /// <summary>
    /// Spots needed before finishing; with MinTimeInterval 0.3, reaching 30 takes at least about 9
    /// seconds of pouring.
    /// </summary>
    public int MaxSpots = 30;

    public string NextMethod = "";
    public float SoundPlayInterval = 3;
    public bool HasStartAnimation = false;

    private int spotCount = 0;
    private float distance = 0f;
    private float timePassed = 0f;
    private float soundPlayTiem = 1f;

    private Vector3 originalPos;
    private Vector3 destPos;

    /// <summary>
    /// Per-instance flag, so the hiding below runs only on this instance's first bottle click.
    /// </summary>
    private bool Choosed = false;

    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;

    private string whowasclicked;

    private Sprite originalSprite;
    private bool canSend = true;
    private bool dontTouchMe = false;

    void Awake()
    {
    }

    void Start()
    {
        originalSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
        originalPos = gameObject.transform.position;
        if (HasStartAnimation)
        {
            StartCoroutine(StartAnimation());
        }
    }

    IEnumerator StartAnimation()
    {
        // The collider is off while the squash plays, so clicks cannot hit this bottle until both
        // phases end.
        gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        float originalScaleX = gameObject.transform.localScale.x;
        float originalScaleY = gameObject.transform.localScale.y;
        float originalScaleZ = gameObject.transform.localScale.z;

        float changeScaleX = originalScaleX * 1.2f;
        float changeScaleY = originalScaleY * 0.8f;
        float scaleX = originalScaleX;
        float scaleY = originalScaleY;
        float time = 0.6f;

        var i = 0.0f;

        while (i <= time)
        {
            i += Time.deltaTime;
            // Each step lerps from the current scale, not the starting one, with a growing factor
            // i/time, which eases the change; once i passes 0.6 the factor is at least 1, so the
            // scale lands on 1.2 times the width and 0.8 times the height.
            scaleX = Mathf.Lerp(scaleX, changeScaleX, i / time);
            scaleY = Mathf.Lerp(scaleY, changeScaleY, i / time);

            gameObject.transform.localScale = new Vector3(scaleX, scaleY, originalScaleZ);
            yield return null;
        }

        // The second phase uses the same easing to return to the stored original scale.
        i = 0.0f;
        while (i <= time)
        {
            i += Time.deltaTime;
            scaleX = Mathf.Lerp(scaleX, originalScaleX, i / time);
            scaleY = Mathf.Lerp(scaleY, originalScaleY, i / time);

            gameObject.transform.localScale = new Vector3(scaleX, scaleY, originalScaleZ);
            yield return null;
        }

        gameObject.GetComponent<PolygonCollider2D>().enabled = true;
    }

    void Update()
    {
        timePassed += Time.deltaTime;
        soundPlayTiem += Time.deltaTime;
        canSend = false;
        //滑鼠按下时，判断是否在物件上
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // Only colliders whose names contain Bottle start a drag; other clicks leave the
            // previous state untouched.
            if (hit.collider != null && hit.collider.name.Contains("Bottle"))
            {
                canSend = true;
                isMouseDown = true;
                whowasclicked = hit.collider.name;
                Debug.Log(whowasclicked);

                if (!Choosed)
                {
                    Choosed = true;
                    GameObject[] gos = GameObject.FindGameObjectsWithTag("GameController");
                    foreach (GameObject go in gos)
                    {
                        // Compared by name, so the clicked bottle stays active while each tagged
                        // object with another name, including other bottles, is hidden.
                        if (go.name != whowasclicked)
                            go.SetActive(false);
                    }
                }
            }
        }

        if (whowasclicked != gameObject.name)
            return;

        //滑鼠松开时，设置标志位为false
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            canSend = true;
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
            transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);

            // Returns home over 0.3 seconds; dontTouchMe blocks following meanwhile, and the
            // coroutine clears whowasclicked when it ends.
            TestA1OptionObject_MoveBack();
        }

        //滑鼠按下时，跟随着滑鼠移动
        if (isMouseDown)
        {
            // Same eased follow as the blender but with no bounding box; skipped on the first held
            // frame and while the bottle is sliding home.
            if (lastMousePosition != Vector3.zero && !dontTouchMe)
            {
                Vector3 mouseWordPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                float screenX = Mathf.Lerp(transform.position.x, mouseWordPosition.x, Time.deltaTime * MoveSpeed);
                float screenY = Mathf.Lerp(transform.position.y, mouseWordPosition.y, Time.deltaTime * MoveSpeed);
                transform.position = new Vector3(screenX, screenY, transform.position.z);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (transform.rotation.x < 100)
            {
                transform.rotation = Quaternion.AngleAxis(170, Vector3.forward);
            }

            PolygonCollider2D inputbound = Donut.GetComponent<PolygonCollider2D>();

            Vector3 check = SauseBottlePoint.transform.position;
            // Bounds.Contains tests the pour point against the donut's axis-aligned box, so points
            // inside the box but outside the outline still count.
            if (inputbound.bounds.Contains(check))
            {
                // Spots are placed at z 0 whatever the pour point's depth.
                GameObject temp = CreateSpot(new Vector3(SauseBottlePoint.transform.position.x, SauseBottlePoint.transform.position.y, 0));
                Bounds rendererbound = inputbound.bounds;
                // temp is null whenever CreateSpot declines or finishes, so the overlap check runs
                // only for a newly spawned spot.
                if (temp != null)
                {
                    Bounds spotbound = temp.GetComponent<CircleCollider2D>().bounds;

                    if (!rendererbound.Intersects(spotbound))
                    {
                        Destroy(temp);
                    }
                }
            }
        }
        else
        {
            // While not held, the sprite captured in Start is restored.
            gameObject.GetComponent<SpriteRenderer>().sprite = originalSprite;
        }
    }
    
    private GameObject CreateSpot(Vector3 pos)
    {
        Debug.Log("CreateSpot");
        GameObject temp = null;
        // Three gates in order: count below MaxSpots, more than MinTimeInterval since the last
        // spot, and more than MinDistance from the last spot; failing the second or third returns
        // null and changes nothing.
        if (spotCount < MaxSpots)
        {
            if (timePassed > MinTimeInterval)
            {
                // lastPos starts at the origin and pos is narrowed to x and y, so the first spot
                // must be more than MinDistance from (0,0).
                distance = Vector2.Distance(lastPos, pos);
                if (Mathf.Abs(distance) > MinDistance)
                {
                    if (soundPlayTiem > SoundPlayInterval)
                    {
                        soundPlayTiem = 0;
                    }
                    spotCount++;
                    Quaternion currentRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f));
                    temp = GameObject.Instantiate(OilSpot, pos, currentRotation) as GameObject;
                    temp.tag = "Particles";
                    // Resetting the timer and remembering the position set the spacing for the
                    // next spot.
                    timePassed = 0f;
                    lastPos = pos;
                }
            }
        }
        else
        {
            // Reached on the first call after spotCount equals MaxSpots; the effect object is
            // destroyed after 2 seconds.
            GameObject temp2 = GameObject.Instantiate(ParticleDestroy, gameObject.transform.position, Quaternion.identity);
            Destroy(temp2, 2f);
            // Removes every object tagged Particles, which includes each spot spawned above, since
            // they are given that tag.
            GameObject[] ps = GameObject.FindGameObjectsWithTag("Particles");
            foreach (GameObject go in ps)
            {
                Destroy(go);
            }
            MustardFinish.GetComponent<SpriteRenderer>().enabled = true;
            GameData2.Piece2Score = 5;
            NotificationCenter.DefaultCenter().PostNotification(this, NextMethod);
            // Destroy takes effect after the current frame, so Update finishes this frame with
            // temp null.
            Destroy(gameObject);

        }
        return temp;
    }

    public void TestA1OptionObject_MoveBack()
    {
        StartCoroutine(MoveObject(gameObject.transform.position, originalPos, 0.3f));
    }

    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        var i = 0.0f;
        dontTouchMe = true;

        while (i <= time)
        {
            i += Time.deltaTime;
            // Lerp clamps the factor, so the final step lands exactly on the original position.
            gameObject.transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);

        dontTouchMe = false;
        // Clearing the name stops Update from acting until this bottle is clicked again.
        whowasclicked = string.Empty;
    }

    /// <summary>
    /// Same timed slide as MoveObject, but it re-enables the Animator on arrival and leaves
    /// dontTouchMe set.
    /// </summary>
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
