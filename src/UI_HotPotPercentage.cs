/*
 * Fills a boiling progress bar from the shared GameData2.FriedTimePass and posts the MethodName
 * notification once the fill passes 58%. Unlike UI_FriedPercentage, it starts paused. The Init
 * notification resets the delay, the flag, the fill and the shared time, and starts it. Show and
 * Hide toggle its child canvas and the pause flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_HotPotPercentage : MonoBehaviour
{
    public Image maskImage;
    //invoke function name
    public string MethodName = "ButtonBoil_StartRemind";
    private bool pauseCountDown = true;

    /// <summary>
    /// Copy of DelaySecond taken in Start, so each Init can restore the countdown after Update has
    /// used it up.
    /// </summary>
    float _delaySeconds;
    public float DelaySecond = 3;
    bool IsExcuted=false;
    void Start()
    {
        _delaySeconds = DelaySecond;
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_HotPotPercentage_Init");
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_HotPotPercentage_Show");
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_HotPotPercentage_Hide");
        maskImage.fillAmount = 0;
    }

    public void UI_HotPotPercentage_Init()
    {
        DelaySecond = _delaySeconds;
        IsExcuted = false;
        maskImage.fillAmount = 0;
        // Resets the time shared with UI_FriedPercentage, so both bars restart from zero.
        GameData2.FriedTimePass = 0;
        pauseCountDown = false;
    }
    public void UI_HotPotPercentage_Show()
    {
        pauseCountDown = false;
        gameObject.GetComponentInChildren<Canvas>().enabled = true;
       
    }
    public void UI_HotPotPercentage_Hide()
    {
        pauseCountDown = true;
        gameObject.GetComponentInChildren<Canvas>().enabled = false;
    }
    void Update()
    {
        if (pauseCountDown)
            return;
        if (DelaySecond >= 0)
        {
            DelaySecond -= Time.deltaTime;
            return;
        }

        if (maskImage.fillAmount < 1f && maskImage.fillAmount >= 0f)
        {
            //动画开始烧烤
            GameData2.FriedTimePass = GameData2.FriedTimePass + Time.deltaTime;
            maskImage.fillAmount = GameData2.FriedTimePass / GameData2.TotalFriedTime;
            //降温再提示按钮
            if (GameData2.FriedTimePass / GameData2.TotalFriedTime >= .58f)
            {
                // The flag keeps it to one post per Init, even though the threshold stays met on
                // every later frame.
                if (IsExcuted == false)
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
                    IsExcuted = true;
                }
            }
            if (GameData2.FriedTimePass / GameData2.TotalFriedTime >= 1f)
            {
                IsExcuted = false;
            }
        }
    }

}
