/*
 * Holds the game's shared state in static fields and wraps PlayerPrefs keys that store "y"/"n"
 * flags and integer counters such as coins, potions and the IQ level. A singleton MonoBehaviour
 * instance lives across scene loads, but the data is reached statically. Order data comes from a
 * SQLite file, Game.db, copied once from the APK assets into the persistent data path; loaders
 * fill HotPotList for the hot-pot game, or CookingInfoList for the baozi or jiaozi game, and
 * record the chosen table in CookingTable. CookingInfoList must be loaded before
 * InitCookingObjectList, CheckLock or an unlock runs. Round scores are summed into Score and
 * mapped to Coins per restaurant.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using BaseData;
using System.Collections.Generic;
using System.IO;
using Dialogs;
using Mono.Data.Sqlite;
using System;

public class GameData2 : MonoBehaviour
{
    public static GameData2 instance = null;

    public static bool ReedQuestion = true;
    public static string AppName = "ChineseFood3";
    public static string ErrorMSG;

    public static int RestaurantIndex = 1;
    public static bool FirstTimeEnter = true;

    public static IList<GameInfoModel> ListIQ;


    public static bool IsTips = true;

    public static int FillIndex = 1;

    public static int CurrentCharactorIndex = 1;

    public static int PieceNumber = 1;

    public static float SecondsThisRound = 100;

    public static int Step1Choice = 1;
    public static int Step2Choice = 1;
    public static int Step3Choice = 1;
    public static int Step4Choice = 1;


    #region 冰淇淋机
    /// <summary>
    /// Upper distance for scoring in CalculateScoreByDistance; the 1/3 and 2/3 bands there are cut
    /// from this value.
    /// </summary>
    public static float DistanceDemand = 1.5f;

    #endregion









    /// <summary>
    /// Keeps the first instance as the singleton; a later copy destroys its own GameObject, so
    /// scenes can each hold one without duplicates surviving.
    /// </summary>
    void Awake()
    {
        Debug.Log("GameData初始化了一次");
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // Runs for the kept instance too, so it survives scene changes.
        DontDestroyOnLoad(gameObject);
    }

    public static string CurrentSide = "left";

    #region 水煮类游戏
    public static IList<HotPotInfo> HotPotList;
    public static HotPotInfo CurrentHotPot;
    public static HotPotInfo CurrentWrong;
    #endregion


    #region 烤鸭类游戏
    public static bool Piece1RoastDuckTasteGood = false;
    public static bool Piece2RoastDuckTasteGood = false;
    #endregion

    #region 炸类游戏
    public static float TotalFriedTime = 10;
    public static float TotalScore = 5;
    public static float FriedTimePass = 0.0f;
    public static float SecondsPassed = 0;
    public static int Score = 0;
    public static int Piece1Score = 0;
    public static int Piece2Score = 0;
    public static int Piece3Score = 0;

    #endregion

    public static int TotalCoins = 0;
    public static int Coins = 0;
    /// <summary>
    /// Defaults to 0 when no best score has been saved yet.
    /// </summary>
    public static int GetBestScore()
    {
        int _bestScore = PlayerPrefs.GetInt("BestScore", 0);

        return _bestScore;
    }

    /// <summary>
    /// True only when PlayedFood is exactly "y" and PlayedIQ exactly "n"; any other stored text,
    /// such as "Y", counts as no match and gives false.
    /// </summary>
    public static bool ShouldEnterIQ()
    {
        var playedFood = GetPlayedFood();
        var playedIQ = GetPlayedIQ();

        if (playedFood == "y" && playedIQ == "n")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void AddGamePlayTime()
    {
        // Reads the stored count with default 0 and writes it back plus one, so the first call
        // stores 1.
        var gamePlayTime = PlayerPrefs.GetInt("GamePlayTimes", 0) + 1;
        PlayerPrefs.SetInt("GamePlayTimes", gamePlayTime);
    }

    public static void SetPlayedFood(string yORn)
    {
        PlayerPrefs.SetString("PlayedFood", yORn);
    }

    public static string GetPlayedFood()
    {
        // Defaults to "n" before SetPlayedFood has stored anything.
        var played = PlayerPrefs.GetString("PlayedFood", "n");

        return played;
    }

    public static void SetPlayedIQ(string yORn)
    {
        PlayerPrefs.SetString("PlayedIQ", yORn);
    }

    public static string GetEverGoBackHome()
    {
        var everBack = PlayerPrefs.GetString("EverBack", "n");
        return everBack;
    }

    public static void SetEverGoBackHome(string everBack)
    {
        PlayerPrefs.SetString("EverBack", everBack);
    }

    public static string GetPlayedIQ()
    {
        var playedIQ = PlayerPrefs.GetString("PlayedIQ", "n");

        return playedIQ;
    }

    public static string GetPlayedDonut()
    {
        var played = PlayerPrefs.GetString("PlayedDonut", "n");

        return played;
    }

    public static void SetPlayedDonut()
    {
        PlayerPrefs.SetString("PlayedDonut", "y");
    }

    public static void SetBestScore(int _score)
    {
        PlayerPrefs.SetInt("BestScore", _score);
    }

    public static int GetPotionNumber()
    {
        // A player with no saved value starts with one potion; GetAnswerNumber uses the same
        // default of 1.
        var _potionNum = PlayerPrefs.GetInt("Potion", 1);
        return _potionNum;
    }

    public static void SetPotionNumber(int _Number)
    {
        PlayerPrefs.SetInt("Potion", _Number);
    }

    public static int GetAnswerNumber()
    {
        var _answerNum = PlayerPrefs.GetInt("Answer", 1);
        return _answerNum;
    }

    public static void SetAnswerNumber(int _Number)
    {
        PlayerPrefs.SetInt("Answer", _Number);
    }


    /// <summary>
    /// Clamps to 9, the levels HelperXML2 seeds, on read only; the stored value can still be larger.
    /// </summary>
    public static int GetIQIndex()
    {
        var _IQIndex = PlayerPrefs.GetInt("IQIndex", 1);

        if (_IQIndex > 9)
        {
            _IQIndex = 9;
        }

        return _IQIndex;
    }

    public static void SetIQIndex(int _IQIndex)
    {
        PlayerPrefs.SetInt("IQIndex", _IQIndex);
    }

    #region 计算得分

    /// <summary>
    /// Does nothing unless AppName is "ChineseFood3", and leaves Coins unchanged for a
    /// RestaurantIndex outside 1 to 4.
    /// </summary>
    public static void CalculateCoinsByScore()
    {
        if (AppName == "ChineseFood3")
        {
            // Score is rebuilt from the three piece scores on every call, overwriting any earlier
            // value.
            Score = Piece1Score + Piece2Score + Piece3Score;

            // Restaurants 1, 3 and 4 share one table: below 7 gives 1 coin, 7–8 gives 2, 9–10
            // gives 3, 11–12 gives 4, 13–15 gives 5. For example pieces 4, 5 and 3 sum to 12 and
            // earn 4 coins.
            if (RestaurantIndex == 1)
            {
                if (Score < 7)
                {
                    Coins = 1;
                }
                else if (Score >= 7 && Score < 9)
                {
                    Coins = 2;
                }
                else if (Score >= 9 && Score < 11)
                {
                    Coins = 3;
                }
                else if (Score >= 11 && Score < 13)
                {
                    Coins = 4;
                }
                else if (Score >= 13 && Score <= 15)
                {
                    Coins = 5;
                }
                else
                {
                    // A score above 15 falls through to the lowest reward, 1 coin.
                    Coins = 1;
                }
            }
            else if (RestaurantIndex == 2)
            {
                // Restaurant 2 uses a scale topping out at 10: 4 or less gives 1, 5 gives 2, 6–7
                // gives 3, 8–9 gives 4, 10 gives 5; for example a score of 7 earns 3 coins, and
                // anything above 10 earns 1.
                if (Score <= 4)
                {
                    Coins = 1;
                }
                else if (Score == 5)
                {
                    Coins = 2;
                }
                else if (Score >= 6 && Score <= 7)
                {
                    Coins = 3;
                }
                else if (Score >= 8 && Score <= 9)
                {
                    Coins = 4;
                }
                else if (Score == 10)
                {
                    Coins = 5;
                }
                else
                {
                    Coins = 1;
                }
            }
            else if (RestaurantIndex == 3)
            {
                if (Score < 7)
                {
                    Coins = 1;
                }
                else if (Score >= 7 && Score < 9)
                {
                    Coins = 2;
                }
                else if (Score >= 9 && Score < 11)
                {
                    Coins = 3;
                }
                else if (Score >= 11 && Score < 13)
                {
                    Coins = 4;
                }
                else if (Score >= 13 && Score <= 15)
                {
                    Coins = 5;
                }
                else
                {
                    Coins = 1;
                }
            }
            else if (RestaurantIndex == 4)
            {
                if (Score < 7)
                {
                    Coins = 1;
                }
                else if (Score >= 7 && Score < 9)
                {
                    Coins = 2;
                }
                else if (Score >= 9 && Score < 11)
                {
                    Coins = 3;
                }
                else if (Score >= 11 && Score < 13)
                {
                    Coins = 4;
                }
                else if (Score >= 13 && Score <= 15)
                {
                    Coins = 5;
                }
                else
                {
                    Coins = 1;
                }
            }

        }

    }

    #endregion

    #region 炸类相关，把炸类相关的计算都放在这里吧

    public static int SpringRollFriedLevel = 0;

    #endregion


    public static string GetRateShowed()
    {
        // Defaults to "y" when the key is missing.
        var rateShowed = PlayerPrefs.GetString("RateShowed", "y");
        return rateShowed;
    }

    public static void SetRateShowed(string rateShowed)
    {
        PlayerPrefs.SetString("RateShowed", rateShowed);
    }

    #region 煎煮类相关的代码

    public static void SetAutoShowMore(string AutoShowMore)
    {
        PlayerPrefs.SetString("AutoShowMore", AutoShowMore);
    }

    public static string GetAutoShowMore()
    {
        var AutoShowMore = PlayerPrefs.GetString("AutoShowMore", "n");

        return AutoShowMore;
    }

    /// <summary>
    /// Stores the argument under the "PlayedSteak" key that GetPlayedSteak reads, with "n" as its
    /// default.
    /// </summary>
    public static void SetPlaySteak(string PlayedDonut)
    {
        PlayerPrefs.SetString("PlayedSteak", PlayedDonut);

    }

    public static string GetPlayedSteak()
    {
        var played = PlayerPrefs.GetString("PlayedSteak", "n");
        return played;

    }


    #endregion

    #region 货币相关的操作

    public static int GetCoins()
    {
        // Besides returning the saved coins, refreshes the static TotalCoins; SetCoins writes only
        // PlayerPrefs and leaves TotalCoins as it was.
        TotalCoins = PlayerPrefs.GetInt("Coins", 0);

        return TotalCoins;
    }

    public static void SetCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }

    #endregion

    public static string GetFirstTimeEnter()
    {
        return PlayerPrefs.GetString("FirstTimeEnter", "y");
    }

    public static void SetFirstTimeEnter(string YesOrNo)
    {
        PlayerPrefs.SetString("FirstTimeEnter", YesOrNo);
    }

    public static string GetFirstTimeParade()
    {
        return PlayerPrefs.GetString("FirstTimeParade", "y");
    }

    public static void SetFirstTimeParade(string YesOrNo)
    {
        PlayerPrefs.SetString("FirstTimeParade", YesOrNo);
    }

    public static string GetKaoYaIsLock()
    {
        // KaoYaLock and SteakLock default to "y", while BaoZiLock below defaults to "n".
        var jiaoziLock = PlayerPrefs.GetString("KaoYaLock", "y");

        return jiaoziLock;
    }

    public static void SetKaoYaIsLock(string jiaoziLock)
    {
        PlayerPrefs.SetString("KaoYaLock", jiaoziLock);
    }

    public static string GetBaoZiIsLock()
    {
        var baoziLock = PlayerPrefs.GetString("BaoZiLock", "n");

        return baoziLock;
    }

    public static void SetBaoZiIsLock(string baoziLock)
    {
        PlayerPrefs.SetString("BaoZiLock", baoziLock);
    }

    public static string GetSteakIsLock()
    {
        var steakLock = PlayerPrefs.GetString("SteakLock", "y");

        return steakLock;
    }

    public static void SetSteakIsLock(string steakLock)
    {
        PlayerPrefs.SetString("SteakLock", steakLock);
    }

    void Start()
    {
    }

    #region 火锅相关的操作  


    /// <summary>
    /// Picks a random current dish and a different "wrong" dish from HotPotList, loading the list
    /// from the database first if it is null or empty.
    /// </summary>
    public static void PickAFood()
    {
        if (HotPotList == null || HotPotList.Count <= 0)
        {
            InitHotPotList();
        }

        #region 随机挑选一个菜品  

        // UnityEngine.Random.Range with ints excludes the upper bound, so the index stays within 0
        // to Count-1.
        var singleFood = UnityEngine.Random.Range(0, HotPotList.Count);
        GameData2.CurrentHotPot = HotPotList[singleFood];
        // The wrong dish is drawn only from entries whose KeyWord differs from the current one;
        // every entry sharing that KeyWord is excluded, so at least two distinct KeyWords are
        // needed for foodList2 to have an element to index.
        var foodList2 = HotPotList.Where(s => s.KeyWord != GameData2.CurrentHotPot.KeyWord).ToList();
        var _wrong = UnityEngine.Random.Range(0, foodList2.Count);
        CurrentWrong = foodList2[_wrong];
        #endregion
    }

    /// <summary>
    /// Rebuilds HotPotList from tb_hotpot, replacing any list already held.
    /// </summary>
    public static void InitHotPotList()
    {
        // The writable copy of the database lives in the persistent data path; the same
        // copy-on-missing steps open UpdateData and both cooking loaders.
        var AssetDBPath = Application.persistentDataPath + "/Game.db";

        // Copying only when the file is absent keeps later writes, such as unlocks from
        // UpdateData, instead of replacing them with the packaged database.
        if (!File.Exists(AssetDBPath))
        {
            // The jar:file URL reads Game.db from inside the Android APK's assets folder, which is
            // not a plain file path.
            var dbPath = "jar:file://" + Application.dataPath + "!/assets/Game.db";
            var loader = new WWW(dbPath);
            while (!loader.isDone) { }
            File.WriteAllBytes(AssetDBPath, loader.bytes);
        }

        var dataBase = new DbAccess("URI=file:" + AssetDBPath);

        HotPotList = new List<HotPotInfo>();
        // Rows are ordered by ID, so list order follows the table IDs; ID is aliased to OrderID to
        // match the column lookups below.
        var orderInfoReader = dataBase.ExecuteQuery("select ID as OrderID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,IsSpicy,FoodEatable,Stars from tb_hotpot  order by ID");
        while (orderInfoReader.Read())
        {
            HotPotInfo foodModel = new HotPotInfo();
            foodModel.OrderID = orderInfoReader.GetInt32(orderInfoReader.GetOrdinal("OrderID"));
            foodModel.OrderName = orderInfoReader.GetString(orderInfoReader.GetOrdinal("OrderName"));
            foodModel.KeyWord = orderInfoReader.GetString(orderInfoReader.GetOrdinal("KeyWord"));
            foodModel.MaterialSheng = orderInfoReader.GetString(orderInfoReader.GetOrdinal("MaterialSheng"));
            foodModel.MaterialShu = orderInfoReader.GetString(orderInfoReader.GetOrdinal("MaterialShu"));
            foodModel.IsSpicy = orderInfoReader.GetBoolean(orderInfoReader.GetOrdinal("IsSpicy"));
            // Stars is read as a 16-bit integer, as in the cooking loaders.
            foodModel.Stars = orderInfoReader.GetInt16(orderInfoReader.GetOrdinal("Stars"));
            foodModel.FoodOnPlate = orderInfoReader.GetString(orderInfoReader.GetOrdinal("FoodOnPlate"));
            foodModel.FoodEatable = orderInfoReader.GetString(orderInfoReader.GetOrdinal("FoodEatable"));

            HotPotList.Add(foodModel);
        }

        // The connection is closed once all rows have been copied into HotPotInfo objects.
        dataBase.CloseSqlConnection();
    }
    #endregion


    #region 包子类操作
    /// <summary>
    /// Unlocks the row after the given one, e.g. orderID 2 sets Islock=0 on row 3, in the table the
    /// last loader read (tb_baozi or tb_jiaozi).
    /// </summary>
    public static void UpdateData(int orderID)
    {
        var AssetDBPath = Application.persistentDataPath + "/Game.db";

        if (!File.Exists(AssetDBPath))
        {
            var dbPath = "jar:file://" + Application.dataPath + "!/assets/Game.db";
            var loader = new WWW(dbPath);
            while (!loader.isDone) { }
            File.WriteAllBytes(AssetDBPath, loader.bytes);
        }

        var dataBase = new DbAccess("URI=file:" + AssetDBPath);

        // Uses whichever table the most recent InitBaoZi or InitJiaoZi loader set, so an unlock
        // applies to the game last loaded.
        var tableName = CookingTable;

        // Only the database row changes; CookingInfoList in memory keeps the old IsLock until a
        // loader runs again.
        dataBase.ExecuteQuery("update " + tableName + " set Islock=0  where ID=" + (orderID + 1) + "");

        dataBase.CloseSqlConnection();
    }

    /// <summary>
    /// Loads the jiaozi orders into CookingInfoList, replacing any list from the baozi loader.
    /// </summary>
    public static void InitJiaoZiCookingInfoList()
    {
        var AssetDBPath = Application.persistentDataPath + "/Game.db";

        if (!File.Exists(AssetDBPath))
        {
            var dbPath = "jar:file://" + Application.dataPath + "!/assets/Game.db";
            var loader = new WWW(dbPath);
            while (!loader.isDone) { }
            File.WriteAllBytes(AssetDBPath, loader.bytes);
        }

        var dataBase = new DbAccess("URI=file:" + AssetDBPath);

        CookingInfoList = new List<CookingInfo>();
        // Set before reading, so UpdateData targets tb_jiaozi from now on.
        CookingTable = "tb_jiaozi";
        var orderInfoReader = dataBase.ExecuteQuery("select ID as OrderID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite from tb_jiaozi order by ID");
        while (orderInfoReader.Read())
        {
            CookingInfo cookingModel = new CookingInfo();
            cookingModel.OrderID = orderInfoReader.GetInt32(orderInfoReader.GetOrdinal("OrderID"));
            cookingModel.OrderName = orderInfoReader.GetString(orderInfoReader.GetOrdinal("OrderName"));
            cookingModel.Step1 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step1"));
            cookingModel.Step2 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step2"));
            cookingModel.Step3 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step3"));
            cookingModel.Step4 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step4"));
            cookingModel.Step5 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step5"));
            cookingModel.Material = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Material"));
            cookingModel.IsLock = orderInfoReader.GetBoolean(orderInfoReader.GetOrdinal("IsLock"));
            cookingModel.Stars = orderInfoReader.GetInt16(orderInfoReader.GetOrdinal("Stars"));
            cookingModel.FinalSprite = orderInfoReader.GetString(orderInfoReader.GetOrdinal("FinalSprite"));
            CookingInfoList.Add(cookingModel);
        }

        dataBase.CloseSqlConnection();
    }

    /// <summary>
    /// Unlocks the order after OrderID only while the static CurrentOrderID is below 3, i.e. 1 or
    /// 2; the check uses CurrentOrderID, not the OrderID argument.
    /// </summary>
    public static void UnlockJiaoZiNextLevel(int OrderID, int Stars)
    {
        if (CurrentOrderID < 3)
        {
            UpdateData(OrderID);
        }
    }

    #endregion

    /// <summary>
    /// OrderID of the order being played; starts at 1.
    /// </summary>
    public static int CurrentOrderID = 1;
    public static int CurrentStageIndex = 4;

    /// <summary>
    /// Filled by InitBaoZiCookingInfoList or InitJiaoZiCookingInfoList; null until one of them
    /// runs.
    /// </summary>
    public static IList<CookingInfo> CookingInfoList;
    // The table CookingInfoList was read from; UpdateData unlocks orders there.
    public static string CookingTable = "tb_baozi";

    /// <summary>
    /// Ingredient objects for one stage of one order, rebuilt by InitCookingObjectList.
    /// </summary>
    public static IList<CookingObject> CookingObjectList;

    #region 初始包子每个阶段的材料

    /// <summary>
    /// Turns one stage's Step text of the given order into a list of CookingObject items, one per
    /// name.
    /// </summary>
    public static void InitCookingObjectList(int orderID, int stage)
    {
        CookingObjectList = new List<CookingObject>();
        string stageString = string.Empty;

        // Takes the first record with that OrderID; with no match, indexing the empty list throws
        // ArgumentOutOfRangeException.
        var cookingInfoModel = GameData2.CookingInfoList.Where(s => s.OrderID == orderID).ToList()[0];
        // Stages outside 1 to 5 leave stageString empty, which yields an empty list.
        if (stage == 1)
        {
            stageString = cookingInfoModel.Step1;
        }
        else if (stage == 2)
        {
            stageString = cookingInfoModel.Step2;
        }
        else if (stage == 3)
        {
            stageString = cookingInfoModel.Step3;
        }
        else if (stage == 4)
        {
            stageString = cookingInfoModel.Step4;
        }
        else if (stage == 5)
        {
            stageString = cookingInfoModel.Step5;
        }

        CookingObjectList.Clear();

        // A step whose text contains "done" in any letter case yields no objects.
        if (!stageString.ToLower().Contains("done") && !string.IsNullOrEmpty(stageString))
        {
            // Names are separated by '|'; for example "flour|water|meat" gives three objects, and
            // a trailing '|' would add one with an empty name.
            var array = stageString.Split('|');
            CookingObject s;
            foreach (var t in array)
            {
                s = new CookingObject();
                s.ObjectName = t;
                CookingObjectList.Add(s);
            }
        }

    }

    #endregion

    #region 检查是否锁定
    /// <summary>
    /// Returns the IsLock flag of the first loaded order with this OrderID, as read by the last
    /// loader; a missing OrderID throws on the [0] index.
    /// </summary>
    public static bool CheckLock(int orderID)
    {
        var temps = GameData2.CookingInfoList.Where(s => s.OrderID == orderID).ToList()[0];
        if (temps.IsLock)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 寿司类的游戏代码
    public static float AverageDistance = 1.5f;

    public static int CurrnetSushiPiece = 0;

    /// <summary>
    /// Per-piece distances and positions for the sushi game; TotalDistance and CurrentProgressIndex
    /// are shared progress values.
    /// </summary>
    public static float Piece1Distance = 0;
    public static float Piece2Distance = 0;
    public static float Piece3Distance = 0;

    public static float TotalDistance = 0;

    public static Vector3 Piece1Pos1;
    public static Vector3 Piece2Pos1;
    public static Vector3 Piece1Pos2;
    public static Vector3 Piece2Pos2;

    public static int CurrentProgressIndex = 0;


    /// <summary>
    /// Maps a distance to 1–3 points using thirds of DistanceDemand; smaller distances score more.
    /// </summary>
    public static int CalculateScoreByDistance(float _distance, int piece)
    {
        int _score = 0;

        // With DistanceDemand 1.5 the bands are 1.0–1.5 for 1 point, 0.5–1.0 for 2 and 0–0.5 for
        // 3; all bounds are strict, so exactly 0, 0.5, 1.0 or any value of 1.5 and above scores 0.
        if (_distance > DistanceDemand * 2 / 3 && _distance < DistanceDemand)
        {
            _score = 1;
        }
        else if (_distance > DistanceDemand * 1 / 3 && _distance < DistanceDemand * 2 / 3)
        {
            _score = 2;
        }
        else if (_distance > 0 && _distance < DistanceDemand * 1 / 3)
        {
            _score = 3;
        }

        return _score;
    }

    #endregion

    /// <summary>
    /// Scores the frying result by how far through TotalFriedTime the elapsed FriedTimePass has
    /// reached, split into thirds.
    /// </summary>
    public static int GetScoreByLevel(int level)
    {
        // For example 4 seconds passed out of 10 gives 0.4, which falls in the middle band.
        var percent = GameData2.FriedTimePass / GameData2.TotalFriedTime;
        Debug.Log(percent);
        var score = 0;

        if (percent >= 0.0f && percent < 0.333333f)
        {
            score = 2;
        }
        else if (percent >= 0.333333f && percent < 0.666667f)
        {
            score = 2;
        }
        else
        {
            score = 2;
        }


        return score;

    }

    #region 初始化包子订单信息相关

    /// <summary>
    /// Loads the baozi orders into CookingInfoList, replacing any list from the jiaozi loader.
    /// </summary>
    public static void InitBaoZiCookingInfoList()
    {
        var AssetDBPath = Application.persistentDataPath + "/Game.db";

        if (!File.Exists(AssetDBPath))
        {
            var dbPath = "jar:file://" + Application.dataPath + "!/assets/Game.db";
            var loader = new WWW(dbPath);
            while (!loader.isDone) { }
            File.WriteAllBytes(AssetDBPath, loader.bytes);
        }

        var dataBase = new DbAccess("URI=file:" + AssetDBPath);

        CookingInfoList = new List<CookingInfo>();
        // Set before reading, so UpdateData targets tb_baozi afterwards.
        CookingTable = "tb_baozi";
        var orderInfoReader = dataBase.ExecuteQuery("select ID as OrderID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite from tb_baozi order by ID");
        while (orderInfoReader.Read())
        {
            CookingInfo cookingModel = new CookingInfo();
            cookingModel.OrderID = orderInfoReader.GetInt32(orderInfoReader.GetOrdinal("OrderID"));
            cookingModel.OrderName = orderInfoReader.GetString(orderInfoReader.GetOrdinal("OrderName"));
            cookingModel.Step1 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step1"));
            cookingModel.Step2 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step2"));
            cookingModel.Step3 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step3"));
            cookingModel.Step4 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step4"));
            cookingModel.Step5 = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Step5"));
            cookingModel.Material = orderInfoReader.GetString(orderInfoReader.GetOrdinal("Material"));
            cookingModel.IsLock = orderInfoReader.GetBoolean(orderInfoReader.GetOrdinal("IsLock"));
            cookingModel.Stars = orderInfoReader.GetInt16(orderInfoReader.GetOrdinal("Stars"));
            cookingModel.FinalSprite = orderInfoReader.GetString(orderInfoReader.GetOrdinal("FinalSprite"));
            CookingInfoList.Add(cookingModel);
        }

        dataBase.CloseSqlConnection();
    }


    #endregion


}
