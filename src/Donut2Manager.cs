/*
 * Activates objects already placed in the scene, in two stages driven by load-stage notifications.
 * Start's direct call runs stage 1 at once; the second notification waits one second, then shows
 * the percentage canvas along with the stage 2 objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Donut2Manager : MonoBehaviour
{
    public GameObject[] Donut2ObjectsStage1;
    public GameObject[] Donut2ObjectsStage2;

    public Canvas CVSPercentage;

    public int CurrentStage = 0;

    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "Donut2Manager_LoadStage");
        Donut2Manager_LoadStage();
    }

    /// <summary>
    /// 只负责创建，不知道什么时候可以删除，在每个stage自己控制
    /// </summary>
    void Donut2Manager_LoadStage()
    {
        // Only the counts 1 and 2 do anything; later notifications just raise CurrentStage.
        CurrentStage++;
        if (CurrentStage == 1)
        {
            //2阶段开始
            foreach (GameObject go in Donut2ObjectsStage1)
            {
                go.SetActive(true);
            }
        }
        else if (CurrentStage == 2)
        {
            //3阶段开始
            StartCoroutine(DelayCreate(1f));
        }

    }

    IEnumerator DelayCreate(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        CVSPercentage.enabled = true;
        foreach (GameObject go in Donut2ObjectsStage2)
        {
            go.SetActive(true);
        }
    }
}
