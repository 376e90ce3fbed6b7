/*
 * Runs the tomato-cutting stage. After a Knife_FirstTimeMove notification, the knife slides to the
 * first cut pose, opens, and accepts drags. The player can pull it only downward. Releasing it at
 * least DistanceMin from the current pose counts as a cut: that slice spawns and TomatoCut_Cut is
 * posted with the cut index, while a shorter pull snaps the knife back. After the last pose the
 * extra slice also spawns, the knife glides back, closes, and one second later a kitchen scene
 * loads according to GameData2.RestaurantIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 顾名思义
/// </summary>
public class Knife : MonoBehaviour
{
    /// <summary>
    /// 西红柿三刀关卡中, 小刀的落刀的三个位置
    /// </summary>
    public Vector3[] CutPoses;
    /// <summary>
    /// 关卡中间过程的被小刀切割西红柿的三个部分，加上一个在落刀点待切的部分，所以要一共四个部分
    /// </summary>
    public GameObject[] FoodSlice;

    public AudioClip ClipEffect;
    public AudioClip ClipCut;

    public Sprite Sprite1;//闭合的刀
    public Sprite Sprite2;//张开的刀


    /// <summary>
    /// 判断小刀反弹回去的距离
    /// </summary>
    public float DistanceMin = 4f;

    private bool isMouseDown = false;
    private bool canCut = false;//刀开了，逻辑上可以切割西红柿了
    /// <summary>
    /// Index into CutPoses and FoodSlice of the cut in progress; it grows by one per cut and stays
    /// at the last index after the final cut.
    /// </summary>
    private int currentCutIndex = 0;
    private Vector3 OriginalPos;
    private string whowasclicked;
    private Vector3 lastMousePosition;
    void Start()
    {
        OriginalPos = this.gameObject.transform.position;
    }
    void Update()
    {
        if (!canCut)//不能切西红柿
        {
            return;
        }

        if(Input.GetMouseButtonDown(0))
        {
            // RaycastAll lets the knife be grabbed even under other colliders; the first hit whose
            // name contains knife, in any letter case, is taken.
            RaycastHit2D[] hits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider != null)
                {
                    if(hit.collider.name.ToLower().Contains("knife"))
                    {
                       
                        isMouseDown = true;
                        whowasclicked = hit.collider.name;
                        break;
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }

        if (isMouseDown)//小刀是拖着的状态
        {
            if (lastMousePosition != Vector3.zero)
            {
                //计算刀的拖拽距离
                Vector3 dt = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                // Only the vertical part is used, and upward frames return before
                // lastMousePosition updates, so the reference stays at the lowest cursor point.
                // Example: the cursor goes from y=2 up to 3, then down to 1.5, and the knife moves
                // by −0.5.
                float y = dt.y;
                Vector3 d = new Vector3(0, y, 0);

                if(y > 0)
                {
                    return;
                }

                GameObject.Find(whowasclicked).transform.position += d;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        }
        else
        {
            // While released, this check runs every frame; a knife resting at its pose measures 0
            // and is simply snapped there again.
            Vector3 destPos = CutPoses[currentCutIndex];
            Vector3 dirPos = this.gameObject.transform.position;
            float dis = Vector3.Distance(destPos, dirPos);
            Debug.Log(dis);
            if(dis < DistanceMin)//回弹，回弹的目的地
            {
                this.gameObject.transform.position = CutPoses[currentCutIndex];//落地点
            }
            else
            {
                SoundManager.instance.PlaySingle(ClipCut);
                canCut = false;
                //实际的切换的进行中
                GameObject goCutFood = Instantiate(FoodSlice[currentCutIndex]);
                goCutFood.name = goCutFood.name.Replace("(Clone)", "");

                // FoodSlice needs one entry more than CutPoses, since the last cut also spawns the
                // slice at index CutPoses.Length.
                if (currentCutIndex == CutPoses.Length - 1)
                {
                    GameObject goCutFood2 = Instantiate(FoodSlice[currentCutIndex + 1]);
                    goCutFood2.name = goCutFood2.name.Replace("(Clone)", "");
                    
                    NotificationCenter.DefaultCenter().PostNotification(this, "TomatoCut_Cut", currentCutIndex);
                    // canCut stays false from here, so drags are ignored while the knife returns
                    // and the scene changes.
                    StartCoroutine(StartLastTimeMove());
                }
                else
                {
                    // Puts the knife back at the pose it was cut from; next frame the index points
                    // to the next pose, and the release check snaps it there if it lies nearer
                    // than DistanceMin.
                    this.gameObject.transform.position = CutPoses[currentCutIndex];
                   
                    canCut = true;
                    NotificationCenter.DefaultCenter().PostNotification(this, "TomatoCut_Cut", currentCutIndex);
                    currentCutIndex += 1;
                }
               
            }
          
        }
    }

    /// <summary>
    /// 收到通知，小刀落下，进入三刀关卡
    /// </summary>
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "Knife_FirstTimeMove");
    }
    void Knife_FirstTimeMove()
    {
        
        StartCoroutine(StartFirstTimeMove());
    }
    private IEnumerator StartFirstTimeMove()
    {
        bool flag = false;
        float dis = 0;
        while (true)
        {
           
            // Moves localPosition at 30 units per second; MoveTowards lands exactly on the target,
            // so the equality test ends the loop.
            this.gameObject.transform.localPosition = Vector3.MoveTowards(this.gameObject.transform.localPosition, CutPoses[0], 30 * Time.deltaTime);
            dis = Vector3.Distance(this.gameObject.transform.localPosition, CutPoses[0]);
            if (dis <= 0.1 && flag == false)
            {
                flag = true;
            }
            yield return 0;
            if (this.gameObject.transform.localPosition == CutPoses[0])
            {
                break;
            }
        }
        this.gameObject.GetComponent<SpriteRenderer>().sprite = Sprite2;
        canCut = true;
        //进入切西红柿的关卡
    }
    /// <summary>
    /// 刀落后，小刀升起，三刀关卡结束，跳转场景
    /// </summary>
    /// <returns></returns>

    private IEnumerator StartLastTimeMove()
    {
        bool flag = false;
        float dis = 0;
        while (true)
        {
            
            // Same glide at 30 units per second, toward the position saved in Start.
            this.gameObject.transform.localPosition = Vector3.MoveTowards(this.gameObject.transform.localPosition, OriginalPos, 30 * Time.deltaTime);
            dis = Vector3.Distance(this.gameObject.transform.localPosition, OriginalPos);
            if (dis <= 0.1 && flag == false)
            {
                flag = true;
            }
            yield return 0;
            if (this.gameObject.transform.localPosition == OriginalPos)
            {
                break;
            }
        }
        this.gameObject.GetComponent<SpriteRenderer>().sprite = Sprite1;
        canCut = false;
        yield return new WaitForSeconds(1.0f);
        // A RestaurantIndex other than 1 or 2 loads no scene, and the knife stays closed at rest.
        if(GameData2.RestaurantIndex == 2)
        {
            SceneManager.LoadScene("KitchenCookBurger");
        }else if(GameData2.RestaurantIndex == 1){
            SceneManager.LoadScene("KitchenCookSandwich");
        }
    }
}
