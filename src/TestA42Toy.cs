/*
 * Makes a toy draggable and, on release, either drops it into a shelf box or sends it back. The
 * first box whose BoxCollider2D bounds contain the toy's position takes it; if none does, the toy
 * glides back to where it started. After the 0.3 s glide into a box, the box's sprite is switched
 * on and set to the toy's sprite. TestA42GameManager_Right is then posted with whether the numbers
 * match, and the toy is destroyed, so each toy reports once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class TestA42Toy : MonoBehaviour
{
    public int Number;
    private GameObject[] TargetBoxes;
    private GameObject TargetBox;

    public GameObject PariticleRight;

    private string whowasclicked;
    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    private bool isCollided = false;
    private bool dontTouchMe = false;
    // Start is called before the first frame update
    void Start()
    {
        originalPosition = gameObject.transform.position;

        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Exit");
        // Only objects tagged Finish when Start runs are candidates. These are the boxes the game
        // manager hides, and MoveToTarget makes them visible again.
        TargetBoxes = GameObject.FindGameObjectsWithTag("Finish");
    }

    void Enter(Notification noti)
    {
        var isTargeth = (GameObject)noti.data;
        isCollided = true;
    }

    void Exit(Notification noti)
    {
        var isTargeth = (GameObject)noti.data;
        isCollided = false;
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D infor2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (infor2D.collider != null)
            {
                isMouseDown = true;
                whowasclicked = infor2D.collider.name;
            }
        }
        // Every toy runs this on each press, so the hit collider's name decides which toy reacts;
        // toys sharing a name would all move.
        if (whowasclicked != gameObject.name)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;

            bool isback = true;

            // Only the toy's centre is tested, and break keeps the first matching box when boxes
            // overlap.
            foreach (var v in TargetBoxes)
            {
                BoxCollider2D col = v.GetComponent<BoxCollider2D>();
                Vector3 pos = gameObject.transform.position;
                if (col.bounds.Contains(pos))
                { //判定
                    isback = false;
                    TargetBox = v;
                    StartCoroutine(MoveToTarget(gameObject.transform.position, TargetBox.transform.position, 0.30f));

                    break;
                }
            }


            if (isback) TestA1OptionObject_MoveBack();




        }

        if (isMouseDown)
        {
            if (lastMousePosition != Vector3.zero)
            {
                // Places the toy between the previous and current pointer positions with t =
                // Time.deltaTime, keeping its own z.
                Vector3 tmp = Vector3.Lerp(lastMousePosition,
                  Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                tmp = new Vector3(tmp.x, tmp.y, gameObject.transform.position.z);
                gameObject.transform.position = tmp;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

    }

    public void TestA1OptionObject_MoveBack()
    {
        StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.30f));
    }

    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        var i = 0.0f;
        while (i <= time)
        {

            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);
        dontTouchMe = false;
        whowasclicked = string.Empty;




    }


    IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
    {
        dontTouchMe = true;
        var i = 0.0f;
        while (i <= time)
        {

            i += Time.deltaTime;
            // Vector3.Lerp clamps t, so the last frame lands exactly on the box position even when
            // i overshoots time.
            transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);
        dontTouchMe = false;
        whowasclicked = string.Empty;
        TargetBox.GetComponent<SpriteRenderer>().enabled = true;

        TargetBox.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;



        // A Number of -1 counts as wrong in every box. Any other value is correct only when it
        // equals the box's TestA42ItemInShelf.Number: toy 3 in box 3 posts true, and in box 4
        // posts false.
        if (Number == -1)
        {  NotificationCenter.DefaultCenter().PostNotification(this, "TestA42GameManager_Right", false);
        }
        else
        {

            if (Number != TargetBox.GetComponent<TestA42ItemInShelf>().Number)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "TestA42GameManager_Right", false);
            }
            else
            {
                Debug.Log("播放正确的粒子特效");
                NotificationCenter.DefaultCenter().PostNotification(this, "TestA42GameManager_Right", true);
            }
        }

        Destroy(gameObject);

    }

  

}
