/*
 * Drags an ingredient toward TargetPoint and scores the release the same way DragIngrediant does,
 * but tilts it by DragingAngle instead of swapping its sprite while held. Distance is measured in
 * 3D, so a depth gap between ingredient and target counts against the score. A drop within
 * MinDistance records the choice for steps 1 to 4, adds the stars to GameData2.Piece2Score,
 * parents the ingredient under BurgerDecorating, and posts the next-step and disable
 * notifications. A miss snaps it back and undoes tilt, scale and sprite.
 */
using System;
using UnityEngine;
/// <summary>
/// 这是拖拽
/// </summary>
public class DragIngrediant2 : MonoBehaviour
{
    public Vector3 OriginalPosition;
    public float OriginalSizeFloat = 1.0f;
    /// <summary>
    /// Tilt in degrees about the world x axis; a flat sprite tilted this way looks shorter
    /// vertically.
    /// </summary>
    public float DragingAngle = 40.0f;

    public GameObject TargetPoint;
    public GameObject BurgerDecorating;
    public string NextStepMethod = "DecorationBoard_UpdateStep";

    public float MinDistance = 0.5f;
    public int StepType;//第几步
    public int Choise;

    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalSize;
    private Sprite originalSprite;
    /// <summary>
    /// Every instance stores the clicked name, and only the one whose own name equals it reacts, so
    /// ingredient names must be unique.
    /// </summary>
    private string whowasclicked;
    private int lastStar = 0;
    // Use this for initialization

    void Awake()
    {
        // All instances listen, so one post carrying a step number disables every ingredient
        // offered for that step.
        NotificationCenter.DefaultCenter().AddObserver(this, "DragIngrediant_DisableMe");
    }

    void DragIngrediant_DisableMe(Notification noti)
    {
        int type = (int)noti.data;
        if (type == this.StepType)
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
                // Following the cursor's per-frame delta keeps the offset between cursor and
                // ingredient from the moment of the grab.
                Vector3 dt = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                Vector3 newPosition = GameObject.Find(whowasclicked).transform.position + dt;
                GameObject.Find(whowasclicked).transform.position = new Vector3(newPosition.x, newPosition.y, newPosition.z);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            TargetPoint.GetComponent<SpriteRenderer>().enabled = true;//使目的地发光
            // Rotation is assigned, not added, so repeating it each frame holds one fixed tilt
            // rather than spinning the sprite.
            gameObject.transform.rotation = Quaternion.AngleAxis(DragingAngle, Vector3.right);
            gameObject.transform.localScale = new Vector3(OriginalSizeFloat, OriginalSizeFloat, OriginalSizeFloat);

            // Vector3.Distance includes z: a target 0.3 deeper than the ingredient uses up 0.3 of
            // MinDistance even when the two line up on screen.
            float dis = Vector3.Distance(this.transform.position, TargetPoint.transform.position);
            int star = GetStars(dis);

            if (star != lastStar)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Stars_UpdateStar", star);
                lastStar = star;
            }
        }
        else
        {
            // This branch runs every frame while this ingredient is the clicked one and is not
            // held, so a miss re-posts UI_Stars_HideCanvas each frame.
            TargetPoint.GetComponent<SpriteRenderer>().enabled = false;
            float distance = Vector3.Distance(this.transform.position, TargetPoint.transform.position);
            if (distance > MinDistance)
            {
                if (transform.position != OriginalPosition)
                {
                    transform.position = OriginalPosition;
                    // Angle 0 gives the identity rotation; scale and sprite come from Start, and
                    // the position comes from the inspector value.
                    transform.rotation = Quaternion.AngleAxis(0.0f, Vector3.right);
                    transform.localScale = originalSize;
                    gameObject.GetComponent<SpriteRenderer>().sprite = originalSprite;
                }
                lastStar = 0;
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Stars_HideCanvas");
            }
            else
            {
                SetChoices();
                CaculateStars(distance);
                lastStar = 0;
                // A successful drop keeps the tilt; only the parent changes, and the world
                // position stays.
                gameObject.transform.parent = BurgerDecorating.transform;
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Stars_HideCanvas");
                NotificationCenter.DefaultCenter().PostNotification(this, this.NextStepMethod);
                NotificationCenter.DefaultCenter().PostNotification(this, "DragIngrediant_DisableMe", this.StepType);
                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Five bands, each one fifth of MinDistance wide. With 0.5, a distance of 0.35 falls in (0.3,
    /// 0.4] and gives 2 stars; anything above 0.5 gives 0.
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
    /// StepType 1 to 4 writes the matching GameData2 field; other values are ignored.
    /// </summary>
    private void SetChoices()
    {
        if (StepType == 1)
        {
            GameData2.Step1Choice = Choise;
        }
        else if (StepType == 2)
        {
            GameData2.Step2Choice = Choise;
        }
        else if (StepType == 3)
        {
            GameData2.Step3Choice = Choise;
        }
        else if (StepType == 4)
        {
            GameData2.Step4Choice = Choise;
        }
    }

    /// <summary>
    /// Runs only after a drop within MinDistance, so 1 to 5 stars are added to Piece2Score, or 0 at
    /// a distance of exactly zero.
    /// </summary>
    private void CaculateStars(float distance)
    {
        int score = GetStars(distance);
        GameData2.Piece2Score += score;
        Debug.Log("GameData2.Step2Score " + GameData2.Piece2Score);
    }
}
