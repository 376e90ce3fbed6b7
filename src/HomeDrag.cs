/*
 * Drags the object it sits on left and right across a bounded range and treats short presses as
 * taps on shop colliders. Update starts a gesture only when the press misses every UI_Avoider in
 * uis and on ExitUI, moves the transform by the pointer's world-space delta while held, and
 * classifies the release by horizontal pixel distance. A tap on a shop either plays a sound and
 * stops, loads a scene, or hands a scene name to the nearest Player-tagged walkingCharactor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeDrag : MonoBehaviour
{
    public GameObject[] uis;
    public AudioClip ClipButton;
    public AudioClip ClipTheShopIsUnlock;

    /// <summary>
    /// Screen-pixel X values, used only to tell a tap from a drag.
    /// </summary>
    private float startPosX; // 记录拖动开始的位置X
    private float endPosX; // 记录拖动结束的位置X
    public float MinX = -14.5f; // 拖动范围左边界
    public float MaxX = 14.5f; // 拖动范围右边界
    public float MinPixel = 5f; // 判定是拖拽还是点击，小于这个距离(pixels)算是点击

    private bool isMouseDown = false;
    private float lastMousePositionX = 0;
    /// <summary>
    /// Looked up by name in Start, then checked on every press alongside uis.
    /// </summary>
    private GameObject ExitUI;


    void Start()
    {
        if (ExitUI == null)
        {
            ExitUI = GameObject.Find("UI_ExitGame新");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // 检查触摸是否在UI上
            bool isTouchingUI = false;
            foreach (GameObject ui in uis)
            {
                if (ui.GetComponent<UI_Avoider>().isTouchOnUI())
                {
                    isTouchingUI = true;
                    break;
                }
            }
            if (ExitUI.GetComponent<UI_Avoider>().isTouchOnUI()) isTouchingUI = true;
            // Returning here skips the rest of Update for this frame, so no gesture begins.
            if (isTouchingUI)
            {
                // 如果触摸点在UI上，直接返回，不进行拖动或点击检测
                return;
            }

            // 如果触摸不在UI上，继续处理背景的触摸事件
            isMouseDown = true;
            startPosX = Input.mousePosition.x;
        }
        if (isMouseDown)
        {
            // Zero marks that no previous position has been recorded yet, so the first frame of a
            // drag only stores the pointer and does not move.
            if (lastMousePositionX != 0)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                float dx = mousePos.x - lastMousePositionX;
                // Subtracting dx moves the object against the pointer: if the pointer's world X
                // rises by 2 from a position of 3, the new X is 1, then clamped to MinX..MaxX.
                float newPosX = Mathf.Clamp(gameObject.transform.position.x - dx, MinX, MaxX);
                gameObject.transform.position = new Vector3(newPosX, gameObject.transform.position.y, gameObject.transform.position.z);
            }
            lastMousePositionX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            // Resetting to zero makes the next drag skip its first movement step again.
            lastMousePositionX = 0;
            endPosX = Input.mousePosition.x;
            float distanceX = Mathf.Abs(endPosX - startPosX);

            // Pixels, not world units: a press at x=100 released at x=104 gives 4, which is at
            // most 5, so it counts as a tap.
            if (distanceX <= MinPixel)
            {
                Debug.Log("被认定为点击");
                // A zero direction makes the ray a point test that returns the collider under the
                // release point.
                RaycastHit2D raycast = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                string nameShop = string.Empty;
                if (raycast.collider != null)
                {
                    if (raycast.collider.tag.Contains("Shop"))
                    {
                        if (raycast.collider.name == "BaoZi")
                        {
                            string isLock = GameData2.GetBaoZiIsLock();
                            SoundManager.instance.PlaySingle2(ClipButton);
                            // A "y" from GameData2 means the shop stays shut: only the sounds play
                            // and no character is sent.
                            if (isLock == "y")
                            {
                                SoundManager.instance.PlayChannel2(ClipTheShopIsUnlock);
                                return;
                            }
                            nameShop = "LoadingToBaoZi";
                        }
                        else if (raycast.collider.name == "RoastDuck")
                        {
                            string isLock = GameData2.GetKaoYaIsLock();
                            SoundManager.instance.PlaySingle2(ClipButton);
                            if (isLock == "y")
                            {
                                SoundManager.instance.PlayChannel2(ClipTheShopIsUnlock);
                                return;
                            }
                            nameShop = "LoadingToKaoYa";
                        }
                        else if (raycast.collider.name == "Donut")
                        {
                            SoundManager.instance.PlaySingle2(ClipButton);
                            nameShop = "LoadingToDonut";
                        }
                        else if (raycast.collider.name == "Steak")
                        {
                            string isLock = GameData2.GetSteakIsLock();
                            SoundManager.instance.PlaySingle2(ClipButton);
                            if (isLock == "y")
                            {
                                SoundManager.instance.PlayChannel2(ClipTheShopIsUnlock);
                                return;
                            }
                            nameShop = "LoadingToSteak";
                        }
                        else if (raycast.collider.name == "IQRoom")
                        {
                            // Loads the scene directly instead of sending a character, and returns
                            // either way.
                            if(GameData2.GetPlayedFood()=="y") SceneManager.LoadScene("IQTest Level Select");
                            else SoundManager.instance.PlayChannel2(ClipTheShopIsUnlock);
                            return;
                        }

                        GameObject go = GetClosestObject(GameObject.FindGameObjectsWithTag("Player"));
                        if (go != null)
                        {
                            go.GetComponent<walkingCharactor>().WalkIntoShop(gameObject.transform.position.x, nameShop);
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search for the entry nearest this object's position; an empty array returns null, and
    /// on equal distances the earlier entry is kept.
    /// </summary>
    GameObject GetClosestObject(GameObject[] enemies)
    {
        GameObject closest = null;
        float shortestDistance = Mathf.Infinity;
        Vector3 currentPosition = transform.position; // 获取当前对象的位置

        foreach (GameObject enemy in enemies)
        {
            float distance = Vector3.Distance(enemy.transform.position, currentPosition);
            if (distance < shortestDistance)
            {
                closest = enemy;
                shortestDistance = distance;
            }
        }
        return closest;
    }
}
