/*
 * Spawns the Donut1Objects prefabs one at a time, one per load-stage notification. When they run
 * out, it plays a celebration effect and sound and loads the Donut2 scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Donut1Manager : MonoBehaviour
{
    public GameObject[] Donut1Objects;
    public GameObject CelebrateParticle;
    public AudioClip ClipSpark;

    public int CurrentStage = 0;

    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "Donut1Manager_LoadStage");
        Donut1Manager_LoadStage();
    }

    /// <summary>
    /// 只负责创建，不知道什么时候可以删除，在每个stage自己控制
    /// </summary>
    void Donut1Manager_LoadStage()
    {
        // Incremented before use, so with the starting value 0 the first call spawns element 1;
        // once CurrentStage reaches the array length the celebration starts instead.
        CurrentStage++;
        if (CurrentStage < Donut1Objects.Length)
            Instantiate(Donut1Objects[CurrentStage]);
        else//每个步骤都结束了，到下一关
        {
            StartCoroutine(Delay_Start());
        }
    }

    IEnumerator Delay_Start()
    {
        Instantiate(CelebrateParticle, gameObject.transform.position, Quaternion.identity);
        SoundManager.instance.PlayChannel2(ClipSpark);

        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Donut2");
    }
}
