/*
 * Runs rounds of a card-and-object matching game. Start_InitCards picks the position set for the
 * current step, spawns one card and one object per position with a 0.3 second gap, then advances
 * the step. Each MatchCardManager_Correct notification counts one match. Once the count reaches
 * the number of positions, the round's objects tagged Finish are destroyed, a celebration plays,
 * and the next round spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchCardManager : MonoBehaviour
{

    public GameObject[] EightCardsPos;
    public GameObject[] EightObjectsPos;

    public GameObject[] SixCardsPos;
    public GameObject[] SixObjectsPos;

    public GameObject[] FourCardsPos;
    public GameObject[] FourObjectsPos;

    public GameObject[] ThreeCardsPos;
    public GameObject[] ThreeObjectsPos;

    public GameObject[] TwoCardsPos;
    public GameObject[] TwoObjectsPos;

    public GameObject[] OneCardsPos;
    public GameObject[] OneObjectsPos;

    public GameObject[] CardList;
    public GameObject[] ObjectList;

    public AudioClip[] ClipCheers;
    public AudioClip[] ClipLetsLearnMore;

    public  GameObject ParticleCelebration;

    private GameObject[] CurrentCardPoses;
    private GameObject[] CurrentObjectPoses;

    private int correctTimes = 0;//当答对的次数等于卡片的数字时，就可以引入下一批卡片了

    /// <summary>
    /// Steps map to position sets: step 0 uses two, 1–2 use three, 3–4 use four, 5–6 use six and
    /// 7–8 use eight, and any later step falls back to four.
    /// </summary>
    private int currentStep = 0;//用来记录现在处于哪一步

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Start_InitCards());
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "MatchCardManager_Correct");
    }

    void MatchCardManager_Correct()
    {
        StartCoroutine(Start_MatchCardManager_Correct());
    }

    IEnumerator Start_MatchCardManager_Correct()
    {
        correctTimes++;
        if (correctTimes >= CurrentCardPoses.Length)
        {
            yield return new WaitForSeconds(1f);
            //把上一批卡片删掉
            var destroyObjects = GameObject.FindGameObjectsWithTag("Finish");
            foreach (var obj in destroyObjects)
            {
                Destroy(obj);
            }
            //展示胜利的画面
            Instantiate(ParticleCelebration);//生成一批花瓣在屏幕顶部

            SoundManager.instance.PlayChannel2(ClipCheers[Random.Range(0, ClipCheers.Length)]);
            yield return new WaitForSeconds(2f);
            //再加载新的一批卡片
            correctTimes = 0;
            StartCoroutine(Start_InitCards());

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Start_InitCards()
    {
        CurrentCardPoses = new GameObject[0];
        CurrentObjectPoses = new GameObject[0];
        // Only the six and eight position sets use scale 0.8; every other set keeps 1.
        float scale = 1f;
        if (currentStep == 0)
        {
            CurrentCardPoses = TwoCardsPos;
            CurrentObjectPoses = TwoObjectsPos;
        }
        else if (currentStep == 1 || currentStep == 2)
        {
            CurrentCardPoses = ThreeCardsPos;
            CurrentObjectPoses = ThreeObjectsPos;
        }
        else if (currentStep == 3 || currentStep == 4)
        {
            CurrentCardPoses = FourCardsPos;
            CurrentObjectPoses = FourObjectsPos;
        }
        else if (currentStep == 5 || currentStep == 6)
        {
            CurrentCardPoses = SixCardsPos;
            CurrentObjectPoses = SixObjectsPos;
            scale = 0.8f;
        }
        else if (currentStep == 7 || currentStep == 8)
        {
            CurrentCardPoses = EightCardsPos;
            CurrentObjectPoses = EightObjectsPos;
            scale = 0.8f;
        }
        else//保底方案
        {
            CurrentCardPoses = FourCardsPos;
            CurrentObjectPoses = FourObjectsPos;
        }

        // randomCards gives a CardList index for each card position, and randomObjects says which
        // card position's index each object position reuses. Example: randomCards {5, 2} with
        // randomObjects {1, 0} puts cards 5 and 2 at positions 0 and 1, and objects 2 and 5 at
        // positions 0 and 1, read from ObjectList at those same indices.
        var randomCards = RandomUtil.NonRepetitiveRange(0, CardList.Length, CurrentCardPoses.Length);
        var randomObjects = RandomUtil.NonRepetitiveRange(0, CurrentCardPoses.Length, CurrentCardPoses.Length);

        SoundManager.instance.PlayChannel2(ClipLetsLearnMore[Random.Range(0, ClipLetsLearnMore.Length)]);

        for (int i = 0; i < CurrentCardPoses.Length; i++)
        {
            yield return new WaitForSeconds(0.3f);
            var Card = Instantiate(CardList[randomCards[i]], CurrentCardPoses[i].transform.position, Quaternion.identity);
            // Stripping "(Clone)" keeps each instance's name equal to its prefab's name.
            Card.name = Card.name.Replace("(Clone)", "");
            Card.transform.localScale = new Vector3(scale, scale, scale);

            var Object = Instantiate(ObjectList[randomCards[randomObjects[i]]], CurrentObjectPoses[i].transform.position, Quaternion.identity);
            Object.name = Object.name.Replace("(Clone)", "");
            Object.transform.localScale = new Vector3(scale, scale, scale);
        }

        //完成后再把步骤归+1
        currentStep++;
    }
}
