/*
 * A sauce bottle the player drags over a target. While it is held and its nozzle point is within
 * DistanceBetween2Points of TargetPoint, it drops randomly rotated spots loaded from Resources,
 * limited by time and distance. Once MaxSpots spots exist, the next qualifying frame stores choice
 * 2 in GameData2, plays the finish effects, clears every object tagged "Particles", shows
 * MustardFinish, posts NextMethod and destroys the bottle. An optional squash-and-stretch intro
 * runs with the collider off, so the bottle can't be grabbed during it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SauseBottle : MonoBehaviour
{
    public GameObject MustardFinish;
    public Sprite DraggingBottleSprite;
    public GameObject TargetPoint;
    public GameObject SauseBottlePoint;
    public AudioClip ClipSauseBottle;

    public GameObject ParticleDestroy;
    public AudioClip ClipOk;

    public float DistanceBetween2Points = 0.5f;
    public string OilPointName = "SausePointPoint";
    public float MinDistance = 0.01f;
    //控制播放滴番茄酱的时间间隔
    public float MinTimeInterval = 0.3f;
    public int MaxSpots = 30;

    /// <summary>
    /// Posted as a notification name when the bottle finishes.
    /// </summary>
    public string NextMethod = "";
    public float SoundPlayInterval = 3;
    public bool HasStartAnimation = false;

    Vector2 lastPos;
    int spotCount = 0;
    float distance = 0;
    /// <summary>
    /// Both timers grow every frame from start; soundPlayTiem starts at 1, so with an interval of 3
    /// the first drip sound needs more than 2 s after start.
    /// </summary>
    float timePassed = 0, soundPlayTiem = 1;
    bool isMouseDown = false;
    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPosition = Vector3.zero;
    GameObject OilSpot;
    Vector3 originalPos;
    Vector3 destPos;
    string whowasclicked;
    Sprite originalSprite;

    bool canSend = true;

    void Awake()
    {
        OilSpot = Resources.Load<GameObject>(OilPointName);
    }


    void Start()
    {
        originalSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
        originalPosition = originalPos;
        if (HasStartAnimation)
        {
            StartCoroutine(StartAnimation());
        }
    }

    IEnumerator StartAnimation()
    {
        GetComponent<PolygonCollider2D>().enabled = false;

        float ScaleX = gameObject.transform.localScale.x;
        float ScaleY = gameObject.transform.localScale.y;
        float ScaleZ = gameObject.transform.localScale.z;

        float MaxScaleX, MaxScaleY;
        // The first phase widens the bottle by 20% and flattens it by 20%, for example scale 1
        // becomes 1.2 by 0.8.
        MaxScaleX = ScaleX * 1.2f;
        MaxScaleY = ScaleY * 0.8f;

        float DestScaleX, DestScaleY;
        DestScaleX = ScaleX;
        DestScaleY = ScaleY;


        float ShakeTime = 0.6f;
        float Past = 0.0f;

        while (Past <= ShakeTime)
        {
            Past += Time.deltaTime;
            // Lerping from the running value with a growing t makes the change fast at first, and
            // it reaches the target once Past/ShakeTime hits 1 because Lerp clamps t; each phase
            // takes about 0.6 s.
            DestScaleX = Mathf.Lerp(DestScaleX, MaxScaleX, Past / ShakeTime);
            DestScaleY = Mathf.Lerp(DestScaleY, MaxScaleY, Past / ShakeTime);
            gameObject.transform.localScale = new Vector3(DestScaleX, DestScaleY, ScaleZ);
            yield return null;
        }
        Past = 0;
        while (Past <= ShakeTime)
        {
            Past += Time.deltaTime;
            DestScaleX = Mathf.Lerp(DestScaleX, ScaleX, Past / ShakeTime);
            DestScaleY = Mathf.Lerp(DestScaleY, ScaleY, Past / ShakeTime);
            gameObject.transform.localScale = new Vector3(DestScaleX, DestScaleY, ScaleZ);
            yield return null;
        }

        GetComponent<PolygonCollider2D>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        timePassed += Time.deltaTime;
        soundPlayTiem += Time.deltaTime;
        canSend = false;
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // Only colliders whose name contains "Mustard" start a drag, and the name check below
            // also requires this object's own name.
            if (hit2d.collider != null && hit2d.collider.name.Contains("Mustard"))
            {
                canSend = true;
                isMouseDown = true;
                whowasclicked = hit2d.collider.name;
            }
        }

        if (whowasclicked != gameObject.name)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            canSend = true;
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }

        if (isMouseDown)
        {
            Vector3 movedDistance;
            if (lastMousePosition != Vector3.zero)
            {
                movedDistance = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                GameObject.Find(whowasclicked).transform.position += movedDistance;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The dragging sprite is set on every held frame and the original sprite is put back
            // on any frame the bottle isn't held.
            gameObject.GetComponent<SpriteRenderer>().sprite = DraggingBottleSprite;
            float tempdistance = Vector2.Distance(TargetPoint.transform.position, SauseBottlePoint.transform.position);
            // When the nozzle is farther than DistanceBetween2Points from the target, no spot is
            // made this frame.
            if (tempdistance > DistanceBetween2Points)
            {

                return;
            }
            // Spots are placed at z −3 under the nozzle.
            CreateSpot(new Vector3(SauseBottlePoint.transform.position.x, SauseBottlePoint.transform.position.y, -3));
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = originalSprite;
        }
    }

    void CreateSpot(Vector3 pos)
    {
        Debug.Log("CreateSpot");
        // A spot needs more than MinTimeInterval since the last spot and a nozzle move of more
        // than MinDistance since it; lastPos starts at the origin, so the first spot only needs to
        // be over 0.01 from (0, 0).
        if (spotCount < MaxSpots)
        {

            //控制播放滴番茄酱的时间间隔

            if (timePassed > MinTimeInterval)
            {
                distance = Vector2.Distance(lastPos, pos);
                //随机方向
                if (Mathf.Abs(distance) > MinDistance)
                {
                    if (soundPlayTiem > SoundPlayInterval)
                    {
                        SoundManager.instance.PlaySingle(ClipSauseBottle);
                        soundPlayTiem = 0;
                    }
                    spotCount++;
                    Quaternion rot = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f));
                    GameObject spot = (GameObject)Instantiate(OilSpot, pos, rot);
                    spot.tag = "Particles";
                    timePassed = 0;
                    lastPos = pos;
                }

            }
        }
        else
        {
            // The finish branch runs on the first call after spotCount reaches MaxSpots, with no
            // timer check; the stored 2 is read by SandwichReadySprite as a sprite index for step
            // 3 or step 4.
            if (GameData2.RestaurantIndex == 2)
            {
                GameData2.Step3Choice = 2;
            }
            else
            {
                GameData2.Step4Choice = 2;
            }

            SoundManager.instance.PlaySingle(ClipOk);
            GameObject Des = (GameObject)Instantiate(ParticleDestroy, gameObject.transform.position, Quaternion.identity);

            // The finish effect removes itself after 2 seconds.
            Destroy(Des, 2);
            // FindGameObjectsWithTag returns only active objects, so all active dropped spots go,
            // along with anything else tagged "Particles".
            GameObject[] particles = GameObject.FindGameObjectsWithTag("Particles");
            foreach (GameObject g in particles)
            {
                Destroy(g);
            }
            MustardFinish.GetComponent<SpriteRenderer>().enabled = true;
            NotificationCenter.DefaultCenter().PostNotification(this, NextMethod);
            Destroy(this.gameObject);
        }
    }
}
