/*
 * Shows a chart canvas when GameData2 reports a first entry, otherwise reveals the CvsNeedToShow
 * canvases one at a time; closing the chart starts that reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_RadarChart : MonoBehaviour
{
    public Canvas[] CvsNeedToShow;
    public AudioClip ClipTitle;
    void Start()
    {
        if (GameData2.GetFirstTimeEnter() == "y")
        {
            gameObject.GetComponentInChildren<Canvas>().enabled = true;
        }
        else
        {
            StartCoroutine(Start_ShowOneByOne());
        }
    }

    public void CloseChart()
    {
        gameObject.GetComponentInChildren<Canvas>().enabled = false;
        StartCoroutine(Start_ShowOneByOne());
    }

    IEnumerator Start_ShowOneByOne()
    {
        SoundManager.instance.PlaySingle(ClipTitle);
        foreach (Canvas cvs in CvsNeedToShow)
        {
            // The wait comes before each canvas, so three canvases appear at 0.3, 0.6 and 0.9
            // seconds; an empty array only plays the title sound.
            yield return new WaitForSeconds(0.3f);
            cvs.enabled = true;
        }
    }
    void Update()
    {

    }
}
