/*
 * Backs the info panel: Start gets the current Android activity through UnityPlayer, and the email
 * and rate buttons call methods on that activity by name. Back closes the panel and undoes
 * UI_Home's pause and button lock.
 */
using UnityEngine;

public class UI_Info : MonoBehaviour {
    public GameObject btnInfo;
    public GameObject btnSetting;
    public GameObject btnMore;
    public AudioClip clip;

    AndroidJavaObject ajc;
    // Use this for initialization
    void Start () {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void SendEmail()
    {
        // Calls a Java method named SendEmail on the activity with one string argument, so the
        // activity must define it.
        ajc.Call("SendEmail", "contact@mail.example");
    }

    /// <summary>
    /// "RateUs"按钮事件
    /// </summary>
    public void RateUs()
    {
        //跳转到应用商店
        ajc.Call("RateUs", "", "YOUR_APP_PACKAGE_ID");  
    }

    public void Back()
    {
        SoundManager.instance.PlaySingle(clip);
        // Restores the normal game time stopped by UI_Home.
        Time.timeScale = 1;
        base.GetComponentInChildren<Canvas>().enabled = false;
        btnInfo.GetComponent<UnityEngine.UI.Button>().enabled = true;
        btnSetting.GetComponent<UnityEngine.UI.Button>().enabled = true;
        btnMore.GetComponent<UnityEngine.UI.Button>().enabled = true;
    }
}
