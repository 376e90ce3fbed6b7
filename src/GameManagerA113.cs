/*
 * Runs a three-stage matching game. After a 1.5-second delay only stage 1 is shown. Each match
 * notification destroys the wrong candidates for the matched code and adds one to a single
 * counter. Two matches in stage 1, or three in stages 2 and 3, start a coroutine. In stages 1 and
 * 2 it moves the board, recolors the camera, resets the counter and swaps stages. After stage 3 it
 * posts WinTheGame. A separate notification shows the answer tips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManagerA113 : MonoBehaviour
{
    public GameObject Stage1;
    public GameObject Stage2;
    public GameObject Stage3;
    public Color Stage2Color;
    public Color Stage3Color;
    public GameObject AnswerTips;
    public GameObject TwoCircleBG;
    /// <summary>
    /// Candidates for stage 1 code A; on an A match every element whose name differs from
    /// CorrectAnswerFrameS1A is destroyed, so only the one with that exact name stays. The other
    /// arrays follow the same rule with their own names.
    /// </summary>
    public GameObject[] S1As;
    public GameObject[] S1Bs;
    public GameObject[] S2As;
    public GameObject[] S2Bs;
    public GameObject[] S2Cs;
    public GameObject[] S3As;
    public GameObject[] S3Bs;
    public GameObject[] S3Cs;
    public GameObject GoBoard;
    public Camera MainCamera;

    public int StageIndex = 1;
    public string CorrectAnswerFrameS1A = "TestA131FlowerS1A2";
    public string CorrectAnswerFrameS1B = "TestA131HeartS1B3";
    public string CorrectAnswerFrameS2A = "TestA131FlowerS2A2";
    public string CorrectAnswerFrameS2B = "TestA131FlowerS2B1";
    public string CorrectAnswerFrameS2C = "TestA131FlowerS2C3";
    public string CorrectAnswerFrameS3A = "TestA131FlowerS3A2";
    public string CorrectAnswerFrameS3B = "TestA131FlowerS3B3";
    public string CorrectAnswerFrameS3C = "TestA131FlowerS3C3";

    /// <summary>
    /// Shared by all three stages; each match handler increments it and the stage-transition
    /// coroutines set it back to zero.
    /// </summary>
    private int StageCorrectCount = 0;
    void Start()
    {
        // Runs as a coroutine, so the observers below are registered right away while the stages
        // stay hidden for 1.5 seconds.
        StartCoroutine(Start_Delay(1.5f));

        // The notification names match the handler method names of this class.
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA113_S1Match");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA113_S2Match");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA113_S3Match");

        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    /// <summary>
    /// Hides all stages first, then after Seconds shows only Stage1, whatever the scene started
    /// with.
    /// </summary>
    IEnumerator Start_Delay(float Seconds)
    {
        Stage1.SetActive(false);
        Stage2.SetActive(false);
        Stage3.SetActive(false);
        yield return new WaitForSeconds(Seconds);
        Stage1.SetActive(true);
        Stage2.SetActive(false);
        Stage3.SetActive(false);
    }

    void GameManagerA113_S1Match(Notification noti)
    {
        // A direct cast: data that is not a string throws InvalidCastException, and null data
        // matches no branch and leaves the count unchanged.
        string code = (string)noti.data;
        if (code == "A")
        {
            foreach (GameObject item in S1As)
            {
                if (item.name != CorrectAnswerFrameS1A)
                {
                    // Unity's Destroy takes effect at the end of the frame, so the object named by
                    // CorrectAnswerFrameS1A remains as the visible answer.
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }
        else if (code == "B")
        {
            foreach (GameObject item in S1Bs)
            {
                if (item.name != CorrectAnswerFrameS1B)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }

        // Stage 1 has two codes, so A then B gives counts 1 and 2 and starts the move; any code
        // other than A or B leaves the count as it was.
        if (StageCorrectCount == 2)
        {
            StartCoroutine(StartMoveToStage2());
        }

    }

    IEnumerator StartMoveToStage2()
    {
        yield return new WaitForSeconds(1);
        GoBoard.GetComponent<Animator>().SetTrigger("MoveToStage2");
        MainCamera.backgroundColor = Stage2Color;
        // The count is reset as the next stage appears, so its first matches count toward it.
        StageCorrectCount = 0;
        // Stage1 stays active for one more second after Stage2 appears, so both are shown while
        // the board moves.
        Stage2.SetActive(true);
        yield return new WaitForSeconds(1);
        Stage1.SetActive(false);
        Debug.Log("触发下一关");
    }

    void GameManagerA113_S2Match(Notification noti)
    {
        string code = (string)noti.data;
        if (code == "A")
        {
            foreach (GameObject item in S2As)
            {
                if (item.name != CorrectAnswerFrameS2A)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }
        else if (code == "B")
        {
            foreach (GameObject item in S2Bs)
            {
                if (item.name != CorrectAnswerFrameS2B)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }
        else if (code == "C")
        {
            foreach (GameObject item in S2Cs)
            {
                if (item.name != CorrectAnswerFrameS2C)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }

        Debug.Log("StageCorrectCount " + StageCorrectCount);

        // Stage 2 has three codes, so the move starts on the third match; the log above shows each
        // step, for example 1, 2, 3.
        if (StageCorrectCount == 3)
        {
            StartCoroutine(StartMoveToStage3());
        }

    }

    IEnumerator StartMoveToStage3()
    {
        yield return new WaitForSeconds(1);
        GoBoard.GetComponent<Animator>().SetTrigger("MoveToStage3");
        MainCamera.backgroundColor = Stage3Color;
        // Reset before Stage3 becomes active, so that stage's matches start counting at zero.
        StageCorrectCount = 0;
        Stage3.SetActive(true);
        yield return new WaitForSeconds(1);
        Stage2.SetActive(false);
        Debug.Log("触发下一关");
    }

    void GameManagerA113_S3Match(Notification noti)
    {
        string code = (string)noti.data;
        if (code == "A")
        {
            foreach (GameObject item in S3As)
            {
                if (item.name != CorrectAnswerFrameS3A)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }
        else if (code == "B")
        {
            foreach (GameObject item in S3Bs)
            {
                if (item.name != CorrectAnswerFrameS3B)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }
        else if (code == "C")
        {
            foreach (GameObject item in S3Cs)
            {
                if (item.name != CorrectAnswerFrameS3C)
                {
                    Destroy(item);
                }
            }
            StageCorrectCount++;
        }

        // On the third stage-3 match the game ends instead of moving on.
        if (StageCorrectCount == 3)
        {
            StartCoroutine(StartFinish());
        }

    }

    IEnumerator StartFinish()
    {
        yield return new WaitForSeconds(1);
        // Posted one second after the last match, so the final match stays visible for that
        // second.
        NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
    }

    /// <summary>
    /// Takes no parameter, unlike the match handlers.
    /// </summary>
    public void GameManagerA11_LookAtAnswer()
    {
        AnswerTips.SetActive(true);
        TwoCircleBG.SetActive(false);
    }
}
