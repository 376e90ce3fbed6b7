/*
 * Handles one falling item that the player drags into a basket whose BasketType equals ItemType.
 * Start keeps the spawn position and collects every object tagged "Finish" as a possible basket.
 * Each frame, Update first checks for a fall below y = -5, then, unless input is locked, records
 * the clicked collider, eases the held item toward the pointer and tests it against each basket. A
 * match starts MoveToTarget, which slides the item onto the basket's DropPoint and reports
 * success. A release without a match, or a fall, reports a miss, and the item is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA63Item : MonoBehaviour {

    public string ItemType;
    public AudioClip ClipRight;
    public AudioClip ClipWrong;

    // Use this for initialization
    void Start () {
        // The spawn position is kept for TestA1OptionObject_MoveBack.
        originalPosition = gameObject.transform.position;
        TargetBoxes = GameObject.FindGameObjectsWithTag ("Finish");
        WrongPos = GameObject.Find ("WrongPos");
    }

    public GameObject PariticleRight;
    public GameObject GoWrong;
    public GameObject WrongPos;

    GameObject[] TargetBoxes;
    GameObject DropPoint;
    string whowasclicked;
    /// <summary>
    /// Stays true until a matching basket is touched; a release counts as a miss only while it is
    /// still true.
    /// </summary>
    bool NeverCollide = true;

    // determines if the mouse button is currently down
    bool isMouseDown = false;
    // stores the last mouse point register
    Vector3 lastMousePosition = Vector3.zero;
    //被碰撞的物体 原始位置
    Vector3 originalPosition = Vector3.zero;
    //是否进入碰撞中
    bool isCollided=false;
    //是否限制玩家操作
    bool dontTouchMe=false;

    // Update is called once per frame
    void Update () {
        


        //如果Y等于-5表示掉落到下面正常的没被接住
        if (gameObject.transform.position.y <= -5)
        {
            
            // A fall below y = -5 is a miss even when the item was never touched, and this check
            // comes before the input lock, so it also applies while a move coroutine runs.
            GameObject Go_Wrong = GameObject.Instantiate(GoWrong, WrongPos.transform.position, Quaternion.identity);

            SoundManager.instance.PlaySingle(ClipWrong);
            NotificationCenter.DefaultCenter().PostNotification(this, "TestA63ObjectEmmiter_Wrong");
            NotificationCenter.DefaultCenter().PostNotification(this, "TestA63ObjectEmmiter_Add");

            GameObject.Destroy(Go_Wrong, 1f);
            GameObject.Destroy(gameObject);
        }


        // While a move coroutine runs, every later step of Update is skipped.
        if (dontTouchMe)
        {
            return;
        }
        // Every item runs this raycast on each click, so all of them record the same clicked name.
        if (Input.GetMouseButtonDown(0))
        {
            // cast a ray to see if we hit any object
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // if we hit an object
            if (hit.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }

        // Only the item whose name equals the clicked collider's name goes on; the emitter gives
        // each clone a unique name for this.
        if (whowasclicked != gameObject.name)
        {
            return;
        }


        // check if the left mouse button was released
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            // mouse button is no longer being held
            isMouseDown = false;
            // Zero also means there is no previous point, so the next press starts fresh instead
            // of lerping from the last drag.
            lastMousePosition = Vector3.zero;
            //放开鼠标且不是绑对的话
            if (NeverCollide)
            {
                // A release away from a matching basket is a miss, and both Wrong and Add are
                // posted, so the emitter loses a heart and still counts the item toward the stage.
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 10;
                gameObject.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-80f, 80f));
                gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        
                GameObject Go_Wrong = GameObject.Instantiate(GoWrong, gameObject.transform.position + new Vector3(0, 0, -1), Quaternion.identity);

                SoundManager.instance.PlaySingle(ClipWrong);

                NotificationCenter.DefaultCenter().PostNotification(this, "TestA63ObjectEmmiter_Wrong");
                NotificationCenter.DefaultCenter().PostNotification(this, "TestA63ObjectEmmiter_Add");

                GameObject.Destroy(Go_Wrong, 1f);
                GameObject.Destroy(gameObject);
            }
           
        }

        // check if we are holding the mouse button down
        if (isMouseDown)
        {
            // check if we have registered a lastMousePosition
            if (lastMousePosition != Vector3.zero)
            {
                // create new position by moving part of the way toward the actual mouse position
                Vector3 newPosition = Vector3.Lerp(lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                // The new point lerps from last frame's pointer position toward the current one by
                // deltaTime, so at 60 fps the item sits about 1.7% of the way along that step. The
                // item's own z is kept because the converted screen point carries the camera's
                // depth.
                newPosition = new Vector3(newPosition.x, newPosition.y, gameObject.transform.position.z);
                // make new position
                gameObject.transform.position = newPosition;
            }
            // set the last mouse position
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // check if it is within range
            foreach (GameObject go in TargetBoxes)
            {
                // The item's pivot has to lie inside the basket's box; only a basket of the same
                // type reacts, and break stops at the first one.
                BoxCollider2D col = go.GetComponent<BoxCollider2D>();
                Vector3 pos = gameObject.transform.position;
                if (col.bounds.Contains(pos))
                {
                    if (go.GetComponent<TestA63Basket>().BasketType==ItemType)
                    {
                        // Clearing this flag keeps a later release from counting as a miss.
                        NeverCollide = false;
                        DropPoint = go.GetComponent<TestA63Basket>().DropPoint;
                        StartCoroutine(MoveToTarget(gameObject.transform.position,
                            DropPoint.transform.position, .02f));
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the item to its spawn point; dontTouchMe locks input only while it moves.
    /// </summary>
    public void TestA1OptionObject_MoveBack()
    {

        // Slides the item back over 0.05 s.
        StartCoroutine(MoveObject(gameObject.transform.position,
           originalPosition, .05f));
    }

    //回到原始位置
    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        // i counts elapsed seconds. On the last step i/time can pass 1, and Vector3.Lerp clamps
        // it, so the item ends exactly on endPos; at 60 fps a 0.05 s move takes about 4 frames.
        float i = 0.0f;
        while (i <= time)
        {
            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i/time);
            yield return 0;
        }
        dontTouchMe = false;
        // Clearing the clicked name makes the item ignore the mouse until it is clicked again.
        whowasclicked = string.Empty;
    }

    IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
    {
        // The lock is not lifted here, and the item is destroyed 0.1 s after the slide.
        dontTouchMe = true;
        float i = 0.0f;
        while (i <= time)
        {
            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i/time);
            yield return 0;
        }
        whowasclicked = string.Empty;

        // After landing, the item becomes a solid body that drifts under a low gravity of 0.05
        // with random spin.
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.05f;
        gameObject.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-120f, 120f));
        gameObject.GetComponent<BoxCollider2D>().isTrigger = false;

        GameObject go = GameObject.Instantiate(PariticleRight, gameObject.transform.position, Quaternion.identity);
     
        SoundManager.instance.PlaySingle(ClipRight);

        // A correct sort posts only Add, so it counts toward the stage without costing a heart.
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA63ObjectEmmiter_Add");
        GameObject.Destroy(go, 1f);

        GameObject.Destroy(gameObject, 0.1f);

    }

}
