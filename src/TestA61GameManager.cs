/*
 * Runs a find-the-pairs round over objects tagged InteractObject. Their sprites are hidden for two
 * seconds at start. The round is won when posted GameManagerA11_Right names contain all four
 * TargetName strings. A GameManagerA11_LookAtAnswer notification instead shows only the answer
 * items and posts WinTheGame after 0.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA61GameManager : MonoBehaviour
{

    public string TargetName1;
    public string TargetName2;
    public string TargetName3;
    public string TargetName4;

    private bool AppleFound = false;
    private bool ToyCarFound = false;
    private bool FlowerFound = false;
    private bool BellFound = false;

    // Use this for initialization
    void Awake()
    {
        // Registering in Awake puts the observers in place before any Start in the loaded scene
        // runs.
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_Right");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    void Start()
    {
        StartCoroutine(Delay_Start());
    }

    // 游戏开始之前的准备
    IEnumerator Delay_Start()
    {
        // 找到所有物体
        GameObject[] gos = GameObject.FindGameObjectsWithTag("InteractObject");

        // 先把 所有物体 hide 掉
        foreach (GameObject go in gos)
        {
            go.GetComponent<SpriteRenderer>().enabled = false;
        }

        // Collects the objects once, so anything tagged later is not shown again.
        yield return new WaitForSeconds(2.0f);

        // 使每个物体 show 出来
        foreach (GameObject go in gos)
        {
            go.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void GameManagerA11_LookAtAnswer()
    {
        StartCoroutine(StartLookAtAnswer());
    }

    // 展示答案
    IEnumerator StartLookAtAnswer()
    {
        // 找到所有物体
        GameObject[] gos = GameObject.FindGameObjectsWithTag("InteractObject");

        // 找出那个 IsAnser == true 的物体，显示
        foreach (GameObject go in gos)
        {
            if (go.GetComponent<TestA61Item>().IsAnswer)
            {
                go.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                go.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // The short pause keeps the revealed answers on screen before WinTheGame is posted.
        yield return new WaitForSeconds(0.8f);

        // 通过游戏
        NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
    }


    void GameManagerA11_Right(Notification noti)
    {
        string str = (string)noti.data;
        // The name is lower-cased, but Contains stays case-sensitive, so TargetName values must be
        // lower case. For example, "Flower_2" becomes "flower_2" and matches "flower". Names 1 and
        // 2 are exclusive: a name containing both sets only AppleFound.
        if (str.ToLower().Contains(TargetName1))
        {
            AppleFound = true;
        }
        else if (str.ToLower().Contains(TargetName2))
        {
            ToyCarFound = true;
        }

        if (str.ToLower().Contains(TargetName3))
        {
            FlowerFound = true;
        }

        if (str.ToLower().Contains(TargetName4))
        {
            BellFound = true;
        }

        // Flags are never reset, so WinTheGame posts on the Right notification that completes the
        // set and on any later one.
        if (AppleFound && ToyCarFound && FlowerFound && BellFound)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
