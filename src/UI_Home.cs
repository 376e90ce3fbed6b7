/*
 * Opens the home screen's info, settings and more panels from buttons. Each open method plays the
 * same clip, sets Time.timeScale to 0, enables the panel's child canvas and disables all three
 * home buttons, so only the open panel takes input. UI_Info.Back reverses this by restoring the
 * time scale and re-enabling the buttons.
 */
using UnityEngine;

public class UI_Home : MonoBehaviour {

    /// <summary>
    /// info
    /// </summary>
    public GameObject ui_Info;
    /// <summary>
    /// 设置界面
    /// </summary>
    public GameObject ui_Setting;
    /// <summary>
    /// 其他
    /// </summary>
    public GameObject ui_More;
    
	/// <summary>
	/// btn_info
	/// </summary>
	public GameObject btn_Info;
    /// <summary>
    /// setting
    /// </summary>
    public GameObject btnSetting;
    /// <summary>
    /// btnMore joins btn_Info and btnSetting as the three buttons disabled whenever a panel opens.
    /// </summary>
    public GameObject btnMore;

    /// <summary>
    /// Click sound played by every open method.
    /// </summary>
    public AudioClip clip;

	// Use this for initialization
	void Start () {
	
	}
   
    private void InitMore()
    {
        
    }

    // Update is called once per frame
    void Update () {
	
	}
	
	//----------------Info-----------------
    public void showInfo()
    {
        SoundManager.instance.PlaySingle(clip);
		Time.timeScale = 0;
        ui_Info.GetComponentInChildren<Canvas>().enabled = true;
		btn_Info.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnSetting.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnMore.GetComponent<UnityEngine.UI.Button>().enabled = false;
    }

    /// <summary>
    /// 新增Other里面的btn_Like
    /// </summary>
    public void showLikeUs()
    {
        // Opens the same ui_Info panel as showInfo, with identical effects.
        SoundManager.instance.PlaySingle(clip);
        Time.timeScale = 0;
        ui_Info.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnSetting.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnMore.GetComponent<UnityEngine.UI.Button>().enabled = false;
    }

    //----------------setting--------------
    public void showConfig()
    {
        SoundManager.instance.PlaySingle(clip);
        // A zero time scale halts scaled-time animation and WaitForSeconds until a closing method
        // sets it back.
        Time.timeScale = 0;
        ui_Setting.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnSetting.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnMore.GetComponent<UnityEngine.UI.Button>().enabled = false;
    }

    /// <summary>
    /// 按钮——other
    /// </summary>
    public void showMore()
    {
        SoundManager.instance.PlaySingle(clip);
        Time.timeScale = 0;
        // ui_More needs a Canvas on itself or a child, since the lookup is by
        // GetComponentInChildren.
        ui_More.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnSetting.GetComponent<UnityEngine.UI.Button>().enabled = false;
        btnMore.GetComponent<UnityEngine.UI.Button>().enabled = false;
    }
}
