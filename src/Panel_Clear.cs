/*
 * Fills the level-clear panel and animates its stars. ShowNew stores the run's results and starts
 * ReportNew, which saves a higher score as the new best, writes the text fields from the run and
 * from GameData2 counters, plays each child particle system, and reveals stars one by one before
 * showing the new-record marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Panel_Clear : MonoBehaviour
{

    public GameObject GoNewReocord;
    public Image Star1;
    public Image Star2;
    public Image Star3;
    public Text TextTime;
    public Text TextBest;
    public Text TextCoin;
    public Text TextScore;
    public Text TextPotionAddTime;
    public Text TextAnswer;
    public GameObject GoParticle;

    private int m_Score;
    private float m_RemainingTime;
    private int m_Coin;
    private int m_Stars;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //回到主页
    public void Panel_Clear_Home()
    {
        SceneManager.LoadScene("Home");
    }
    //回到IQ测试
    public void Panel_Clear_Replay()
    {
        SceneManager.LoadScene("IQTest Level Select");
    }

    /// <summary>
    /// Call this on an active panel, since StartCoroutine does not start on an inactive GameObject.
    /// </summary>
    public void ShowNew(int Score, float RemainingTime, int Coin, int Stars)
    {
        m_Score = Score;
        m_RemainingTime = RemainingTime;
        m_Coin = Coin;
        m_Stars = Stars;
        StartCoroutine(ReportNew());

    }

    IEnumerator ReportNew()
    {
        int best_score = GameData2.GetBestScore();
        int _coin = GameData2.GetCoins();
        bool isnew = false;
        if (m_Score > best_score)
        {
            GameData2.SetBestScore(m_Score);
            best_score = GameData2.GetBestScore();
            isnew = true;
        }
        TextScore.text = m_Score.ToString();
        TextBest.text = best_score.ToString();
        // Minutes and seconds come from the whole-second part: 125.7 becomes 125, giving 02 and
        // 05, shown as 02:05; each format item pads to two digits.
        TextTime.text = string.Format("{00:00}", (int)m_RemainingTime / 60) + ":" + string.Format("{00:00}", (int)m_RemainingTime % 60);

        TextCoin.text = _coin.ToString();

        TextPotionAddTime.text = GameData2.GetPotionNumber().ToString();
        TextAnswer.text = GameData2.GetAnswerNumber().ToString();
        foreach (ParticleSystem effect in this.GoParticle.GetComponentsInChildren<ParticleSystem>())
        {
            effect.Play();
        }

        // Stars are hidden first, then shown at 0.8 s steps; with m_Stars 2, Star1 appears at 0.8
        // s and Star2 at 1.6 s while Star3 stays hidden.
        Star1.enabled = false;
        Star2.enabled = false;
        Star3.enabled = false;

        yield return new WaitForSeconds(0.8f);

        if (m_Stars > 0)
        {
            Star1.enabled = true;
        }

        yield return new WaitForSeconds(0.8f);

        if (m_Stars > 1)
        {
            Star2.enabled = true;
        }

        yield return new WaitForSeconds(0.8f);

        if (m_Stars > 2)
        {
            Star3.enabled = true;
        }


        yield return new WaitForSeconds(0.5f);
        // Runs 2.9 s after the coroutine starts, and also hides the marker when no record was set.
        GoNewReocord.SetActive(isnew);
    }
}
