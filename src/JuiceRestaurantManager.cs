/*
 * Runs the juice restaurant's reward and coin bookkeeping through named notifications. Awake
 * registers three names, each matching a handler below, and Start computes the starting coin count
 * from the score and plays an intro clip. Two handlers add or remove a coin in GameData2, and
 * reaching zero replaces the walking character. The reward handler starts a coroutine that plays
 * flame and spark effects, removes the served plate and spawns one coin prefab per coin held at
 * that moment.
 */
using UnityEngine;
using System.Collections;

public class JuiceRestaurantManager : MonoBehaviour
{

    public GameObject ParticleSpark;
    public GameObject ParticleFlame;
    public GameObject TopRight;

    public GameObject PlateServed;

    /// <summary>
    /// Indexed by GameData2.CurrentCharactorIndex, which must be in range when the coin count hits
    /// zero.
    /// </summary>
    public GameObject[] CharactorsWalking;

    //hotpot's sound
    public AudioClip CoinsDrop;
    public AudioClip clipCelerate;
    public AudioClip ClipLetsHaveATry;

    /// <summary>
    /// Resources paths; a count of N spawns Coin1 through CoinN.
    /// </summary>
    public string Coin1 = "RewardCoin1";
    public string Coin2 = "RewardCoin2";
    public string Coin3 = "RewardCoin3";
    public string Coin4 = "RewardCoin4";
    public string Coin5 = "RewardCoin5";

    // Use this for initialization
    void Awake()
    {
        //add observer JuiceRestaurantManager_Reward
        NotificationCenter.DefaultCenter().AddObserver(this, "JuiceRestaurantManager_Reward");
        //add observer JuiceRestaurantManager_CalculateCoins
        NotificationCenter.DefaultCenter().AddObserver(this, "JuiceRestaurantManager_CalculateCoins");
        //add observer JuiceRestaurantManager_MinusCoins
        NotificationCenter.DefaultCenter().AddObserver(this, "JuiceRestaurantManager_MinusCoins");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Start runs after every Awake, so the handlers are already registered. Coins are computed
    /// here once, and the reward later spawns whatever count the add and subtract handlers have
    /// left.
    /// </summary>
    void Start()
    {
        GameData2.CalculateCoinsByScore();

        SoundManager.instance.PlayLongEffect(ClipLetsHaveATry);
    }

    void JuiceRestaurantManager_Reward()
    {
        StartCoroutine(StartReward());
    }

    void JuiceRestaurantManager_CalculateCoins()
    {
        // Debug log showing that the handler ran.
        Debug.Log("执行了JuiceRestaurantManager_CalculateCoins");

        // Read-modify-write through the GameData2 accessors, followed by a UI refresh.
        GameData2.SetCoins(GameData2.GetCoins() + 1);
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_Coins_Refresh");
    }

    void JuiceRestaurantManager_MinusCoins()
    {
        Debug.Log("执行了JuiceRestaurantManager_MinusCoins");
        GameData2.Coins--;

        // Only an exact zero swaps the character; a count already at 0 drops to -1 and nothing is
        // replaced.
        if (GameData2.Coins == 0)
        {
            //delete charactor
            GameObject go = GameObject.FindWithTag("Charactor");
            // The old character is looked up by the "Charactor" tag; if several carry the tag,
            // only the one FindWithTag returns is destroyed.
            Destroy(go);
            //create new charactor
            Instantiate(CharactorsWalking[GameData2.CurrentCharactorIndex]);
        }
    }

    IEnumerator StartReward()
    {
        Debug.Log("执行了StartReward()");

        Instantiate(ParticleFlame);

        SoundManager.instance.PlaySingle(clipCelerate);

        // Effects run for three seconds before the spark and plate removal, and coins appear 0.3 s
        // after that, about 3.3 s in.
        yield return new WaitForSeconds(3);



        if (ParticleSpark != null)
        {
            Instantiate(ParticleSpark, TopRight.transform.position, Quaternion.identity);
        }

        Destroy(PlateServed);

        yield return new WaitForSeconds(0.3f);

        if (CoinsDrop != null)
        {
            SoundManager.instance.PlaySingle(CoinsDrop);
        }

        //instatiate animation according to the coint numbers
        if (GameData2.Coins == 1)
        {
            // For a count of 2, Coin1 and Coin2 are spawned; 0, negative or counts above 5 match
            // no branch and spawn nothing.
            Instantiate(Resources.Load(Coin1));
        }
        else if (GameData2.Coins == 2)
        {
            Instantiate(Resources.Load(Coin1));
            Instantiate(Resources.Load(Coin2));
        }
        else if (GameData2.Coins == 3)
        {
            Instantiate(Resources.Load(Coin1));
            Instantiate(Resources.Load(Coin2));
            Instantiate(Resources.Load(Coin3));
        }
        else if (GameData2.Coins == 4)
        {
            Instantiate(Resources.Load(Coin1));
            Instantiate(Resources.Load(Coin2));
            Instantiate(Resources.Load(Coin3));
            Instantiate(Resources.Load(Coin4));
        }
        else if (GameData2.Coins == 5)
        {
            Instantiate(Resources.Load(Coin1));
            Instantiate(Resources.Load(Coin2));
            Instantiate(Resources.Load(Coin3));
            Instantiate(Resources.Load(Coin4));
            Instantiate(Resources.Load(Coin5));
        }
    }
}
