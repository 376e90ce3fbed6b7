/*
 * Runs the hot pot round through notifications: each handler below is registered under its own
 * name in Start, and other components post those names to drive it. Awake zeroes coins and scores,
 * then Start finds the two pot objects, asks for the order dialog and seats the customer. Dropping
 * food in a pot scores it against GameData2.CurrentHotPot.IsSpicy, shows that pot's boiling food
 * and hides the other pot's food. At the end, the reward coroutine turns the score into coins and
 * spawns one coin prefab per coin. The coin handlers raise or lower the count, and the customer
 * walks off when it reaches zero.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// File name : HotPotManager.cs
/// HotPot mini-game manager
/// </summary>
public class HotPotManager : MonoBehaviour {

    /// <summary>
    /// Scene object names looked up in Start; the objects found must carry FoodInLeftPot or
    /// FoodInRightPot components, an Animator and a SpriteRenderer.
    /// </summary>
    public string FoodInLeftPotName;
    public string FoodInRightPotName;

    public AudioClip clipHappy;
    public AudioClip clipGloomy;
    public AudioClip clipWhip;
    public AudioClip clipCoinDrop;
    public AudioClip clipCelerate;

    public GameObject UI_Coins;
    public GameObject UI_Heart;
    public GameObject ParticleSpark;
    public GameObject TopRight;

    public GameObject[] CharactorsWalking;
    public GameObject[] CharactorsSit;
    public GameObject ParticleFlame;

    GameObject foodInLeftPot;
    GameObject foodInRightPot;

    GameObject RewardCoin1;
    GameObject RewardCoin2;
    GameObject RewardCoin3;
    GameObject RewardCoin4;
    GameObject RewardCoin5;

    /// <summary>
    /// Resources prefab names loaded by the sauce and reward coroutines; they must match the asset
    /// names exactly.
    /// </summary>
    public string Sauce1Name = "ChilliSauce", Sauce2Name = "SoySaurce", Sauce3Name = "SeasomeSauce";
    public string Coin1 = "RewardCoin1", Coin2 = "RewardCoin2", Coin3 = "RewardCoin3", Coin4 = "RewardCoin4", Coin5 = "RewardCoin5";
    void Awake()
    {
        // Awake runs before any Start, so these zeroes are in place before the drag and reward
        // handlers can add to them.
        GameData2.RestaurantIndex = 1;
        GameData2.PieceNumber = 1;
        GameData2.Coins = 0;
        GameData2.Piece1Score = 0;
        GameData2.Piece2Score = 0;
        GameData2.Piece3Score = 0;
        GameData2.Score = 0;
    }

    void Start() {
        foodInLeftPot = GameObject.Find(FoodInLeftPotName);
        foodInRightPot = GameObject.Find(FoodInRightPotName);
        NotificationCenter.DefaultCenter().AddObserver(this, "SM_LoadNextStage");
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_DragToPot");
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_CreateFood");
        NotificationCenter.DefaultCenter().AddObserver(this, "DumplingRestaurantManager_Reward");
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_CreateSauce");
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_CalculateCoins");
        NotificationCenter.DefaultCenter().AddObserver(this, "HotPotManager_MinusCoins");

        NotificationCenter.DefaultCenter().PostNotification(this, "floatingDialog_ShowOrder");
        // With CurrentCharactorIndex at 1, as DataReset sets it, this seats the second prefab of
        // CharactorsSit; the same index later picks the walking prefab.
        Instantiate(CharactorsSit[GameData2.CurrentCharactorIndex]);
    }

    void HotPotManager_DragToPot(Notification noti)
    {

        // The data is the pot side as a string; anything other than left or right skips scoring
        // but still posts EnterExit_Exit.
        if ((string)noti.data == "left")
        {
            Vector3 POS = new Vector3(foodInLeftPot.transform.position.x, foodInLeftPot.transform.position.y, -9);
            GameObject go = (GameObject)Instantiate(Resources.Load("AddScore2"), POS, Quaternion.identity);
            go.name = go.name.Replace("(Clone)", "");
            // The left pot suits spicy orders: a spicy dish dropped here scores 2 with a happy
            // reaction, and any other dish scores 1 with a gloomy one.
            if (GameData2.CurrentHotPot.IsSpicy)
            {
                go.GetComponent<AddScore2>().SetScore(2);
                addScore(2);
                SoundManager.instance.PlaySingle(clipHappy);
                NotificationCenter.DefaultCenter().PostNotification(this, "charactorEat_Happy");
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            }
            else
            {
                go.GetComponent<AddScore2>().SetScore(1);
                addScore(1);
                SoundManager.instance.PlaySingle(clipGloomy);
                NotificationCenter.DefaultCenter().PostNotification(this, "charactorEat_Gloomy");
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            }

            // Only the pot just used shows its animated food; the other pot's renderer and
            // animator are switched off.
            foodInRightPot.GetComponent<Animator>().enabled = false;
            foodInRightPot.GetComponent<SpriteRenderer>().enabled = false;

            foodInLeftPot.GetComponent<Animator>().enabled = true;
            foodInLeftPot.GetComponent<SpriteRenderer>().enabled = true;

            // CurrentSide records which pot now holds the food, set just before that pot starts
            // boiling.
            GameData2.CurrentSide = "left";
            foodInLeftPot.GetComponent<FoodInLeftPot>().StartBoil();

        }
        else if ((string)noti.data == "right")
        {
            Vector3 POS = new Vector3(foodInRightPot.transform.position.x, foodInRightPot.transform.position.y, -9);
            GameObject go = (GameObject)Instantiate(Resources.Load("AddScore2"), POS, Quaternion.identity);
            go.name = go.name.Replace("(Clone)", "");
            // Mirror of the left pot: a spicy dish scores only 1 here and a mild one scores 2.
            if (GameData2.CurrentHotPot.IsSpicy)
            {
                addScore(1);
                go.GetComponent<AddScore2>().SetScore(1);
                SoundManager.instance.PlaySingle(clipGloomy);
                NotificationCenter.DefaultCenter().PostNotification(this, "charactorEat_Gloomy");
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            }
            else
            {
                addScore(2);
                go.GetComponent<AddScore2>().SetScore(2);
                SoundManager.instance.PlaySingle(clipHappy);
                NotificationCenter.DefaultCenter().PostNotification(this, "charactorEat_Happy");
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            }

            foodInRightPot.GetComponent<Animator>().enabled = true;
            foodInRightPot.GetComponent<SpriteRenderer>().enabled = true;

            foodInLeftPot.GetComponent<Animator>().enabled = false;
            foodInLeftPot.GetComponent<SpriteRenderer>().enabled = false;

            GameData2.CurrentSide = "right";
            foodInRightPot.GetComponent<FoodInRightPot>().StartBoil();
        }
        NotificationCenter.DefaultCenter().PostNotification(this, "EnterExit_Exit");
    }

    /// <summary>
    /// Adds to the round total and to the running score of the current piece; for example,
    /// PieceNumber 2 and a score of 2 raise both Score and Piece2Score by 2, while a PieceNumber
    /// outside 1 to 3 raises only Score.
    /// </summary>
    void addScore(int _score)
    {
        GameData2.Score += _score;
        switch (GameData2.PieceNumber)
        {
            case 1:
                GameData2.Piece1Score += _score;
                break;
            case 2:
                GameData2.Piece2Score += _score;
                break;
            case 3:
                GameData2.Piece3Score += _score;
                break;
            default:
                break;
        }
    }


    void HotPotManager_CreateSauce()
    {
        StartCoroutine(CreateSauceOneByOne());
    }

    /// <summary>
    /// All three sauces are created at once, then sent in one after another: the first enters at
    /// 0.5 s, the second at 0.8 s and the third at 1.1 s, each with a whip sound.
    /// </summary>
    IEnumerator CreateSauceOneByOne() {
        GameObject sauce1, sauce2, sauce3;

        sauce1 = (GameObject)Instantiate(Resources.Load(Sauce1Name));
        sauce1.name = sauce1.name.Replace("(Clone)", "");
        sauce2 = (GameObject)Instantiate(Resources.Load(Sauce2Name));
        sauce2.name = sauce2.name.Replace("(Clone)", "");
        sauce3 = (GameObject)Instantiate(Resources.Load(Sauce3Name));
        sauce3.name = sauce3.name.Replace("(Clone)", "");

        yield return new WaitForSeconds(0.5f);

        // The null checks skip a sauce whose object was destroyed during the wait.
        if (sauce1 != null) {
            sauce1.GetComponent<EnterExit>().EnterExit_Enter();
            SoundManager.instance.PlaySingle(clipWhip);
        }
        yield return new WaitForSeconds(0.3f);
        if (sauce2 != null)
        {
            sauce2.GetComponent<EnterExit>().EnterExit_Enter();
            SoundManager.instance.PlaySingle(clipWhip);
        }
        yield return new WaitForSeconds(0.3f);
        if (sauce3 != null)
        {
            sauce3.GetComponent<EnterExit>().EnterExit_Enter();
            SoundManager.instance.PlaySingle(clipWhip);
        }
    }

    /// <summary>
    /// Brings in two plates: the ordered food from CurrentHotPot and a wrong choice from
    /// CurrentWrong.
    /// </summary>
    public void HotPotManager_CreateFood()
    {
        GameObject food1 = (GameObject)Instantiate(Resources.Load(GameData2.CurrentHotPot.FoodOnPlate));
        food1.name = food1.name.Replace("(Clone)","");
        food1.GetComponent<EnterExit>().EnterExit_Enter();
        GameObject food2 = (GameObject)Instantiate(Resources.Load(GameData2.CurrentWrong.FoodOnPlate));
        food2.name = food2.name.Replace("(Clone)", "");
        // The wrong dish's entry target is shifted 1 unit left and 2 units up from the prefab's
        // value, ahead of the call that starts its entry.
        food2.GetComponent<EnterExit>().EnterPos = new Vector3(food2.GetComponent<EnterExit>().EnterPos.x -1, food2.GetComponent<EnterExit>().EnterPos.y + 2, food2.GetComponent<EnterExit>().EnterPos.z);
        food2.GetComponent<EnterExit>().EnterExit_Enter();
    }

    void HotPotManager_CalculateCoins()
    {
        // Adds one coin through GetCoins and SetCoins, then tells the coin display to redraw.
        GameData2.SetCoins(GameData2.GetCoins() + 1);
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_Coins_Refresh");
    }

    void HotPotManager_MinusCoins()
    {
        GameData2.Coins--;
        // When the count drops to exactly 0, the seated customer, found by the Charactor tag, is
        // replaced by the walking prefab at the same character index.
        if (GameData2.Coins == 0)
        {
            GameObject oldDestroy = GameObject.FindWithTag("Charactor");
            Destroy(oldDestroy);
            Instantiate(CharactorsWalking[GameData2.CurrentCharactorIndex]);
        }
    }

    void DumplingRestaurantManager_Reward() {
        StartCoroutine(StartReward());
    }

    /// <summary>
    /// Celebrates for 3 seconds, then converts the score to coins, hides the heart panel and sparks
    /// at the TopRight marker; 0.3 seconds later it shows the coin panel and spawns the coin
    /// prefabs.
    /// </summary>
    IEnumerator StartReward() {
        Instantiate(ParticleFlame);
        SoundManager.instance.PlaySingle(clipCelerate);
        yield return new WaitForSeconds(3);
        GameData2.CalculateCoinsByScore();
        UI_Heart.GetComponentInChildren<Canvas>().enabled = false;
        if (ParticleSpark != null)
        {
            Instantiate(ParticleSpark, TopRight.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.3f);
        UI_Coins.GetComponentInChildren<Canvas>().enabled = true;
        if (clipCoinDrop != null)
        {
            SoundManager.instance.PlaySingle(clipCoinDrop);
        }
        // One prefab per coin, from Coin1 up to CoinN: 3 coins spawn Coin1, Coin2 and Coin3, while
        // a count of 0 or above 5 spawns none.
        if (GameData2.Coins == 1)
        {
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
