/*
 * Runs a sorting game in stages. Each stage spawns random items from the groups allowed in that
 * stage, shows the matching baskets, and counts the results that items report through
 * NotificationCenter. Start fills the heart counter, registers for the Add and Wrong notifications
 * and starts stage 1. Each Add raises HitCount, and reaching CountThisStage starts the next stage.
 * Each Wrong removes a heart, and at zero spawning stops and the level select scene loads. After
 * stage 3, stage 4 clears the remaining items and posts WinTheGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestA63ObjectEmmiter : MonoBehaviour {

    public GameObject[] GoFruits;
    public GameObject[] GoVegetables;
    public GameObject[] GoToys;
    public GameObject[] GoTools;
    public GameObject[] GoClothes;
    public GameObject[] GoAnimals;

    public GameObject BakestFruits;
    public GameObject BakestVegetables;
    public GameObject BakestToys;
    public GameObject BakestTools;
    public GameObject BakestClothes;
    public GameObject BakestAnimals;

    public Text TextHeart;
    public AudioClip ClipLoseVoice;
    public AudioClip ClipBreak;

    /// <summary>
    /// Counts down from TotalHeart by one on each Wrong notification.
    /// </summary>
    int HeartLeft;



    public int TotalHeart=10;
    int CurrentStage = 0; //0：开场设置，1-4:四个阶段


    /// <summary>
    /// The number of results that ends a stage. IndexThisStage is where the spawn loop starts, and
    /// it runs down to zero inclusive; for example, stage 1 spawns 7 items and needs 6 results.
    /// </summary>
    int CountThisStage = 6;
    int IndexThisStage = 6;
    float IntervalThisStage = 1.6f;
    float SpeedThisStage = 1.7f;


    /// <summary>
    /// Number of Add notifications since the current stage began; correct and missed items both
    /// post Add.
    /// </summary>
    int HitCount = 0;

    // Use this for initialization
    void Start () {
        HeartLeft = TotalHeart;
        TextHeart.text = HeartLeft.ToString();


        NotificationCenter.DefaultCenter().AddObserver(this, "TestA63ObjectEmmiter_Add");
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA63ObjectEmmiter_Wrong");
        StartCoroutine(TestA63ObjectEmmiter_Stage());
    }

    //增加
    private void TestA63ObjectEmmiter_Add()
    {
        HitCount++;
        // Reaching the count starts the next stage, unless the hearts are gone; HitCount is reset
        // inside that coroutine.
        if (HitCount>=CountThisStage && HeartLeft > 0)
        {
            StartCoroutine(TestA63ObjectEmmiter_Stage());
        }


     }

    //扣血
    private void TestA63ObjectEmmiter_Wrong()
    {
        HeartLeft--;
        TextHeart.text = HeartLeft.ToString();

        // Reaching zero stops the spawning and loads the level select after 2 s; items already
        // falling can still post Wrong and push the count below zero, which starts nothing more.
        if (HeartLeft == 0)
        {
            // Setting stopCreate makes a running StartStage loop exit before its next spawn.
            stopCreate = true;
            SoundManager.instance.PlaySingle(ClipBreak);
            SoundManager.instance.PlayChannel2(ClipLoseVoice);

            StartCoroutine(Start_GoLevel());
        }
    }


    IEnumerator Start_GoLevel()
    {
        yield return new WaitForSeconds(2);

        
      
        SceneManager.LoadScene("IQTest Level Select");
    }

    bool stopCreate = false;
    //不停的生成各种阶段产物
    IEnumerator TestA63ObjectEmmiter_Stage()
    {
       
        List<GameObject> ListThisStage = new List<GameObject>();
        // CurrentStage starts at 0 and is raised before the switch, so the first call runs case 1
        // and case 0 is never reached; calls after stage 4 fall to default.
        CurrentStage++;
        // The count restarts as soon as the stage is entered, before the 2 s wait of stages 2 and
        // 3, so results arriving during that wait count toward the new stage.
        HitCount = 0;
        Debug.Log("HitCount:" + HitCount);

        switch (CurrentStage)
        {
            case 0:
                break;
            case 1:
                Debug.Log("CurrentStage == 1");

                // Stage 1 shows only the toy and clothes baskets and spawns only from those two
                // groups.
                BakestFruits.SetActive(false);
                BakestVegetables.SetActive(false);
                BakestTools.SetActive(false);
                BakestAnimals.SetActive(false);

                BakestToys.SetActive(true);
                BakestClothes.SetActive(true);

                ListThisStage.AddRange(GoToys);
                ListThisStage.AddRange(GoClothes);

                IntervalThisStage = 1.5f;
                SpeedThisStage = 2.5f;

                IndexThisStage = 6;
                CountThisStage = 6;

                StartCoroutine(StartStage(ListThisStage));
                break;
            case 2:
                Debug.Log("CurrentStage == 2");

                // Stages 2 and 3 wait 2 s before changing baskets and spawning; stage 1 starts at
                // once.
                yield return new WaitForSeconds(2);

                BakestFruits.SetActive(true);
                BakestVegetables.SetActive(false);
                BakestTools.SetActive(false);
                BakestAnimals.SetActive(true);

                BakestToys.SetActive(true);
                BakestClothes.SetActive(true);

                ListThisStage.Clear();
                ListThisStage.AddRange(GoToys);
                ListThisStage.AddRange(GoClothes);
                ListThisStage.AddRange(GoAnimals);
                ListThisStage.AddRange(GoFruits);

                IntervalThisStage = 1.5f;
                SpeedThisStage = 2.8f;

                IndexThisStage = 8;
                CountThisStage = 8;

                StartCoroutine(StartStage(ListThisStage));

                break;
            case 3:
                Debug.Log("CurrentStage == 3");

                yield return new WaitForSeconds(2);

                BakestFruits.SetActive(true);
                BakestVegetables.SetActive(true);
                BakestTools.SetActive(true);
                BakestAnimals.SetActive(true);

                BakestToys.SetActive(true);
                BakestClothes.SetActive(true);

                ListThisStage.Clear();
                ListThisStage.AddRange(GoToys);
                ListThisStage.AddRange(GoClothes);
                ListThisStage.AddRange(GoAnimals);
                ListThisStage.AddRange(GoFruits);
                ListThisStage.AddRange(GoTools);
                ListThisStage.AddRange(GoVegetables);

                IntervalThisStage = 1.5f;
                SpeedThisStage = 3f;

                IndexThisStage = 8;
                CountThisStage = 8;

                StartCoroutine(StartStage(ListThisStage));
                break;

            case 4:
                // Stage 4 is the win: spawning stops and every object tagged "Ingrediant" is
                // destroyed before WinTheGame is posted.
                stopCreate = true;
                GameObject[] gos = GameObject.FindGameObjectsWithTag("Ingrediant");

                foreach (GameObject item in gos)
                {
                    GameObject.Destroy(item);
                }

                NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
                break;
            default:
                break;
        }

    }

    IEnumerator StartStage(List<GameObject> _ListThisStage)
    {
        List<GameObject> ListThisStage = _ListThisStage;
        // Counts down from IndexThisStage to 0 inclusive, so a value of 8 gives 9 spawns,
        // IntervalThisStage seconds apart.
        for (int i = IndexThisStage; i >= 0; i--)
        {
            // Checked before each spawn, so a loss ends the loop at its next step.
            if (stopCreate)
            {
                yield break;
            }
            // Random.Range with int bounds excludes the upper one, so any element of the list can
            // be picked; an empty list would throw.
            GameObject go = GameObject.Instantiate(ListThisStage[Random.Range(0, ListThisStage.Count)]);
            // Items start at a set falling speed that rises by stage: 2.5, then 2.8, then 3.
            go.GetComponent<Rigidbody2D>().velocity = Vector2.down * SpeedThisStage;
            // The time to the millisecond is appended so that each clone gets its own name, which
            // TestA63Item compares with the clicked collider's name.
            go.name += System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
            yield return new WaitForSeconds(IntervalThisStage);
        }
        
    }

    // Update is called once per frame
    void Update () {
		
	}


   
}
