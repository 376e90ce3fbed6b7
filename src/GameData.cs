/*
 * Holds the game's shared state in static fields and keeps one GameData object alive across scene
 * loads. Level rows for a restaurant are read from a Game.db database file into CookingInfoList by
 * one of the two Init...CookingInfoList methods, and that must happen before InitCookingObjectList
 * or CheckLock look up an order. InitCookingObjectList then splits one stage's step text into
 * CookingObjectList. At the end of a round, CalculateStars turns the stored piece distances and
 * fry level into per-piece and total stars. UpdateData writes unlock and star progress back to the
 * database, while coins and a lock flag are kept in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Data;
using System.IO;

public class GameData : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake and stays null until a GameData component has woken.
    /// </summary>
    public static GameData instance = null;

    //当前选择的餐厅 0为春卷馆,1为包子铺
    public static int RestaurantIndex = 2;

    //是否是第一次进入游戏
    public static bool FirstTimeEnter = true;

    //显示提示
    public static bool IsTips = true;

    public static int FillIndex = 1;

    //当前制作寿司的块数
    public static int CurrnetSushiPiece = 0;

    //设置关卡的序号
    public static int CurrentOrderID = 1;

    //设置环节的序号
    public static int CurrentStageIndex = 4;

    //设置角色索引
    public static int CurrentCharactorIndex = 1;

    //已经过时间
    public static float SecondsPassed = 0;
    //寿司一共花费的实际
    public static float SecondsThisRound = 100 / 1.0f;

    //炸锅的总时间
    public static float TotalFriedTime = 7f;

    //炸锅时间
    public static float FriedTimePass = 0;

    //最佳适合炸的时间
    public static float BestFriedTime;

    //均值
    public static float AverageDistance = 0.5f;

    //春卷炸的等级
    public static int SpringRollFriedLevel = 0;

    //炸的类型
    public enum FriedType
    {
        /// <summary>
        /// HaveFried scores each piece half on placement and half on fry level, while DontHaveFried
        /// scores on placement alone.
        /// </summary>
        HaveFried,
        DontHaveFried,
    }

    //总星星数
    public static int StarsTotal = 3;

    //当前金币数量
    public static int Coins = 0;

    //第一份寿司的星星数
    public static int Piece1Star = 0;

    //第二份寿司的星星数
    public static int Piece2Star = 0;
    //第当前的进度点数 0 1 2 分别表示海苔 大米 食材
    public static int CurrentProgressIndex = 0;

    //======================豆知识的相关内容
    public static Vector3[] tipsPoses = new Vector3[] { new Vector3(-6.19f, 3.11f, -8), new Vector3(4.8f, 0, -8),new Vector3(-6.19f, -2.75f, -8)};

    //制作中的全部原材料
    public static IList<BaseData.CookingObject> CookingObjectList;

    //阶段信息表
    public static IList<BaseData.CookingInfo> CookingInfoList;

    //第一寿司目标点1
    public static Vector3 Piece1Pos1;

    //第二寿司目标点1
    public static Vector3 Piece2Pos1;

    //第一寿司目标点2
    public static Vector3 Piece1Pos2;

    //第二寿司目标点2
    public static Vector3 Piece2Pos2;

    //第三寿司目标点1
    public static Vector3 Piece3Pos1;

    //第三寿司目标点2
    public static Vector3 Piece3Pos2;

    //第一寿司距离差
    public static float Piece1Distance;
    //第二寿司距离差

    public static float Piece2Distance;
    //第三寿司距离差

    public static float Piece3Distance;

    //最大距离
    public const float DistanceDemand = 0.5f;

    //最佳火候
    public const int BestFriedLevel = 7;



    /// <summary>
    /// The first GameData to wake becomes instance and is kept across scene loads; any later copy
    /// destroys its own GameObject, so only one stays alive.
    /// </summary>
    private void Awake()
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
        DontDestroyOnLoad(gameObject);
    }

    //初始化制作阶段中的所有物品信息
    public static void InitCookingObjectList(int orderID, int stage)
    {
        //从CookingInfo提取信息
        CookingObjectList = new List<BaseData.CookingObject>();
        string steps = string.Empty;
        // Takes the first loaded row with this OrderID; ToList()[0] throws
        // ArgumentOutOfRangeException when no row matches, so the matching restaurant list must
        // already be loaded.
        BaseData.CookingInfo obj = CookingInfoList.Where(s => s.OrderID == orderID).ToList()[0];

        // Stages 1 to 5 pick Step1 to Step5; any other stage leaves steps empty, which returns
        // below with an empty list.
        if (stage == 1)
        {
            steps = obj.Step1;
        }
        else if (stage == 2)
        {
            steps = obj.Step2;
        }
        else if (stage == 3)
        {
            steps = obj.Step3;
        }
        else if (stage == 4)
        {
            steps = obj.Step4;
        }
        else if (stage == 5)
        {
            steps = obj.Step5;
        }

        CookingObjectList.Clear();

        // A step containing "done" in any letter case, or an empty step, leaves CookingObjectList
        // empty.
        if (steps.ToLower().Contains("done") || string.IsNullOrEmpty(steps))
        {
            return;
        }

        // Each '|'-separated part becomes one CookingObject named by that text, in order; for
        // example "A|B" yields two objects, A then B.
        string[] obis = steps.Split('|');

        BaseData.CookingObject _c;

        foreach (var item in obis)
        {
            _c = new BaseData.CookingObject();
            _c.ObjectName = item;
            CookingObjectList.Add(_c);
        }

    }


    //获取金币数量
    public static int GetCoins()
    {
        // Reads the saved value on every call, defaulting to 0 when no key exists, and refreshes
        // the static Coins with it.
        Coins = PlayerPrefs.GetInt("Coins", 0);
        return Coins;
    }

    //设置金币数量
    public static void SetCoins(int coins)
    {
        // Only writes PlayerPrefs, so the static Coins field keeps its old value until GetCoins is
        // called again.
        PlayerPrefs.SetInt("Coins", coins);
    }

    //获取包子的解锁情况
    public static string GetBaoZiIsLock()
    {
        // Returns the stored string, or "y" when nothing has been saved yet.
        string baoziLock = PlayerPrefs.GetString("BaoZiLock", "y");

        return baoziLock;
    }

    //设置子包的解锁情况
    public static void SetBaoZiIsLock(string baoziLock)
    {
        PlayerPrefs.SetString("BaoZiLock", baoziLock);
    }
    //检查这一关是否已经解锁
    public static bool CheckLock(int orderID)
    {
        // Throws the same way as InitCookingObjectList when no loaded row has this OrderID; the
        // answer is the IsLock value read at load time, not a fresh database query.
        BaseData.CookingInfo obj = CookingInfoList.Where(s => s.OrderID == orderID).ToList()[0];

        if (obj.IsLock)
        {
            return true;
        }

        return false;
    }


    //===========开始是关于游戏数据库相关操作===========//

    //是否解锁下一关 和 重刷星星进度 
    public static void UnlockNextLevel(int RestaurantIndex, int OrderID,int Stars)
    {

        //只有在当前关卡数小于最大关卡数的时候对数据库进行更新，否则直接返回
        if (CurrentOrderID >= 3)
        {     
            // The guard reads the static CurrentOrderID rather than the argument; when it is 3 or
            // more, no database write happens, so the round's stars are not stored either.
            return;
        }
        UpdateData(RestaurantIndex, OrderID, Stars);
       
    }

    /// <summary>
    /// 根据RestaurantIndex 和 当前的OrderId 去数据库中index 加1去更新数据
    /// (the stars go on the OrderId row itself)
    /// </summary>
    /// <param name="restaurantIndex"></param>
    /// <param name="orderID"></param>
    public static void UpdateData(int restaurantIndex, int orderID, int stars)
    {
        //设置数据库的路径 ，并判断数据库是否存在
        string _dbPath = Application.persistentDataPath + "/" + "Game.db";
        // On first run, copies Game.db from the packaged application archive into
        // persistentDataPath; the empty while loop blocks the calling thread until the read
        // finishes. The same copy step opens all three database methods.
        if (!File.Exists(_dbPath))
        {
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + "Game.db");
            while (!loadDB.isDone) { }
            File.WriteAllBytes(_dbPath, loadDB.bytes);
        }

        DbAccess _dba = new DbAccess("URI=file:" + _dbPath);


        string tableName;
        // Restaurant index 0 selects tb_springroll; every other value selects tb_baozi.
        if (restaurantIndex == 0)
        {
            tableName = "tb_springroll";
        }
        else
        {
            tableName = "tb_baozi";
        }

        // Unlocks the following level's row and stores the stars on the finished one. For example,
        // finishing order 2 clears Islock on ID 3 and stores the stars on ID 2.
        int _id = orderID + 1;

        _dba.ExecuteQuery("update " + tableName + " set Islock=0   where ID=" + _id + "");
        _dba.ExecuteQuery("update " + tableName + " set Stars=@0 where ID=@1", stars, orderID);
        _dba.CloseSqlConnection();
    }


    //取得春卷的关卡信息
    public static void InitSpringRollCookingInfoList()
    {
        //设置数据库的路径 ，并判断数据库是否存在
        string _dbPath = Application.persistentDataPath + "/" + "Game.db";
        if (!File.Exists(_dbPath))
        {
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + "Game.db");
            while (!loadDB.isDone) { }
            File.WriteAllBytes(_dbPath, loadDB.bytes);
        }

        DbAccess _dba = new DbAccess("URI=file:" + _dbPath);
        // Replaces the shared list outright, so afterwards CheckLock and InitCookingObjectList see
        // only tb_springroll orders, in ID order.
        CookingInfoList = new List<BaseData.CookingInfo>();

        IDataReader dr = _dba.ExecuteQuery("select ID as OrderID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite from tb_springroll  order by ID");

        while (dr.Read())
        {
            BaseData.CookingInfo obj = new BaseData.CookingInfo();
            obj.OrderID = dr.GetInt32(dr.GetOrdinal("OrderID"));
            obj.OrderName = dr.GetString(dr.GetOrdinal("OrderName"));
            obj.Step1 = dr.GetString(dr.GetOrdinal("Step1"));
            obj.Step2 = dr.GetString(dr.GetOrdinal("Step2"));
            obj.Step3 = dr.GetString(dr.GetOrdinal("Step3"));
            obj.Step4 = dr.GetString(dr.GetOrdinal("Step4"));
            obj.Step5 = dr.GetString(dr.GetOrdinal("Step5"));
            obj.Material = dr.GetString(dr.GetOrdinal("Material"));
            // IsLock is read as a boolean and Stars as a 16-bit integer, so those columns must
            // hold values the reader can convert to those types.
            obj.IsLock = dr.GetBoolean(dr.GetOrdinal("IsLock"));
            obj.Stars = dr.GetInt16(dr.GetOrdinal("Stars"));
            obj.FinalSprite = dr.GetString(dr.GetOrdinal("FinalSprite"));

            CookingInfoList.Add(obj);

        }
        _dba.CloseSqlConnection();
    }

    //=======================关于包子的数据库内容
    public static void InitBaoZiCookingInfoList()
    {
        //设置数据库的路径 ，并判断数据库是否存在
        string _dbPath = Application.persistentDataPath + "/" + "Game.db";
        if (!File.Exists(_dbPath))
        {
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + "Game.db");
            while (!loadDB.isDone) { }
            File.WriteAllBytes(_dbPath, loadDB.bytes);
        }

        DbAccess _dba = new DbAccess("URI=file:" + _dbPath);
        // Same loading as the tb_springroll method but from tb_baozi; whichever of the two ran
        // last owns CookingInfoList.
        CookingInfoList = new List<BaseData.CookingInfo>();

        IDataReader dr = _dba.ExecuteQuery("select ID as OrderID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite from tb_baozi order by ID");

        while (dr.Read())
        {
            BaseData.CookingInfo obj = new BaseData.CookingInfo();
            obj.OrderID = dr.GetInt32(dr.GetOrdinal("OrderID"));
            obj.OrderName = dr.GetString(dr.GetOrdinal("OrderName"));
            obj.Step1 = dr.GetString(dr.GetOrdinal("Step1"));
            obj.Step2 = dr.GetString(dr.GetOrdinal("Step2"));
            obj.Step3 = dr.GetString(dr.GetOrdinal("Step3"));
            obj.Step4 = dr.GetString(dr.GetOrdinal("Step4"));
            obj.Step5 = dr.GetString(dr.GetOrdinal("Step5"));
            obj.Material = dr.GetString(dr.GetOrdinal("Material"));
            obj.IsLock = dr.GetBoolean(dr.GetOrdinal("IsLock"));
            obj.Stars = dr.GetInt16(dr.GetOrdinal("Stars"));
            obj.FinalSprite = dr.GetString(dr.GetOrdinal("FinalSprite"));
            CookingInfoList.Add(obj);

        }
        _dba.CloseSqlConnection();
    }


    //=========================关于游戏结尾相关
    /// <summary>
    /// 计算最终得到的星星数
    /// </summary>
    public static void CalculateStars(FriedType friedType)
    {
        //计算分数
        float scorePiece1 = 0;
        if (friedType == FriedType.DontHaveFried)
        {
            // Placement scores 100 at zero distance and falls linearly to 0 at DistanceDemand; a
            // distance of 0.1 gives (0.5 - 0.1) / 0.5 * 100 = 80, and distances above 0.5 give
            // negative scores.
            scorePiece1 = (DistanceDemand - Piece1Distance) / DistanceDemand * 100; ;
            scorePiece1 += 0;
        }
        else if (friedType == FriedType.HaveFried)
        {
            // When fried, placement is worth at most 50 and the fry score adds up to 50; distance
            // 0.1 with SpringRollFriedLevel 4 gives 40 + 50 = 90.
            scorePiece1 = (DistanceDemand - Piece1Distance) / DistanceDemand * 50; ;
            float scorePiece2 = GameData.GetScoreFromLevel(SpringRollFriedLevel);
            scorePiece1 = scorePiece1 + scorePiece2;
        }
        float scorePiece3 = 0;

        // The second piece uses Piece2Distance but the same SpringRollFriedLevel, so both pieces
        // get the same fry score.
        if (friedType == FriedType.DontHaveFried)
        {
            scorePiece3 = (DistanceDemand - Piece2Distance) / DistanceDemand * 100;
            scorePiece3 += 0;
        }
        else if (friedType == FriedType.HaveFried)
        {
            scorePiece3 = (DistanceDemand - Piece2Distance) / DistanceDemand * 50;
            float scorePiece4 = GameData.GetScoreFromLevel(SpringRollFriedLevel);
            scorePiece3 = scorePiece3 + scorePiece4;
        }
        // The total is the plain mean of the two piece scores; with 90 and 60 it is 75, which
        // gives 3 total stars even though the second piece earns only 2.
        float scoreTotal = (scorePiece1 + scorePiece3) / 2;
        //70分表示前期比较乱  60寿司放到最佳位置的都是前面的那一半的时间
        //40分寿司师傅已基本失信

        if (scorePiece1 >= 70)
        {
            // Bands are 70 or more for 3 stars, 40 up to 70 for 2, and below 40 for 1; the final
            // else is reached only when the score is NaN, and then gives 0.
            Piece1Star = 3;
        }
        else if (scorePiece1 >= 40 && scorePiece1 < 70)
        {
            Piece1Star = 2;
        }
        else if (scorePiece1 < 40)
        {
            Piece1Star = 1;
        }
        else
        {
            Piece1Star = 0;
        }

        if (scorePiece3 >= 70)
        {
            Piece2Star = 3;
        }
        else if (scorePiece3 >= 40 && scorePiece3 < 70)
        {
            Piece2Star = 2;
        }
        else if (scorePiece3 < 40)
        {
            Piece2Star = 1;
        }
        else
        {
            Piece2Star = 0;
        }


        // The total score uses the same three bands as the individual pieces.
        if (scoreTotal >= 70)
        {
            StarsTotal = 3;
        }
        else if (scoreTotal >= 40 && scoreTotal < 70)
        {
            StarsTotal = 2;
        }
        else if (scoreTotal < 40)
        {
            StarsTotal = 1;
        }
        else
        {
            StarsTotal = 0;
        }

    }

    //给春卷打分
    public static float GetScoreFromLevel(int level)
    {
        float score = 0;
        // Scores rise by 10 from level 0 (10) to a peak of 50 at level 4, fall back by 10 to level
        // 8 (10), level 9 gives 5, and any level outside 0 to 9 scores 0.
        switch (level)
        {
            case 0:
                score = 10;
                break;
            case 1:
                score = 20;
                break;
            case 2:
                score = 30;
                break;
            case 3:
                score = 40;
                break;
            case 4:
                score = 50;
                break;
            case 5:
                score = 40;
                break;
            case 6:
                score = 30;
                break;
            case 7:
                score = 20;
                break;
            case 8:
                score = 10;
                break;
            case 9:
                score = 5;
                break;
        }
        return score;
    }
}
