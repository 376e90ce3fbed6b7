/*
 * Runs a timed slicing round for each dish in Foods. A notification spawns the dish and unpauses
 * Update. Mouse swipes that reverse direction while the dish has been touched count as cuts in i.
 * The first cut freezes the dish, and each cut spawns a "+n" label, a shadow and sometimes dirt.
 * When CountDownSeconds of unpaused time have passed and the dish is frozen, i becomes a score and
 * a piece count, the dish bursts into pieces, and StartNext resets the shared round state.
 * StartNext then either moves on to the next dish or averages all scores into
 * GameData2.Piece2Score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SliceManager : MonoBehaviour {
    public float CountDownSeconds = 8f;
    public float BestSliceCount = 50f;
    public GameObject[] Foods;
    public GameObject SliceCount;
    public AudioClip[] ClipsSplash;
    public GameObject SliceShadow;
    public AudioClip ClipFinish;
    public AudioClip ClipAddDope;
    public GameObject ParticleFinish;

    //Dirt
    public GameObject[] Dirts;
    public GameObject[] FoodPiece;
    private GameObject RoastDuckSlice;

    /// <summary>
    /// Mouse positions in screen pixels; the begin values are overwritten every frame, so the
    /// segment values hold per-frame movement, not the whole swipe.
    /// </summary>
    private float fingerBeginX;
    private float fingerBeginY;
    private float fingerCurrentX;
    private float fingerCurrentY;
    private float fingerSegmentX;
    private float fingerSegmentY;
    private int fingerTouchState;

    /// <summary>
    /// Last swipe direction ("up", "down", "left", "right"). It is emptied on mouse release, so the
    /// first segment of a new swipe never counts as a cut.
    /// </summary>
    private string slideDirectioin;
    private bool Enter = false;
    private bool Within = false;
    private float fingerActionSensitivity;
    private int FINGER_STATE_NULL = 0;
    private int FINGER_STATE_TOUCH = 1;
    private int FINGER_STATE_ADD = 2;

    private float fingerDistance = 0;
    private bool Froze = false;
    private float TotalSeconds = 0;
    /// <summary>
    /// Number of cuts made on the current dish, reset to 0 by StartNext.
    /// </summary>
    private int i = 0;
    private bool pause = true;

    private int foodIndex = 0;
    private int tempScore = 0;
    private int tempTotalScore = 0;
    public GameObject AddScore2;
    public GameObject UI_Heart;
    public GameObject UI_Next;
    /// <summary>
    /// Resets per-dish state and advances foodIndex. Setting pause to true at once stops Update
    /// from scoring the same dish again during the 3-second wait.
    /// </summary>
    IEnumerator StartNext()
    {
        fingerDistance=0;
        Froze = false;
        TotalSeconds = 0;
        i=0;
        pause = true;
        Enter = false;
        Within = false;
        foodIndex++;

        yield return new WaitForSeconds(3f);
        if (foodIndex < Foods.Length)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "CountDownLitter_CountDown");
        }
        else
        {
            // The mean is rounded half to even: a total of 7 over 2 dishes gives 4, 5 over 2 gives 2.
            GameData2.Piece2Score = Mathf.RoundToInt((float)tempTotalScore / Foods.Length);
            NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            StartCoroutine(ShowNext());
        }
        yield return null;
    }
    /// <summary>
    /// Waits 2.5 seconds after the final score is posted, then hides the heart canvas and shows the
    /// next-screen canvas.
    /// </summary>
    IEnumerator ShowNext()
    {
        yield return new WaitForSeconds(2.5f);
        UI_Heart.GetComponentInChildren<Canvas>().enabled = false;
        UI_Next.GetComponentInChildren<Canvas>().enabled = true;
    }
    void Start() {
        GameData2.PieceNumber = 2;//手动更改piece号
        fingerBeginX = 0;
        fingerBeginY = 0;
        fingerCurrentX = 0;
        fingerCurrentY = 0;
        fingerSegmentX = 0;
        fingerSegmentY = 0;
        fingerTouchState = FINGER_STATE_NULL;
        // Minimum per-frame mouse movement for a swipe to count, at 8% of screen width: a
        // 1000-pixel-wide screen needs more than 80 pixels in one frame.
        fingerActionSensitivity = Screen.width * 0.08f;
        m_TrailRenderer= GetComponentInChildren<TrailRenderer>();

    }
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "SliceManager_CreateFood");
        NotificationCenter.DefaultCenter().AddObserver(this, "SliceManager_Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "SliceManager_Leave");
        NotificationCenter.DefaultCenter().AddObserver(this, "SliceManager_FinishThisStage");
    }
    /// <summary>
    /// Forces an early finish by setting TotalSeconds to the limit and Froze to true, so the next
    /// Update takes the scoring branch.
    /// </summary>
    private void SliceManager_FinishThisStage()
    {
        pause = true;
        TotalSeconds = CountDownSeconds;
        Froze = true;
        pause = false;
    }
    void SliceManager_Enter()
    {
        Enter = true;
        Within = true;
    }
    void SliceManager_Leave()
    {
        Within = false;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag== "Ingrediant")
        {
            Enter = true;
            Within = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ingrediant")
        {
            Within = false;
        }
    }
    /// <summary>
    /// Spawns the current dish and unpauses the round. foodIndex must still be below Foods.Length
    /// here, or the array index throws.
    /// </summary>
    void SliceManager_CreateFood()
    {
        pause = false;
        GameObject obj = Instantiate(Foods[foodIndex]);//必须名字一样
        obj.name = obj.name.Replace("(Clone)", "");
        // Finds the object by its stripped name, which returns whichever active object carries
        // that name.
        RoastDuckSlice = GameObject.Find(obj.name);
    }
    private TrailRenderer m_TrailRenderer;
    /// <summary>
    /// Keeps only the larger axis of the segment, with ties going to vertical. It also changes
    /// fingerSegmentX/Y, which later feed the shadow rotation. It returns false only when the new
    /// direction differs from a stored, non-empty previous one. For example, the moves right,
    /// right, left return true, true, false, so only back-and-forth strokes count.
    /// </summary>
    private bool sameDirection()
    {
        string direction = "";
        if (Mathf.Abs(fingerSegmentX) > Mathf.Abs(fingerSegmentY))
        {
            fingerSegmentY = 0;
        }
        else
        {
            fingerSegmentX = 0;
        }
        if (fingerSegmentX == 0)
        {
            if (fingerSegmentY > 0)
            {
                direction = "up";
            }
            else
            {
                direction = "down";
            }            
        }
        else if (fingerSegmentY == 0)
        {
            if (fingerSegmentX > 0)
            {
                direction = "right";
            }
            else
            {
                direction = "left";
            }
        }
        if (direction == slideDirectioin || string.IsNullOrEmpty(slideDirectioin))
        {
            slideDirectioin = direction;
            return true;
        }
        else
        {
            slideDirectioin = direction;
            return false;
        }
    }
    Vector3 SliceCountPos;
    void Update () {
        if (pause)
            return;
        
        // The timer runs only while unpaused, so time between dishes is not counted.
        TotalSeconds += Time.deltaTime;
        
        if (TotalSeconds >= CountDownSeconds)
        {
            // Without a first cut Froze stays false: this branch then does nothing and Update
            // keeps returning here each frame.
            if (Froze)
            {
                RoastDuckSlice.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                int pieceCount=0;
                // With BestSliceCount 50, i from 0 to 9 gives score 1 and 2 pieces, 10–19 gives
                // 2/4, 20–29 gives 3/8, 30–39 gives 4/12, and 40 or more gives 5/15.
                if(i>=0 && i<0.2f * BestSliceCount)
                {
                    tempScore = 1;
                    pieceCount = 2;
                }
                else if(i>=0.2f * BestSliceCount && i< 0.4f * BestSliceCount)
                {
                    tempScore = 2;
                    pieceCount = 4;
                }
                else if(i>= 0.4f * BestSliceCount && i< 0.6f * BestSliceCount)
                {
                    tempScore = 3;
                    pieceCount = 8;
                }
                else if(i>= 0.6f * BestSliceCount && i< 0.8f * BestSliceCount)
                {
                    tempScore = 4;
                    pieceCount = 12;
                }
                else if(i>= 0.8f * BestSliceCount && i< BestSliceCount)
                {
                    tempScore = 5;
                    pieceCount = 15;
                }
                else
                {
                    tempScore = 5;
                    pieceCount = 15;
                }
                tempTotalScore += tempScore;
                Destroy(RoastDuckSlice);

                for(int k = 0; k < pieceCount; k++)
                {
                    // Pieces spawn at the spot saved at the first cut. Each gets an impulse of up
                    // to 8 per axis, pointing upward or level, never down.
                    var FoodPieces = Instantiate(FoodPiece[foodIndex], SliceCountPos, Quaternion.identity);
                    FoodPieces.name = FoodPieces.name.Replace("(Clone)", "");
                    FoodPieces.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(0f, 1.0f)) * 8, ForceMode2D.Impulse);
                }
                GameObject addScore = Instantiate(AddScore2) as GameObject;
                addScore.GetComponent<AddScore2>().SetScore(tempScore);

                //播放装盘的音效
                SoundManager.instance.PlaySingle(ClipFinish);

                //播放装盘的时候发射出去的星星
                Instantiate(ParticleFinish, SliceCountPos, Quaternion.identity);
                StartCoroutine(StartNext());
            }
            return;
        }

        if (Input.GetMouseButton(0))
        {
            if (m_TrailRenderer)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The trail follows the mouse at a fixed depth, whatever ScreenToWorldPoint
                // returned for z.
                mousePos.z = -9f;
                m_TrailRenderer.transform.position = mousePos;

            }
        }

        // A press starts tracking only from the idle state, so a second press event cannot reset
        // the start point during a swipe.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (fingerTouchState == FINGER_STATE_NULL)
            {
                fingerTouchState = FINGER_STATE_TOUCH;
                fingerBeginX = Input.mousePosition.x;
                fingerBeginY = Input.mousePosition.y;
            }
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            slideDirectioin = string.Empty;
            fingerDistance = 0;
            fingerTouchState = FINGER_STATE_NULL;
            Enter = false;
            Within = false;
        }
        if (fingerTouchState == FINGER_STATE_TOUCH)
        {
            fingerCurrentX = Input.mousePosition.x;
            fingerCurrentY = Input.mousePosition.y;
            fingerSegmentX = fingerCurrentX - fingerBeginX;
            fingerSegmentY = fingerCurrentY - fingerBeginY;
            fingerBeginX = fingerCurrentX;
            fingerBeginY = fingerCurrentY;
        }

        if (fingerTouchState == FINGER_STATE_TOUCH)
        {
            fingerDistance = fingerSegmentX * fingerSegmentX + fingerSegmentY * fingerSegmentY;
            // Squared lengths are compared, so no square root is needed.
            if (fingerDistance > fingerActionSensitivity * fingerActionSensitivity)
            {
                if (sameDirection())
                {

                }
                else
                {

                    // Enter is set by a trigger or notification when the swipe touches the
                    // ingredient, and cleared after each cut. A cut therefore needs a fresh entry
                    // as well as a direction change.
                    if (Enter)
                    {
                        if (!Froze)
                        {
                            Froze = true;
                            Debug.Log("把他变为静止");
                            // Freezing the dish on the first cut keeps it in place. Its position,
                            // moved one unit toward negative z, becomes the spawn point for
                            // labels, shadows, pieces and particles.
                            RoastDuckSlice.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            SliceCountPos = new Vector3(RoastDuckSlice.transform.position.x , RoastDuckSlice.transform.position.y, RoastDuckSlice.transform.position.z-1);
                        }

                        //播放刀切时的音效；
                        SoundManager.instance.PlaySingle2(ClipsSplash[0]);

                        i++;
                        Vector2 vectorTemp;
                        if (slideDirectioin == "right")
                        {
                            vectorTemp = Vector2.right;
                        }
                        else if (slideDirectioin == "left")
                        {
                            vectorTemp = Vector2.left;
                        }
                        else if (slideDirectioin == "up")
                        {
                            vectorTemp = Vector2.up;
                        }
                        else if (slideDirectioin == "down")
                        {
                            vectorTemp = Vector2.down;
                        }
                        else
                        {
                            vectorTemp= Vector2.up;
                        }
                        
                        var haha=Instantiate(SliceCount, SliceCountPos, Quaternion.identity);
                        // The int overload of Random.Range gives a force from 40 to 99 along the
                        // new swipe direction.
                        haha.GetComponent<Rigidbody2D>().AddForce(vectorTemp * Random.Range(40, 100));
                        haha.GetComponent<TextMesh>().text = "+ "+i.ToString();

                        // Builds Euler angles straight from the pixel movement of this frame, and
                        // only the quaternion's x component is given to the particle start
                        // rotation.
                        Quaternion rotation = Quaternion.Euler(new Vector3(fingerSegmentX , fingerSegmentY ,SliceCountPos.z));
                        var shadow = Instantiate(SliceShadow, SliceCountPos, Quaternion.identity);
                        shadow.GetComponent<ParticleSystem>().startRotation = rotation.x;


                        if (GetRandom())
                        {
                            //生成随机赃东西；
                            var dirt = Instantiate(Dirts[Random.Range(0, 2)]);
                            dirt.transform.position = new Vector3(Random.Range(-7f, 7f), Random.Range(-5f, 5f), dirt.transform.position.z);

                            SoundManager.instance.PlaySingle(ClipAddDope);
                        }
                        Enter = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks an integer from 0 to 79 and returns true for 3 of those values, a 3.75% chance per cut
    /// of spawning dirt.
    /// </summary>
    public bool GetRandom()
    {
        var SumTpyeNum = 80;

        List<int> rateList = new List<int>
        {
            1,41,71
        };
        int randomInt = Random.Range(0, SumTpyeNum);

        if (rateList.Contains(randomInt))
        {
            return true;
        }
        return false;
    }
}
