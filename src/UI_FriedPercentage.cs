/*
 * Fills a frying progress bar from the shared GameData2.FriedTimePass against
 * GameData2.TotalFriedTime, after an optional start delay. The sprite changes at 30% and 70%, and
 * throughout the middle band it posts the notification named by MethodName every frame. On
 * reaching the total, it posts notifications that hide itself and the countdown and show the
 * next-step control. Show and Hide notifications toggle its child canvas and the pause flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_FriedPercentage : MonoBehaviour
{
    public Image maskImage;
    public Sprite[] SpritePercentage;
    public string MethodName;

    /// <summary>
    /// Starts unpaused, so the delay and fill begin as soon as the object is active.
    /// </summary>
    private bool pauseCountDown = false;
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_FriedPercentage_Show");
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_FriedPercentage_Hide");
        maskImage.fillAmount = 0;
    }

    public void UI_FriedPercentage_Show()
    {
        pauseCountDown = false;
        gameObject.GetComponentInChildren<Canvas>().enabled = true;
    }
    public void UI_FriedPercentage_Hide()
    {
        pauseCountDown = true;
        gameObject.GetComponentInChildren<Canvas>().enabled = false;
    }
    public float DelaySecond = 0;
    void Update()
    {
        if (pauseCountDown) {
            return;
        }
        // Counts down while the delay is not negative, so even a delay of 0 holds the fill back
        // for one frame.
        if (DelaySecond >= 0) {
            DelaySecond -= Time.deltaTime;
            return;
        }
        if (maskImage.fillAmount < 1f && maskImage.fillAmount >= 0f)
        {
            //动画开始烧烤
            GameData2.FriedTimePass = GameData2.FriedTimePass + Time.deltaTime;
            maskImage.fillAmount = GameData2.FriedTimePass / GameData2.TotalFriedTime;
            // With a total of 10 seconds and 5 passed, the ratio is 0.5, so sprite entry 1 is
            // shown and MethodName is posted.
            if (GameData2.FriedTimePass / GameData2.TotalFriedTime < 0.3f && GameData2.FriedTimePass / GameData2.TotalFriedTime >= 0f)
            {
                maskImage.sprite = SpritePercentage[0];
            }
            if (GameData2.FriedTimePass / GameData2.TotalFriedTime < 0.7f && GameData2.FriedTimePass / GameData2.TotalFriedTime >= 0.3f)
            {
                maskImage.sprite = SpritePercentage[1];
                //抖动方法
                NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
            }
            if (GameData2.FriedTimePass / GameData2.TotalFriedTime < 1f && GameData2.FriedTimePass / GameData2.TotalFriedTime >= 0.7f)
            {
                maskImage.sprite = SpritePercentage[2];
            }
            // Its own Hide notification pauses this script; FriedTimePass is not reset here.
            if (GameData2.FriedTimePass / GameData2.TotalFriedTime >= 1f)
            {
                //隐藏百分比
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_FriedPercentage_Hide");

                NotificationCenter.DefaultCenter().PostNotification(this, "UI_CountDown_Hide");
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Next_Show");
            }
        }
    }

}
