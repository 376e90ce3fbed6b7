/*
 * Makes the scoop draggable and advances the shared fill sequence when it touches the bowl.
 * EnterBowl marks the bowl as touched and calls Fill. Fill plays a brush sound, shows the
 * loaded-scoop sprite and moves GameData.FillIndex from 1 to 2 or from 3 to 4. ContainerWithRank
 * handles indices 2 and 4. The remaining notifications pass on the stage change or swap in the
 * second candy piece.
 */
using UnityEngine;

//挖抹刀可以用来判断铲子有没有触碰到冰淇淋容器的脚本
public class Scoop : MonoBehaviour
{

    private string whoDidITouch;

    private string whowasclicked;

    bool isMouseDown = false;    // 鼠标左键是否按下
    Vector3 lastMousePosition = Vector3.zero;   // 最后一次鼠标的位置
    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;
    public string MethodName;
    public string sushiPreName;
    public AudioClip clipBrush;


    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "EnterBowl");
        NotificationCenter.DefaultCenter().AddObserver(this, "FinishThisStage");
        NotificationCenter.DefaultCenter().AddObserver(this, "CreateSecondSushi");

    }

    void EnterBowl()
    {
        isCollided = true;
        whoDidITouch = "bowl";
        Fill();
    }

    void Fill()
    {
        // At 2 or 4 the scoop already carries an ingredient, so touching the bowl again changes
        // nothing until that ingredient is placed.
        if (GameData.FillIndex == 1)
        {
            if (whoDidITouch == "bowl")
            {
                SoundManager.instance.PlaySingle(clipBrush);
                GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled = true;
                GameData.FillIndex++;
            }
        }
        else if (GameData.FillIndex == 3)
        {
            if (whoDidITouch == "bowl")
            {
                SoundManager.instance.PlaySingle(clipBrush);
                GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled = true;
                GameData.FillIndex++;
            }
        }
    }

    void FinishThisStage()
    {

        NotificationCenter.DefaultCenter().PostNotification(this, "SM_LoadNextStage");
    }

    void CreateSecondSushi()
    {
        // Pieces are found by sushiPreName followed by 1 or 2, so the scene object and the
        // Resources prefab must use exactly those names.
        GameObject.Find(sushiPreName + 1).GetComponent<MoveToPos>().enabled = false;//让先前的糖果停止移动
        GameObject.Find(sushiPreName + 1).GetComponent<ContainerWithRank>().enabled = false;//让停止触发铲子事件。（因为铲子事件到下一个糖果进行判断）

        var Cardprefab = Instantiate(Resources.Load(sushiPreName + 2));
        Cardprefab.name = Cardprefab.name.Replace("(Clone)", "");//直接Instantiate出来的对象，会带有Clone（2）字符串，需要先把这个字符串给去掉

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit;
            hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                // This is the same "scoop" name test ContainerWithRank uses to track its own drag
                // flag, so one click starts both.
                if (hit.collider.name.Contains("scoop"))
                {
                    isMouseDown = true;
                    whowasclicked = hit.collider.name;
                }
            }
        }

        if (whowasclicked != gameObject.name)//被点击到的对象是否等于自己
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)    // 松开鼠标左键
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }

        if (isMouseDown)
        {
            // A zero last position means the drag has just begun, so that frame only records the
            // cursor.
            if (lastMousePosition != Vector3.zero)      // 计算偏移
            {
                Vector3 offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                // The moved object is looked up by the clicked name, which the check above has
                // matched to this object's name.
                GameObject.Find(whowasclicked).transform.position += offset;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

    }


}
