/*
 * Runs the spring roll order menu. Awake builds GameData's cooking info list so Start can colour
 * each order button by its lock state and show the coin count. A click reads the order ID from the
 * button's name; an unlocked order resets the stage and progress indices and opens the kitchen
 * scene, while a locked one only plays a sound.
 */
using UnityEngine;

public class UI_SpringRollMenu : MonoBehaviour
{
    public GameObject GoOrder1, GoOrder2, GoOrder3, GoLabel;
    public AudioClip ClipEffect1, ClipEffect3;
    public Color ColorLock, ColorNormal;

    void Awake()
    {
        // Awake runs before any Start, so the list is ready when InitSpringRollMenu reads it.
        GameData.InitSpringRollCookingInfoList();
    }

    // Use this for initialization
    void Start()
    {
        InitSpringRollMenu();
    }

    #region 菜單選項被點擊的動作．
    /// <summary>
    /// 菜單選項被點擊的動作．
    /// </summary>
    /// <param name="go">被點擊的GameObject</param>
    public void OnClick(GameObject go)
    {
        // The ID is the text after the first underscore, e.g. "Order_2" gives 2; a name without an
        // underscore throws IndexOutOfRangeException and a non-numeric part throws
        // FormatException.
        int id = int.Parse(go.name.Split(new char[] { '_' })[1]);
        if (GameData.CheckLock(id) == false)
        {
            GameData.CurrentOrderID = id;
            GameData.RestaurantIndex=0;
            GameData.CurrentStageIndex = 1;
            GameData2.CurrentProgressIndex = 0;
            GameData.FillIndex = 1;

            UnityEngine.SceneManagement.SceneManager.LoadScene("SpringRollKitchen");
            // LoadScene does not switch scenes until the next frame, so this sound call still
            // runs.
            if (ClipEffect3 != null)
            {
                SoundManager.instance.PlaySingle(ClipEffect3);
            }
        }
        else
        {
            if (ClipEffect1 != null)
            {
                SoundManager.instance.PlaySingle(ClipEffect1);
            }
        }
    }
    #endregion
    #region 初始化菜單，判斷那個餐點要上鎖，要用那個Icon.
    public void InitSpringRollMenu()
    {
        GoLabel.GetComponent<UnityEngine.UI.Text>().text = GameData.GetCoins().ToString();
        foreach (var temp in GameData.CookingInfoList)
        {
            // Only order IDs 1 to 3 have buttons; any other entry is ignored.
            switch (temp.OrderID)
            {
                case 1:
                    if (temp.IsLock == true)
                    {
                        GoOrder1.GetComponent<UnityEngine.UI.Image>().color = ColorLock;
                    }
                    else
                    {
                        GoOrder1.GetComponent<UnityEngine.UI.Image>().color = ColorNormal;
                    }
                    break;
                case 2:
                    if (temp.IsLock == true)
                    {
                        GoOrder2.GetComponent<UnityEngine.UI.Image>().color = ColorLock;
                    }
                    else
                    {
                        GoOrder2.GetComponent<UnityEngine.UI.Image>().color = ColorNormal;
                    }
                    break;
                case 3:
                    if (temp.IsLock == true)
                    {
                        GoOrder3.GetComponent<UnityEngine.UI.Image>().color = ColorLock;
                    }
                    else
                    {
                        GoOrder3.GetComponent<UnityEngine.UI.Image>().color = ColorNormal;
                    }
                    break;
            }
        }
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
    }
}
