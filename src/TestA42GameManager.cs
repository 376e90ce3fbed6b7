/*
 * Runs a shelf memory scene. After 30 seconds, Start_Hide hides every Finish-tagged sprite one by
 * one and then shows every Player-tagged sprite. Each TestA42GameManager_Right notification
 * carries a bool telling whether one placement was correct. Once six placements have arrived, six
 * correct ones post WinTheGame. Otherwise the correct shelf is shown, the error voice plays, and
 * the scene reloads two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestA42GameManager : MonoBehaviour
{
    public GameObject RightShelf;
    public GameObject LeftShelf;
    public GameObject Timer;

    public AudioClip ClipVoiceIntro;
    public AudioClip ClipVoiceError;
    /// <summary>
    /// Count totals placements of any kind; RightCount counts only those whose payload was true.
    /// </summary>
    int Count;
    int RightCount;
    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA42GameManager_Right");

        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
        StartCoroutine(Start_Hide());

    }

    IEnumerator Start_Hide()
    {
        yield return new WaitForSeconds(30);

        var objs = GameObject.FindGameObjectsWithTag("Finish");
        foreach (var v in objs)
        {
            v.GetComponent<SpriteRenderer>().enabled = false;
            yield return new WaitForSeconds(0.4f);
        }


        var objs1 = GameObject.FindGameObjectsWithTag("Player");
        foreach (var v in objs1)
        {
            v.GetComponent<SpriteRenderer>().enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
    }

    void GameManagerA11_LookAtAnswer()
    {
        RightShelf.SetActive(true);
    }

    void TestA42GameManager_Right(Notification noti)
    {

        var IsRight = (bool)noti.data;
        Count++;

        if (IsRight)
        {
            RightCount++;

            Debug.Log("Count" + Count);
            Debug.Log("RightCount" + RightCount);
        }
        if (Count >= 6)
        { //判定

            // For example, 5 right and 1 wrong give Count 6 and RightCount 5, so the scene
            // reloads. The check runs again on every notification from the sixth on.
            if (RightCount >= 6)
            {
                Debug.Log("正确");
                NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
            }
            else
            {
                Debug.Log("错误");
                RightShelf.SetActive(true);
                Debug.Log("三秒钟进入下一步");
                StartCoroutine(Start_Reload());
            }


        }

    }

    IEnumerator Start_Reload()
    {
     
        SoundManager.instance.PlayChannel2(ClipVoiceError);
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("Test_A_4_2");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
