/*
 * End screen that shows the current character's sprite and, on Replay, resets the time scale and
 * returns to Home.
 */
using UnityEngine;

public class UI_WinTimesUp : MonoBehaviour {

#region 界面欄位
    string ReplaySceneName = "Home";

    public Sprite[] spr;
    public GameObject imgCharactor;
    public AudioClip clipClick;
#endregion

  

    // Use this for initialization
    void Start () {
        // CurrentCharactorIndex must be a valid index into spr.
        imgCharactor.GetComponent<UnityEngine.UI.Image>().sprite = spr[GameData2.CurrentCharactorIndex];
    }
	
	
	void Update () {
		
	}
    public void Replay()
    {
        Time.timeScale = 1;
        SoundManager.instance.PlaySingle(clipClick);
        UnityEngine.SceneManagement.SceneManager.LoadScene(ReplaySceneName);
    }
}
