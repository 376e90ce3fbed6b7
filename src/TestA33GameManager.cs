/*
 * Drives a balance-scale counting scene through notifications whose names match this class's
 * handler methods. Two seconds after Start, Balance1 appears. The step-finish notifications then
 * reveal Balance2, and after that Balance and the Orange. Each AddOrange notification reveals the
 * next orange sprite on the board and raises count. CheckBalance compares count with 8 to tip the
 * balance and play feedback, then either posts WinTheGame or, when there are too many oranges,
 * reloads the scene. The look-at-answer notification shows the hint sprites and levels the
 * balance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestA33GameManager : MonoBehaviour
{
    public GameObject Balance1;
    public GameObject Balance2;
    public GameObject Balance;
    public GameObject Orange;
    public GameObject[] OrangesOnBoard;

    public AudioClip ClipVoiceWrongKeeptrying;
    public AudioClip ClipVoiceWrong;
    public GameObject[] ObjectsPeekAnswer;

    /// <summary>
    /// Number of oranges added so far, and also the index of the next OrangesOnBoard slot to
    /// reveal; a scene reload starts it again at 0.
    /// </summary>
    private int count = 0;
  
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA33GameManager_FinishStep1");
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA33GameManager_FinishStep2");
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA33GameManager_AddOrange");
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA33GameManager_CheckBalance");

        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
        StartCoroutine(Start_Delay(2));
        
   
    }

    IEnumerator Start_Delay(float Seconds)
    {
        yield return new WaitForSeconds(Seconds);
        Balance1.SetActive(true);
    }

    void GameManagerA11_LookAtAnswer()
    {
        foreach (var v in ObjectsPeekAnswer)
        {
            v.GetComponent<SpriteRenderer>().enabled = true;
        }
        Balance.GetComponent<Animator>().SetTrigger("Middle");
    }
    void TestA33GameManager_FinishStep1()
    {
        Balance2.SetActive(true);
    }

    void TestA33GameManager_FinishStep2()
    {
        Balance.SetActive(true);
        Orange.SetActive(true);
    }


    void TestA33GameManager_CheckBalance()
    {
        // Only exactly 8 wins. With 9 the balance tips right and the scene reloads after 1.5 s.
        // With 5 it tips left, nothing reloads, and the player can keep adding oranges.
        if (count > 8)
        {
            Balance.GetComponent<Animator>().SetTrigger("Right");
            SoundManager.instance.PlayChannel2(ClipVoiceWrongKeeptrying);
            StartCoroutine(ReloadScene(1.5f));
            Debug.Log("错的声音");

        }
        else if (count < 8)
        {
            Balance.GetComponent<Animator>().SetTrigger("Left");
            SoundManager.instance.PlayChannel2(ClipVoiceWrong);
            Debug.Log("错的声音");

        }
        else if (count == 8)
        {

            Balance.GetComponent<Animator>().SetTrigger("Middle");
            Debug.Log("对的声音");
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }


    }

    IEnumerator ReloadScene(float Seconds)
    {
        yield return new WaitForSeconds(Seconds);
        SceneManager.LoadScene("Test_A_3_3");


    }
    void TestA33GameManager_AddOrange()
    {

        // After three oranges, slots 0 to 2 are visible and count is 3, so the fourth orange
        // reveals slot 3.
        OrangesOnBoard[count].GetComponent<SpriteRenderer>().enabled = true;
        count++;

    }
    // Update is called once per frame
    void Update()
    {

    }
}
