/*
 * Shows a loading screen that asks for an ad load through a notification and then moves to
 * nextScene after a 2.2-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Loading : MonoBehaviour
{

    public string         nextScene; // 跳轉場景的名稱.
    public string SendLoadMethodName = "AdmobInterstitial_Load";//广告加载程序请求方法名
    // Use this for initialization
    void Start()
    {
        if (!string.IsNullOrEmpty(SendLoadMethodName))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, SendLoadMethodName);//广告接收发送广告方法
        }
        UI_Loading_LoadFinish();
    }

    void Awake()
    {
        // Registered in Awake, before Start posts, so a UI_Loading_LoadFinish notification also
        // starts the delay; each call starts its own coroutine.
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Loading_LoadFinish");    //广告接收载入侦听
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SushiGround()
    {
    }
    public void UI_Loading_LoadFinish()
    {
        StartCoroutine(Delay2Seconds());
    }
    // 設定延遲2.2秒執行.
    public IEnumerator Delay2Seconds()
    {
        yield return new WaitForSeconds(2.2f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
    }
}
