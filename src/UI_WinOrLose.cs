/*
 * Runs the end-of-round board. Either "WinOrLose_Lose" or "WinOrLose_Result" starts BoardRefresh,
 * which scores coins from stars (2 each) and from time left (0 to 4). At 5 or more coins it titles
 * the round "Complete" and unlocks the next level. It then animates the stars, coin count and time
 * countdown, shows the buttons and adds the coins to the saved total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_WinOrLose : MonoBehaviour {

    public GameObject txt_Title;
    public GameObject txt_CoinTotal;
    public GameObject txt_TimeTotal;
    public GameObject img_Star1;
    public GameObject img_Star2;
    public GameObject img_Star3;
    public GameObject img_Coin;
    public GameObject img_Time;
    public GameObject img_CoinPlus;
    public GameObject img_TimePlus;
    public GameObject btn_Forward;
    public GameObject btn_Replay;
    public GameObject btn_Home;
    public Sprite[] sprites;
    public AudioClip successClip;
    public AudioClip clipCounting;
    public AudioClip clipCoins;
    public AudioClip clipShining;
    public AudioClip clip;
    public AudioClip clipWin;
    public AudioClip clipLose;

    /// <summary>
    /// Records which notification arrived. Only the Result path can show the Forward button.
    /// </summary>
    bool win = false;
    // Use this for initialization
    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "WinOrLose_Lose");
        NotificationCenter.DefaultCenter().AddObserver(this, "WinOrLose_Result");
        
        
    }
    #region 失败
    public void  WinOrLose_Lose() {
        btn_Forward.GetComponent<Image>().enabled = false;
        win = false;
        GetComponent<Canvas>().enabled = true;
        // BoardRefresh overwrites this title with "Complete" or "Lose".
        txt_Title.GetComponent<Text>().text = "Time Out";
        txt_Title.GetComponent<Text>().color = Color.red;
        txt_TimeTotal.GetComponent<Text>().text = Mathf.FloorToInt((GameData.SecondsThisRound - GameData2.SecondsPassed)).ToString();
        StartCoroutine(BoardRefresh());
    }
    #endregion
    #region 胜利
    public void WinOrLose_Result() {
        btn_Forward.GetComponent<Image>().enabled = false;
        win = true;
        // The stars of the served rolls, from their placement and fry level.
        GameData.CalculateStars(GameData.FriedType.HaveFried);
        // The Lose path does not recompute stars, so its board uses whatever StarsTotal already
        // holds.
        StartCoroutine(BoardRefresh());


    }
    #endregion
    // Update is called once per frame
    void Update() {

    }
    public IEnumerator BoardRefresh() {

        // GetComponentInChildren checks this object first, so this is the same Canvas that the
        // Lose path enables.
        GetComponentInChildren<Canvas>().enabled = true;
        txt_TimeTotal.GetComponent<Text>().text = Mathf.FloorToInt((GameData.SecondsThisRound - GameData2.SecondsPassed)).ToString();
        SoundManager.instance.PlaySingle(clip);
        int coinsPlus = 0;
        int coinsByStars = CalculateCoinsByStars();
        int coinsByTime = CaculateCoinsByTime();
        // The pass mark is 5 coins. For example, 2 stars (4 coins) plus 1 time coin passes. With 0
        // stars the board can reach at most 4, so it fails.
        if (coinsByTime + coinsByStars >= 5) {
            txt_Title.GetComponent<Text>().text = "Complete";
            txt_Title.GetComponent<Text>().color = Color.white;
            // The level is unlocked before any animation, so it stays unlocked even if the scene
            // is left mid-animation.
            GameData.UnlockNextLevel(GameData.RestaurantIndex, GameData.CurrentOrderID, GameData.StarsTotal);
        } else {
            txt_Title.GetComponent<Text>().text = "Lose";
            txt_Title.GetComponent<Text>().color = Color.red;
        }
        /*每得到一颗星 都应该有一个呈现效果 而不是一下得到*/
        if (GameData.StarsTotal >= 1) {
            yield return new WaitForSeconds(0.3f);
            SoundManager.instance.PlaySingle(clipShining);
            // sprites needs at least two entries; index 1 is the lit star.
            img_Star1.GetComponent<Image>().sprite = sprites[1];
        }

        if (GameData.StarsTotal >= 2) {
            yield return new WaitForSeconds(0.3f);
            SoundManager.instance.PlaySingle(clipShining);
            img_Star2.GetComponent<Image>().sprite = sprites[1];
        }
        if (GameData.StarsTotal >= 3) {
            yield return new WaitForSeconds(0.3f);
            SoundManager.instance.PlaySingle(clipShining);
            img_Star3.GetComponent<Image>().sprite = sprites[1];
        }

        SoundManager.instance.PlaySingle(clipCoins);
        // The range is inclusive. With 2 stars the count shows 0 to 4, five steps of 0.05 seconds
        // each.
        for (int i = coinsPlus; i <= coinsPlus + coinsByStars; i++) {
            txt_CoinTotal.GetComponent<Text>().text = i.ToString();
            yield return new WaitForSeconds(0.05f);
        }

        coinsPlus += coinsByStars;
        // 胜利积到时间球
        int time = (int)(GameData.SecondsThisRound - GameData2.SecondsPassed);
        // The wait is shorter than a frame, so about one number shows per frame. A negative time
        // skips the loop.
        for (int i = time; i >= 0; i--) {
            txt_TimeTotal.GetComponent<Text>().text = i.ToString();
            yield return new WaitForSeconds(0.002f);
        }



        SoundManager.instance.PlaySingle(clipCoins);
        // The count continues from the star coins, for example 4 then 5 for one time coin.
        for (int i = coinsPlus; i <= coinsPlus + coinsByTime; i++) {
            txt_CoinTotal.GetComponent<Text>().text = i.ToString();
            yield return new WaitForSeconds(0.05f);
        }
        coinsPlus += coinsByTime;
        //  音效 胜利失败
        if (coinsByTime + coinsByStars >= 5) {
            SoundManager.instance.PlaySingle(clipWin);
        } else {
            SoundManager.instance.PlaySingle(clipLose);
        }

        // Below the pass mark only Replay is shown; a passed win only highlights Forward, with
        // Replay left as it was.
        if (win && coinsByTime + coinsByStars >= 5) {
            btn_Replay.GetComponent<ZoomInOut>().enabled = false;
            btn_Forward.GetComponent<Image>().enabled = true;
            btn_Forward.GetComponent<ZoomInOut>().enabled = true;
        } else {
            btn_Forward.GetComponent<Image>().enabled = false;
            btn_Replay.GetComponent<Image>().enabled = true;
            btn_Replay.GetComponent<ZoomInOut>().enabled = true;
        }

        btn_Home.GetComponent<Image>().enabled = true;
        //接收胜利奖励
        int coins = GameData.GetCoins();
        coins += coinsPlus;
        GameData.SetCoins(coins);
        yield return 0;
    }
    #region 玩家每局能够获得的金币数
    public int CaculateCoinsByTime() {
        int coins = 0;
        // The fraction of the round's time used. For example, 0.55 gives 3 coins and 0.9 gives 1.
        var percent = (GameData2.SecondsPassed / GameData.SecondsThisRound);
        if (percent < 0.5) {
            coins = 4;
        } else if (0.5 <= percent && percent < 0.6) {
            coins = 3;
        } else if (0.6 <= percent && percent < 0.8) {
            coins = 2;
        } else if (0.8 <= percent && percent < 1) {
            coins = 1;
        } else if (1 <= percent) {
            coins = 0;
        }
        return coins;
    }
    public int CalculateCoinsByStars() {
        /* 因为目标是要集齐五个点 一颗星已经是2个点 */
        return GameData.StarsTotal * 2;

    }
    #endregion
    #region 按钮监听
    public void Replay() {
        SoundManager.instance.PlaySingle(clip);
       
        // Replay reloads "WaterBasinAll", while Forward and Home both load "Home".
        SceneManager.LoadScene("WaterBasinAll");

    }

    public void Forward() {
        SoundManager.instance.PlaySingle(clip);
        SceneManager.LoadScene("Home");

    }

    public void Home() {
        SoundManager.instance.PlaySingle(clip);
        SceneManager.LoadScene("Home");

    }
    #endregion
}
