/*
 * Decides the outcome of the matching quiz. On start it registers for two notifications, plays the
 * intro clip and shows GoFomular after two seconds. A finish notification carrying the filled box
 * decides the result: TestA43Answer1 posts WinTheGame, and any other box plays the wrong clip and
 * reloads scene Test_A_4_3 two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestA43GameManager : MonoBehaviour
{
    #region variable

    public GameObject Test43BG;
    public GameObject AnswerBG;
	public GameObject GoFomular;
    public AudioClip ClipIntro;
    public AudioClip ClipWrong;

    #endregion

    #region lifecycle of unity

    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA43GameManager_Finish");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
		StartCoroutine (Start_Delay(2.0f));
    }

    IEnumerator Start_Delay(float Seconds)
    {
        SoundManager.instance.PlayChannel2(ClipIntro);
        GoFomular.SetActive(false);
        yield return new WaitForSeconds(Seconds);
        GoFomular.SetActive(true);
    }

    // 做题通关
    void TestA43GameManager_Finish(Notification noti)
    {
        Debug.Log("TestA43GameManager_Finish");
        // The data is the box the piece landed in, as posted by TestA43Player after its move.
        GameObject go = (GameObject)noti.data;

        if (go.name == "TestA43Answer1")
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }
        else
        {
            Debug.Log("错误");
            SoundManager.instance.PlayChannel2(ClipWrong);
            StartCoroutine(Start_Reload(2.0f));
        }
    }

    IEnumerator Start_Reload(float Seconds)
    {
        yield return new WaitForSeconds(Seconds);
        // Reloading restarts the scene, bringing back the pieces that TestA43Player destroys after
        // a drop.
        SceneManager.LoadScene("Test_A_4_3");
    }

    /// <summary>
    /// Hides the quiz background and shows the answer background.
    /// </summary>
    void GameManagerA11_LookAtAnswer()
    {
        Test43BG.SetActive(false);
        AnswerBG.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    #endregion
}
