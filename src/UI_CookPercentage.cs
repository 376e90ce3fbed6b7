/*
 * Runs one timed cooking step at a time and scores how many cook notifications arrive against a
 * per-step target. Each "UI_CookPercentage_UpdateCook" notification counts a click. The first
 * click wakes the hidden timer, and every click updates the stars and bar from clicks divided by
 * CooksTimes[step]. Update runs the clock while unpaused. Once Seconds[step] is exceeded, it hides
 * the canvas, posts next-step notifications, scores the step, then advances and clears the
 * counters. A separate "UI_CookPercentage_UpdateScore" notification totals the step scores into
 * GameData2.Piece2Score and asks the hearts to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_CookPercentage : MonoBehaviour
{
    /// <summary>
    /// Seconds and CooksTimes are indexed by CurrentCookStep, which runs 1 to 3, so index 0 of each
    /// is never read.
    /// </summary>
    public float[] Seconds;    
    public float[] CooksTimes; 
    public GameObject GameExpression;
    public GameObject TimeBarMask;
    public GameObject GoStar1;
    public GameObject GoStar2;
    public GameObject GoStar3;

    public Sprite[] SpritesStar1;
    public Sprite[] SpritesStar2;
    public Sprite[] SpritesStar3;

    /// <summary>
    /// Step index from 1 to 3; it picks the limits from Seconds and CooksTimes and the slot in
    /// StepsScores, and is incremented only after scoring.
    /// </summary>
    int CurrentCookStep = 1;
    /// <summary>
    /// 已经计时的秒数
    /// </summary>
    float CurrentSecondPassed = 0f;
    /// <summary>
    /// 已经点击的次数
    /// </summary>
    int CurrentCookTimes = 0;

    void Awake() {
        //监听改变Cook
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_CookPercentage_UpdateCook");
        //监听改变Scroe
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_CookPercentage_UpdateScore");
    }


    /// <summary>
    /// One slot per step; slot 0 stays 0, so the total is the sum of the scores for steps 1 to 3,
    /// between 3 and 9 once all steps are scored.
    /// </summary>
    int[] StepsScores = new int[4];
    void UI_CookPercentage_UpdateScore() {
        int TotalCount = 0;
        for (int i = 0; i < StepsScores.Length; i++) {
            TotalCount += StepsScores[i];
        }
        // Totals of 7 or more give 5, 6 gives 4, 5 gives 3, 4 gives 2, and anything lower gives 1;
        // e.g. steps scored 3, 3 and 1 sum to 7 for a piece score of 5.
        if (TotalCount >= 7) {
            GameData2.Piece2Score = 5;
        } else if (TotalCount > 5 && TotalCount < 7) {
            GameData2.Piece2Score = 4;
        } else if (TotalCount > 4 && TotalCount <= 5) {
            GameData2.Piece2Score = 3;
        } else if (TotalCount > 3 && TotalCount <= 4) {
            GameData2.Piece2Score = 2;
        } else {
            GameData2.Piece2Score = 1;
        }
        // Posted after Piece2Score is written so UI_Heart reads the new value.
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
    }

    /// <summary>
    /// 点击饼心，开始烹饪，并且计算点击的次数生产相应的星级
    /// </summary>
    void UI_CookPercentage_UpdateCook()
    {
        // The canvas is hidden at the end of each step, so the first click of a new step shows it
        // again and releases the timer in Update.
        if (!gameObject.GetComponentInChildren<Canvas>().enabled )
        {
            gameObject.GetComponentInChildren<Canvas>().enabled = true;
            pause = false;
        }

        //烹饪次数 +1
        CurrentCookTimes++;
        // CooksTimes is float, so this divides in floating point; e.g. 5 clicks against a target
        // of 10 gives 0.5, the middle band.
        float ratio = CurrentCookTimes / CooksTimes[CurrentCookStep];
        // The bands match CalculateScore. Above 0.84 gives star 1 sprite index 2, below 0.4 gives
        // star 2 index 2, and in between gives star 3 index 2; the other stars get index 1.
        if (ratio > 0.84f)
        {
            GoStar1.GetComponent<Image>().sprite = SpritesStar1[2];
            GoStar2.GetComponent<Image>().sprite = SpritesStar2[1];
            GoStar3.GetComponent<Image>().sprite = SpritesStar3[1];
        }
        else if (ratio < 0.4f)
        {
            GoStar1.GetComponent<Image>().sprite = SpritesStar1[1];
            GoStar2.GetComponent<Image>().sprite = SpritesStar2[2];
            GoStar3.GetComponent<Image>().sprite = SpritesStar3[1];
        }
        else
        {
            GoStar1.GetComponent<Image>().sprite = SpritesStar1[1];
            GoStar2.GetComponent<Image>().sprite = SpritesStar2[1];
            GoStar3.GetComponent<Image>().sprite = SpritesStar3[2];
        }
        // The bar fills with the click ratio, so it is full at the target click count.
        TimeBarMask.GetComponent<Image>().fillAmount = ratio;
    }
    /// <summary>
    /// Starts paused; only UpdateCook unpauses it, and only the step timeout pauses it again.
    /// </summary>
    bool pause = true;
    void Update()
    {
        if (pause) {
            return;
        }
        //开始计时倒计时
        CurrentSecondPassed += Time.deltaTime;
        // The step ends once the accumulated time strictly exceeds the step's limit, counted from
        // the first click.
        if (CurrentSecondPassed > Seconds[CurrentCookStep])
        {
            pause = true;
            //销毁借来的馅
            GameObject gameObjectPancakeTuner = GameObject.Find("PancakeTuner");
            // Removes the object named "PancakeTuner", found anywhere in the scene, when the step
            // ends.
            Destroy(gameObjectPancakeTuner);

            gameObject.GetComponentInChildren<Canvas>().enabled = false;
            //跳转到下一烹饪步骤（倒计时）
            if (CurrentCookStep == 1)
			{
                NotificationCenter.DefaultCenter().PostNotification(this, "CookManger_Step5");
            }
            else if (CurrentCookStep == 2)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "CookManger_Step7");
            }
            else if (CurrentCookStep == 3)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "CookManger_Step9");
            }
            // Posted for every step, after the step-specific notification.
            NotificationCenter.DefaultCenter().PostNotification(this, "CookingFood_ChangeSprite");
            // Must run before the increment and reset below, because it reads the current step and
            // this step's click count.
            CalculateScore();
            CurrentCookStep++;
            //置零
            CurrentSecondPassed = 0;
            CurrentCookTimes = 0;
        }
    }

    void CalculateScore()
    {
        Debug.Log("CalculateScore()");
        // Uses the same ratio and thresholds as the star display, so the stars shown match the
        // score kept: above 0.84 stores 1, below 0.4 stores 2, otherwise 3.
        float ratio = CurrentCookTimes / CooksTimes[CurrentCookStep];
        if (ratio > 0.84f)
        {
            StepsScores[CurrentCookStep] = 1;
        }
        else if (ratio < 0.4f)
        {
            StepsScores[CurrentCookStep] = 2;
        }
        else
		{
            StepsScores[CurrentCookStep] = 3;
        }
    }
}
