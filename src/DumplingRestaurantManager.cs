/*
 * Runs the dumpling restaurant's reward and coin bookkeeping, driven by named notifications
 * instead of direct calls. Start registers three names, each matching a handler method below. The
 * reward handler starts a timed coroutine that plays flame, spark and blast effects, computes
 * coins from the score through GameData2 and spawns one coin prefab per coin. The other two
 * handlers raise or lower the shared GameData2 coin count, and reaching zero swaps in a new
 * walking character and unlocks the next level.
 */
using UnityEngine;
using System.Collections;

public class DumplingRestaurantManager : MonoBehaviour {

    public GameObject ParticleSpark;
	public GameObject ParticleFlame;
    public GameObject ParticleBlastGreenYellow;
	public GameObject TopRight;

	public GameObject PlateServed;

    /// <summary>
    /// Indexed by GameData2.CurrentCharactorIndex, which must be inside the array's bounds when the
    /// coin count reaches zero.
    /// </summary>
    public GameObject[] CharactorsWalking;

	//hotpot's sound
	public AudioClip CoinsDrop;
	public AudioClip clipCelerate;
	public AudioClip ClipBlast;


    /// <summary>
    /// Resources paths of the coin prefabs; a count of N spawns Coin1 through CoinN.
    /// </summary>
    public string Coin1 = "RewardCoin1";
    public string Coin2 = "RewardCoin2";
    public string Coin3 = "RewardCoin3";
    public string Coin4 = "RewardCoin4";
    public string Coin5 = "RewardCoin5";


    // Use this for initialization
    void Start()
    {
        //add observer DumplingRestaurantManager_Reward
        NotificationCenter.DefaultCenter().AddObserver(this, "DumplingRestaurantManager_Reward");
        //add observer HotPotManager_CalculateCoins
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_CalculateCoins");
        //add observer HotPotManager_MinusCoins
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_MinusCoins");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void DumplingRestaurantManager_Reward()
    {
        StartCoroutine(StartReward());
    }

    void HotPotManager_CalculateCoins()
    {
        // Read-modify-write through the GameData2 accessors, then asks the UI to redraw the coin
        // display.
        GameData2.SetCoins(GameData2.GetCoins() + 1);
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_Coins_Refresh");
    }

    void HotPotManager_MinusCoins()
    {
        GameData2.Coins--;

        // Only an exact zero triggers the swap: 1 becomes 0 and swaps, while a count already at 0
        // becomes -1 and skips it.
        if (GameData2.Coins == 0)
        {
            //delete charactor
            GameObject go = GameObject.FindWithTag("Charactor");
            Destroy(go);
            //create new charactor
            Instantiate(CharactorsWalking[GameData2.CurrentCharactorIndex]);

            // Runs after the decrement, so the coin count passed here is always 0.
            GameData2.UnlockJiaoZiNextLevel(GameData2.CurrentOrderID, GameData2.Coins);
        }
    }

    IEnumerator StartReward()
    {
        Instantiate(ParticleFlame);

        SoundManager.instance.PlaySingle(clipCelerate);

        // Coins are computed only after this three-second flame phase.
        yield return new WaitForSeconds(3);

        //calculate the coins based on the score
        GameData2.CalculateCoinsByScore();

        if(ParticleSpark != null)
        {
            Instantiate(ParticleSpark, TopRight.transform.position, Quaternion.identity);
        }

        Destroy(PlateServed);

       


        // Five blasts 0.5 s apart at random points with x in -9..9, y in -5..5 and z fixed at -3,
        // so coins appear about 3 + 2.5 + 0.3 = 5.8 s after the reward starts.
        for (int i = 0; i < 5; i++)
        {
            Instantiate(ParticleBlastGreenYellow, new Vector3(Random.Range(-9f, 9f), Random.Range(-5f, 5f), -3), Quaternion.identity);

            SoundManager.instance.PlaySingle(ClipBlast);

            yield return new WaitForSeconds(0.5f);

        }

		yield return new WaitForSeconds(0.3f);

        if (CoinsDrop != null) {
			SoundManager.instance.PlaySingle(CoinsDrop);
		}


		//instatiate animation according to the coint numbers
		if (GameData2.Coins == 1)
		{
			// For a count of 3, Coin1, Coin2 and Coin3 are spawned; counts of 0, below 0 or above
			// 5 match no branch and spawn no coins, though the drop sound still plays.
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
