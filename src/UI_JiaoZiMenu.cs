/*
 * Builds the order menu. Awake initialises GameData2's cooking info list, and Start then shows the
 * coin count and tints the three order buttons by lock state. A click reads the order number from
 * the button's name. For an unlocked order, it stores the number in GameData2.CurrentOrderID and
 * loads the kitchen scene; a locked order only plays a sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_JiaoZiMenu : MonoBehaviour
{
    public GameObject GoOrder1;
    public GameObject GoOrder2;
    public GameObject GoOrder3;
    public GameObject GoLabel;


    public AudioClip ClipEffect1;
    public AudioClip ClipEffect3;

    public Color ColorLock;
    public Color ColorNormal;

    // Use this for initialization
    void Awake()
    {
        // Must run before Start, since InitBaoZiMenu reads the list this fills.
        GameData2.InitJiaoZiCookingInfoList();
    }
    void Start()
    {
        InitBaoZiMenu();
    }

    public void OnClick(GameObject go)
    {
        // The name must hold an underscore followed by an integer; e.g. "Order_2" gives 2.
        // Otherwise the split index or int.Parse throws.
        var targetIndex = int.Parse(go.name.Split('_')[1]);
        if (!GameData2.CheckLock(targetIndex))
        {
            GameData2.CurrentOrderID = targetIndex;
            SceneManager.LoadScene("JiaoZiKitchen");
            // Each clip is optional and skipped when unassigned; ClipEffect3 plays for an opened
            // order and ClipEffect1 for a locked one.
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
    public void InitBaoZiMenu()
    {
        GoLabel.GetComponent<Text>().text = GameData2.GetCoins().ToString();
        // Only order IDs 1 to 3 have a button; other entries are ignored.
        foreach (var item in GameData2.CookingInfoList)
        {
            switch (item.OrderID)
            {
                case 1:
                    if (item.IsLock)
                    {
                        GoOrder1.GetComponent<Image>().color = ColorLock;
                    }
                    else
                    {
                        GoOrder1.GetComponent<Image>().color = ColorNormal;
                    }
                    break;
                case 2:
                    if (item.IsLock)
                    {
                        GoOrder2.GetComponent<Image>().color = ColorLock;
                    }
                    else
                    {
                        GoOrder2.GetComponent<Image>().color = ColorNormal;
                    }
                    break;
                case 3:
                    if (item.IsLock)
                    {
                        GoOrder3.GetComponent<Image>().color = ColorLock;
                    }
                    else
                    {
                        GoOrder3.GetComponent<Image>().color = ColorNormal;
                    }
                    break;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
