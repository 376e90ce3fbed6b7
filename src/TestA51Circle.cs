/*
 * Listens for TestA51Circle_Answer, posted by InnerCircleOption with the dropped piece, and for
 * GameManagerA11_LookAtAnswer. A correct piece, or the look-at-answer request, triggers the
 * Animator's Right trigger, hides every Shop-tagged piece that is not an answer, and posts
 * WinTheGame eight seconds later. A wrong piece is destroyed and the wrong clip plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA51Circle : MonoBehaviour
{
    public AudioClip[] ClipVoices;
    public AudioClip ClipWrong;
    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA51Circle_Answer");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    void GameManagerA11_LookAtAnswer()
    {
        Debug.Log("GameManagerA11_LookAtAnswer()");
        gameObject.GetComponent<Animator>().SetTrigger("Right");
        GameObject[] ShopGroup = GameObject.FindGameObjectsWithTag("Shop");

        foreach(GameObject go in ShopGroup)
        {
            // Every Shop-tagged object needs an InnerCircleOption, since its IsAnswer is read
            // directly.
            if(go.GetComponent<InnerCircleOption>().IsAnswer == false)
            {
                go.SetActive(false);
            }
        }

        StartCoroutine(Start_Win());
    }

    void TestA51Circle_Answer(Notification noti)
    {
        Debug.Log("TestA51Circle_Answer(Notification noti)");
        GameObject go = (GameObject)noti.data;
        if(go.GetComponent<InnerCircleOption>().IsAnswer)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Right");
            GameObject[] ShopGroup = GameObject.FindGameObjectsWithTag("Shop");
            foreach (GameObject shop in ShopGroup)
            {
                if (shop.GetComponent<InnerCircleOption>().IsAnswer == false)
                {
                    shop.SetActive(false);
                }
            }

            StartCoroutine(Start_Win());
        }
        else
        {
            // Destroying the wrong piece removes it from later Shop tag searches.
            Destroy(go);
            SoundManager.instance.PlayChannel2(ClipWrong);
            Debug.Log("错误");
        }
    }

    IEnumerator Start_Win()
    {
        // Both win paths share this delay, so WinTheGame arrives eight seconds after the call.
        yield return new WaitForSeconds(8);
        NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
    }

    /// <summary>
    /// Index must lie within ClipVoices.
    /// </summary>
    public void PlaySound(int Index)
    {
        SoundManager.instance.PlayChannel2(ClipVoices[Index]);
    }

    public void Finish()
    {
        Debug.Log("完成Finish()");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
