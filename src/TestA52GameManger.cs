/*
 * On the TestA52GameManger_Demonstrate notification, hides both panels and every Line-tagged
 * object. It then activates each GoDemonstrates entry in array order, 2.5 seconds apart, and posts
 * WinTheGame after the last wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA52GameManger : MonoBehaviour
{
    #region variable

    public GameObject[] GoDemonstrates;
    public GameObject DragLine;

    public GameObject PanelLeftGroup;
    public GameObject PanelRightGroup;

    #endregion

    #region lifecycle of unity

    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA52GameManger_Demonstrate");
    }

    void TestA52GameManger_Demonstrate()
    {
        StartCoroutine(Start_Demostrate());
    }

    // 先看到一个动画
    IEnumerator Start_Demostrate()
    {
        PanelLeftGroup.SetActive(false);
        PanelRightGroup.SetActive(false);

        // 把线全部关闭，后面打开之前的线的时候，再打开
        GameObject[] GoLines = GameObject.FindGameObjectsWithTag("Line");
        foreach(GameObject go in GoLines)
        {
            go.SetActive(false);
        }

        // The wait follows every activation, the last included, so with three entries WinTheGame
        // comes 7.5 seconds after the start.
        foreach (GameObject go in GoDemonstrates)
        {
            go.SetActive(true);
            // 这里填写的是动画的时间
            yield return new WaitForSeconds(2.5f);
        }

        NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion
}
