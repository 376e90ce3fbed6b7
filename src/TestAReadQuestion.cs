/*
 * Shows the current IQ test's type, question and number, plays its narration, and moves to the
 * test's scene when the narration ends or Next is pressed. It reads GameData2.ListIQ, loading it
 * from XML if empty, and indexes it with the 1-based IQ index minus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
public class TestAReadQuestion : MonoBehaviour
{
    public Text m_Gameplay_Text_Type;
    public Text m_Gameplay_Text_Description;
    public Text m_Gameplay_Text_TestID;

    public GameObject m_Notice1;

    public AudioClip[] ClipVoices;
    public AudioClip ClipClick;

    private bool StartCheck = false;



    // Use this for initialization
    void Start()
    {
        if (GameData2.ListIQ == null || GameData2.ListIQ.Count == 0)
        {
            HelperXML2.LoadXMLData();//ListIQ为空 加载
        }
        StartCoroutine(Start_DelayShow());
    }

    /// <summary>
    /// Polls every 0.1 s until the list has items. For IQ index 3 the entry read is ListIQ[2] and
    /// the clip played is ClipVoices[2].
    /// </summary>
    IEnumerator Start_DelayShow()
    {
        while (GameData2.ListIQ == null || GameData2.ListIQ.Count <= 0)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("Start_DelayShow等了一次");
        }
        int ID = GameData2.GetIQIndex() - 1;
        m_Gameplay_Text_Type.text = GameData2.ListIQ[ID].TestType;
        m_Gameplay_Text_Description.text = GameData2.ListIQ[ID].Question;
        m_Gameplay_Text_TestID.text = "题目" + GameData2.ListIQ[ID].Id;
        SoundManager.instance.PlayChannel2(ClipVoices[GameData2.GetIQIndex() - 1]);
        StartCheck = true;
        yield return null;
    }



    public void GamePlay_Button_Next()
    {
        // The narration is stopped here, so Update's end-of-narration check must not move on again.
        StartCheck = false;
        SoundManager.instance.StopChannel2();
        SoundManager.instance.PlaySingle2(ClipClick);
        Debug.Log("通知GameManager");
        // Loads the scene named by the entry's SceneNames element.
        SceneManager.LoadScene(GameData2.ListIQ[GameData2.GetIQIndex() - 1].SceneName);
    }
    // Update is called once per frame
    void Update()
    {
        // A null clip for the current test means no auto-advance; the player must press Next.
        if (StartCheck)
        {
            if (ClipVoices[GameData2.GetIQIndex() - 1] != null)
            {
                if (!SoundManager.instance.Channel2IsPlaying())
                {
                    GamePlay_Button_Next();
                }
            }
        }
    }
}
