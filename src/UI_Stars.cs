using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stars shown while an ingredient is dragged over the burger or sandwich: DragIngrediant(2)
/// posts the stars its distance to the mark earns, and hides them on a drop or a return.
/// </summary>
public class UI_Stars : MonoBehaviour
{

    public GameObject StarCanvas;
    public Image[] Stars;
    void Awake()
    {
        //监听显示和隐藏星星事件
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Stars_UpdateStar");
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Stars_HideCanvas");
    }
    // The first stars up to the count are lit, the rest are off.
    void UI_Stars_UpdateStar(Notification noti)
    {
        StarCanvas.SetActive(true);
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].enabled = i < (int)noti.data;
        }
    }
    void UI_Stars_HideCanvas()
    {
        StarCanvas.SetActive(false);
    }
}
