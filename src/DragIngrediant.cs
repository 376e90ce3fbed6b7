/*
 * Lets the player drag one ingredient sprite with the mouse toward TargetPoint and scores the drop
 * by how close it lands. Every instance runs the click raycast, but only the one whose name
 * matches the clicked collider goes on. While held, it swaps to the drag sprite, resizes, and
 * posts a star count when the count changes. On release it either snaps back or, within
 * MinDistance, records choice and score in GameData2, parents itself under BurgerDecorating, and
 * posts notifications that advance the step and disable every ingredient sharing its StepType.
 */
using System;
using UnityEngine;

/// <summary>
/// 拖拽食材做汉堡/三明治游戏中鼠标拖拽的脚本，要绑定（并且已经绑定）在搜知的prefab中
/// </summary>
public class DragIngrediant : MonoBehaviour
{
    public Vector3 OriginalPosition;
    public float OriginalSizeFloat = 1.0f;

    public Sprite DragingSprite;
    public GameObject TargetPoint;
    public GameObject BurgerDecorating;
    public bool isCheese = false;
    public string NextStepMethod = "DecorationBoard_UpdateStep";

    /// <summary>
    /// Drop radius in world units: a release farther than this from TargetPoint snaps back, and
    /// GetStars divides it into five bands.
    /// </summary>
    public float MinDistance = 0.5f;
    public int StepType;//第几步，决定了哪里的倒计时隐藏
    public int Choise;//选项是什么

    public AudioClip ClipDou;

    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalSize;
    private Sprite originalSprite;
    /// <summary>
    /// Name of the last collider tagged Ingrediant under a click; it stays null until such a click,
    /// so until then Update returns early for every instance.
    /// </summary>
    private string whowasclicked;
    private int lastStar = 0;
    // Use this for initialization

    void Awake()
    {
        // Every instance subscribes, so one post with a step number reaches all draggable
        // ingredients at once, the sender included.
        NotificationCenter.DefaultCenter().AddObserver(this, "DragIngrediant_DisableMe");
    }

    void DragIngrediant_DisableMe(Notification noti)
    {
        int type = (int)noti.data;
        if(type == this.StepType)
        {
            this.enabled = false;
        }
    }
    void Start()
    {
        originalSize = gameObject.transform.localScale;
        originalSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                //可以拖拽的食材的tag为Ingrediant
                if (hit.collider.tag.Contains("Ingrediant"))
                {
                    isMouseDown = true;
                    // All instances store the same name here, so object names must be unique, or
                    // several ingredients would move together.
                    whowasclicked = hit.collider.name;
                }
            }
        }

        //如果生成的是另外一个食材，那么不响应这个脚本下的代码
        if (whowasclicked != gameObject.name)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }
        if (isMouseDown)
        {
            //计算食材笔记的距离差
            if (lastMousePosition != Vector3.zero)
            {
                // Moving by the cursor's frame-to-frame delta keeps the grab offset. Example: the
                // cursor goes from (1,2) to (1.3,1.8), so the ingredient moves by (0.3,-0.2).
                Vector3 dt = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                Vector3 newPosition = GameObject.Find(whowasclicked).transform.position + dt;
                GameObject.Find(whowasclicked).transform.position = new Vector3(newPosition.x, newPosition.y, newPosition.z);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            gameObject.GetComponent<SpriteRenderer>().sprite = DragingSprite;
            gameObject.transform.localScale = new Vector3(OriginalSizeFloat, OriginalSizeFloat, OriginalSizeFloat);

            // Vector2.Distance ignores z, so a depth gap between ingredient and target does not
            // affect the stars.
            float dis = Vector2.Distance(this.transform.position, TargetPoint.transform.position);
            int star = GetStars(dis);

            //发送事件，渐渐显示星星
            TargetPoint.GetComponent<SpriteRenderer>().enabled = true;//突出显示目的地，变用户体验

            // The stars are posted whenever the score differs from the last one posted; a drop or a
            // return sets lastStar back to 0.
            if (star != lastStar)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Stars_UpdateStar", star);
                lastStar = star;
            }
        }
        else//食材放下
        {
            // This branch runs every frame while this ingredient is the clicked one and is not
            // held, so a miss re-posts UI_Stars_HideCanvas each frame.
            TargetPoint.GetComponent<SpriteRenderer>().enabled = false;
            float distance = Vector2.Distance(this.transform.position, TargetPoint.transform.position);//两者距离

            //如果距离没有足够近，那么回到制作汉堡的这一轮的开始
            if (distance > MinDistance)//MinDistance 阈值 用来标记是否满足动画播放的条件
            {
                if (transform.position != OriginalPosition)
                {
                    transform.position = OriginalPosition;
                    transform.localScale = originalSize;
                    gameObject.GetComponent<SpriteRenderer>().sprite = originalSprite;
                }
                lastStar = 0;
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Stars_HideCanvas");
            }
            else//否则进入下一轮
            {
                SoundManager.instance.PlaySingle(ClipDou);
                SetChoices();
                CaculateStars(distance);
                lastStar = 0;
                // Setting parent keeps the world position, so the ingredient stays where it was
                // dropped but now moves with BurgerDecorating.
                gameObject.transform.parent = BurgerDecorating.transform;
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Stars_HideCanvas");
                NotificationCenter.DefaultCenter().PostNotification(this, this.NextStepMethod);
                NotificationCenter.DefaultCenter().PostNotification(this, "DragIngrediant_DisableMe", this.StepType);
                this.enabled = false;//disable可以拖拽的食材，不再响应可以拖拽食材的相关事情
            }
        }
    }

    /// <summary>
    /// Maps distance to 0–5 stars in bands one fifth of MinDistance wide. With MinDistance 0.5,
    /// 0.45 gives 1, 0.25 gives 3 and 0.05 gives 5; above 0.5, or exactly 0, gives 0.
    /// </summary>
    private int GetStars(float distance)
    {
        int star = 0;
        if (distance <= MinDistance && distance > MinDistance * 0.8f)
        {
            star = 1;
        }
        else if (distance <= MinDistance * 0.8f && distance > MinDistance * 0.6f)
        {
            star = 2;
        }
        else if (distance <= MinDistance * 0.6f && distance > MinDistance * 0.4f)
        {
            star = 3;
        }
        else if (distance <= MinDistance * 0.4f && distance > MinDistance * 0.2f)
        {
            star = 4;
        }
        else if (distance <= MinDistance * 0.2f && distance > 0f)
        {
            star = 5;
        }
        return star;
    }

    /// <summary>
    /// Records which option was placed for steps 1 to 3; any other StepType writes nothing.
    /// </summary>
    private void SetChoices()
    { 
        if(StepType == 1)
        {
            GameData2.Step1Choice = Choise;
        }
        else if(StepType == 2)
        {
            GameData2.Step2Choice = Choise;
        }
        else if (StepType == 3)
        {
            GameData2.Step3Choice = Choise;
        }
    }

    /// <summary>
    /// Runs only after a drop within MinDistance, so the added score is 1–5, or 0 at a distance of
    /// exactly zero; cheese pieces add nothing to Piece3Score.
    /// </summary>
    private void CaculateStars(float distance)
    {
        int score = GetStars(distance);
        if(!isCheese)
        {
            GameData2.Piece3Score += score;
            Debug.Log("GameData2.Step3Score " + GameData2.Piece3Score);
        }
    }
   
}
