/*
 * Counts puzzle pieces that are both placed and correctly rotated, and ends the round. Each
 * TestA53GameManager_Check notification carries a piece GameObject, and six qualifying checks post
 * WinTheGame. A GameManagerA11_LookAtAnswer notification swaps the play pad and pieces for the
 * answer view.
 */
using UnityEngine;

public class TestA53GameManager : MonoBehaviour
{
    public GameObject ParticleCelebrate;
    public AudioClip ClipVoice;
    public AudioClip ClipSound;

    public GameObject GoPlayPad;
    public GameObject GoAnswer;
    public GameObject GoPieces;
    /// <summary>
    /// Raised only by notifications whose piece has both flags set on arrival; a piece posts once
    /// when it lands and again when its rotation matches.
    /// </summary>
    private int count = 0;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA53GameManager_Check");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    void GameManagerA11_LookAtAnswer()
    {
        GoPlayPad.SetActive(false);
        GoAnswer.SetActive(true);
        GoPieces.SetActive(false);
    }

    // 该方法被当作观察者注册在关键字 TestA53GameManager_Check 上
    void TestA53GameManager_Check(Notification noti)
    {
        Debug.Log("TestA53GameManager_Check");

        // 取出数据: 目标物体
        GameObject go = (GameObject)noti.data;

        // 条件1 和 条件2 同时满足，拼图数量加1
        if (go.GetComponent<TestA53T>().Condition1Meeted && go.GetComponent<TestA53TRotation>().Condition2Meeted)
        {
            count += 1;
        }
        Debug.Log("count:" + count);

        // 胜利判断
        if (count >= 6)
        {
            Debug.Log("完成 拼图");

            // 发出 WinTheGame 通知
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }
    }

    // Update is called once per frame
    void Update()
    {
    }


}
