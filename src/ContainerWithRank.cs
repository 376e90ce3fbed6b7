/*
 * Drives the placing half of each candy piece through the shared GameData.FillIndex. At 2 the
 * scoop carries ingredient 1 and at 4 it carries ingredient 2, while Scoop.Fill moves the index
 * from 1 to 2 and from 3 to 4. While the scoop is dragged, a tip sprite sits on the target
 * ingredient and shows one to three hearts by distance. When the scoop is released within
 * distanceDemanded, the ingredient is dropped at the scoop center and the index advances. After
 * the second drop the piece's averaged distance and positions go into GameData, the index resets
 * to 1, and MoveToPos takes over.
 */
using UnityEngine;

//根据铲子与食材放置点的距离给出提示,松开时放置食材并进入下一个填涂状态
public class ContainerWithRank : MonoBehaviour
{

    /// <summary>
    /// These are names of scene objects looked up once in Start with GameObject.Find, so each must
    /// name an active object present when Start runs.
    /// </summary>
    public string strScoopCenter;
    public string strScoop;//铲子本身
    public string strTips;
    public string strIngrediantOnScoop;

    private GameObject tips;//反馈

    private GameObject scoopCenter;
    private GameObject scoop;//铲子本身
    private GameObject ingrediantOnScoop;//放在铲上的食材

    /// <summary>
    /// Radius in world units around the target ingredient inside which hints appear and a release
    /// counts as a drop; it is split into thirds for the heart tiers.
    /// </summary>
    public float distanceDemanded;
    public AudioClip clipTouch;
    Sprite spt1Heart;//敲离壶碗位置较近，生成花点
    Sprite spt2Heart;//敲离壶碗位置较近，生成花点
    Sprite spt3Heart;//敲离壶碗位置较近，生成花点

    /// <summary>
    /// Captured in Start and used to snap the scoop back after every successful drop.
    /// </summary>
    Vector3 originalScoopPos;

    public GameObject ingrediant1;
    public GameObject ingrediant2;

    Vector3 actualPoint1;
    Vector3 actualPoint2;

    /// <summary>
    /// Picks which GameData slots receive the averaged distance and positions: 1 writes the Piece1
    /// fields, 2 writes the Piece2 fields, and any other value writes nothing.
    /// </summary>
    public int PieceIndex=1;//用来设置，现在是制作第几块软糖

    /// <summary>
    /// Distances recorded at the moment of each drop; both are averaged once the second ingredient
    /// is placed.
    /// </summary>
    private float distance1Doop;
    private float distance2Doop;

    // Use this for initialization
    void Start()
    {
        spt1Heart = Resources.Load<Sprite>("circle1Heart");
        spt2Heart = Resources.Load<Sprite>("circle2Heart");
        spt3Heart = Resources.Load<Sprite>("circle3Heart");

        scoopCenter = GameObject.Find(strScoopCenter);
        scoop = GameObject.Find(strScoop);

        // The scoop's drag script is turned on here and off again after the second drop, so the
        // scoop only moves while this piece is active.
        scoop.GetComponent<Scoop>().enabled = true;//获取scoop脚本，再将enable设置为true

        ingrediantOnScoop = GameObject.Find(strIngrediantOnScoop);

        originalScoopPos = scoop.transform.position;

        tips = GameObject.Find(strTips);
    }

    /// <summary>
    /// Set only by a click whose raycast hits a collider with "scoop" in its name (case-sensitive),
    /// and cleared on mouse-up.
    /// </summary>
    private bool isDragingScoop = false;//是否正在拖动挖抹刀
    // Update is called once per frame
    void Update()
    {
        //鼠标按下的时候检测，是否点击到铲子，如果点击到，则isDragingScoop为真
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit;
            // A zero-direction ray from the cursor's world point returns the collider under the
            // cursor, if any.
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                if (hit.collider.name.Contains("scoop"))
                {
                    isDragingScoop = true;
                }
            }
        }

        if (Input.GetMouseButtonUp(0) && isDragingScoop)    // 松开鼠标左键
        {
            isDragingScoop = false;
        }


        /// 相识度提示
        /// 传达的反馈是铲子距离甜品店的距离来反馈的

        if (isDragingScoop)
        {
            // Stays 0 when FillIndex is neither 2 nor 4; that passes the range test below but is
            // then stopped by the FillIndex check inside it.
            float distanceValue = 0f;
            if (GameData.FillIndex == 2)//如果此时是拖动铲子到食材1上方的时候
            {
                tips.transform.position = ingrediant1.transform.position;//将反馈先拉到食材1的位置去


                //然后再判断有没有靠近小碗中心
                distanceValue = Vector2.Distance(scoopCenter.transform.position, ingrediant1.transform.position);//铲子中心和食材1之间的距离

            }
            else if (GameData.FillIndex == 4)//如果此时是拖动铲子到食材2上方的时候
            {
                tips.transform.position = ingrediant2.transform.position;//将反馈先拉到食材2的位置去


                //然后再判断有没有靠近小碗中心
                distanceValue = Vector2.Distance(scoopCenter.transform.position, ingrediant2.transform.position);//铲子中心和食材2之间的距离

            }

            // Within range the plain scoop is hidden and the loaded-scoop sprite and the tip are
            // shown. Out of range the plain scoop returns and the tip hides.
            if (distanceValue < distanceDemanded)
            {
                if (GameData.FillIndex == 2 || GameData.FillIndex == 4)
                {
                    scoop.GetComponent<SpriteRenderer>().enabled = false;
                    ingrediantOnScoop.GetComponent<SpriteRenderer>().enabled = true;
                    tips.GetComponent<SpriteRenderer>().enabled = true;

                    // Worked example with distanceDemanded 3: a distance of 2.5 lies in (2, 3) and
                    // gets one heart, 1.5 lies in (1, 2) and gets two, and 0.5 lies in (0, 1) and
                    // gets three. A distance of exactly 0, 1 or 2 matches no branch and keeps the
                    // sprite already set.
                    if (distanceValue > distanceDemanded * 2f / 3f && distanceValue < distanceDemanded)
                    {
                        tips.GetComponent<SpriteRenderer>().sprite = spt1Heart;
                    }
                    else if (distanceValue > distanceDemanded * 1f / 3f && distanceValue < distanceDemanded * 2f / 3f)
                    {
                        tips.GetComponent<SpriteRenderer>().sprite = spt2Heart;
                    }
                    else if (distanceValue > 0f && distanceValue < distanceDemanded * 1f / 3f)
                    {
                        tips.GetComponent<SpriteRenderer>().sprite = spt3Heart;
                    }
                }

            }
            else
            {
                scoop.GetComponent<SpriteRenderer>().enabled = true;
                tips.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            // The mouse-up above clears the drag flag first, so a release inside the radius is
            // handled in this same frame. A release outside the radius does nothing, and the scoop
            // stays where it was dropped.
            if (GameData.FillIndex != 2 && GameData.FillIndex != 4)//如果不是放置状态，则return
            {
                return;
            }

            //===获取铲子中心和食材的距离
            float distanceValue2 = 0f;
            if (GameData.FillIndex == 2)//如果此时是拖动铲子到食材1上方的时候
            {
                //然后再判断有没有靠近小碗中心
                distanceValue2 = Vector2.Distance(scoopCenter.transform.position, ingrediant1.transform.position);//铲子中心和食材1之间的距离
            }
            else if (GameData.FillIndex == 4)//如果此时是拖动铲子到食材2上方的时候
            {
                //然后再判断有没有靠近小碗中心
                distanceValue2 = Vector2.Distance(scoopCenter.transform.position, ingrediant2.transform.position);//铲子中心和食材2之间的距离
            }


            if (distanceValue2 < distanceDemanded)//当铲子中心离食材位置足够近的时候
            {
                scoop.GetComponent<SpriteRenderer>().enabled = true;
                // The drop point is the scoop center at release; its z is replaced below by a
                // fixed depth for each ingredient.
                Vector3 currentScoopPos = scoopCenter.transform.position;

                tips.GetComponent<SpriteRenderer>().enabled = false;
                scoop.transform.position = originalScoopPos;
                ingrediantOnScoop.GetComponent<SpriteRenderer>().enabled = false;
                if (GameData.FillIndex == 2)
                {
                    SoundManager.instance.PlaySingle(clipTouch);
                    distance1Doop = distanceValue2;
                    ingrediant1.GetComponent<SpriteRenderer>().enabled = true;
                    actualPoint1 = new Vector3(currentScoopPos.x, currentScoopPos.y, -0.6f);
                    ingrediant1.transform.position = actualPoint1;
                    // At 3 nothing happens here until Scoop.Fill sees the scoop touch the bowl
                    // again and moves the index to 4.
                    GameData.FillIndex++;
                }
                else if (GameData.FillIndex == 4)
                {
                    SoundManager.instance.PlaySingle(clipTouch);
                    distance2Doop = distanceValue2;
                    ingrediant2.GetComponent<SpriteRenderer>().enabled = true;
                    actualPoint2 = new Vector3(currentScoopPos.x, currentScoopPos.y, -0.7f);
                    ingrediant2.transform.position = actualPoint2;

                    //填涂结束，开始制作下一块寿司软糖
                    GameData.FillIndex = 1;
                    GameData.CurrnetSushiPiece = 2;//令当前制作的糖果=2
                    this.gameObject.GetComponent<MoveToPos>().enabled = true;
                    scoop.GetComponent<Scoop>().enabled = false;


                    if (PieceIndex == 1)
                    {
                        // Example: drops 0.4 and 0.6 units from their targets store 0.5. Positions
                        // are saved as local positions, relative to each ingredient's parent.
                        GameData.Piece1Distance = (distance1Doop + distance2Doop) / 2f;
                        GameData.Piece1Pos1 = ingrediant1.transform.localPosition;
                        GameData.Piece1Pos2 = ingrediant2.transform.localPosition;

                        Debug.Log("第一块的平均距离值" + GameData.Piece1Distance);
                        Debug.Log("distance1Doop是" + distance1Doop);
                        Debug.Log("distance2Doop是" + distance2Doop);
                    }
                    else if (PieceIndex == 2)
                    {

                        GameData.Piece2Distance = (distance1Doop + distance2Doop) / 2f;
                        GameData.Piece2Pos1 = ingrediant1.transform.localPosition;
                        GameData.Piece2Pos2 = ingrediant2.transform.localPosition;

                        Debug.Log("第二块的平均距离值" + GameData.Piece2Distance);
                        Debug.Log("distance1Doop是" + distance1Doop);
                        Debug.Log("distance2Doop是" + distance2Doop);
                    }

                    NotificationCenter.DefaultCenter().PostNotification(this, "UI_GameProgress_UpdateLevel");
                }
            }
        }
    }


}
