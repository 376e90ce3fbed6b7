/*
 * Prepares the hot-pot data on startup: it copies Game.db from the Android package into persistent
 * storage when no copy exists yet, creates tb_hotpot if needed, seeds fourteen rows and then posts
 * the loading-finished notification. The same Game.db path is used by the other DataBase scripts,
 * each adding its own table, so whichever of them runs first does the copy. Everything happens
 * synchronously inside Start, in that order.
 */
using UnityEngine;
using System.IO;

public class DataBaseHotPot : MonoBehaviour
{
	private DbAccess db;

	// Use this for initialization
	void Start ()
	{
		string filepath = Application.persistentDataPath + "/" + "Game.db";
		
		// Skipped once the file exists, so later launches keep the stored database and any Stars
		// values written to it.
		if (!File.Exists (filepath)) {
			// On Android the bundled database sits inside the package and must be read through
			// this URL. The bytes are read once the request has finished.
			WWW www = new WWW ("jar:file://" + Application.dataPath + "!/assets/Game.db");
			// Spins on the main thread until the request completes, holding up Start and the frame
			// for as long as the read takes.
			while (!www.isDone) { }
			File.WriteAllBytes (filepath, www.bytes);
		}
		
		DbAccess dba = new DbAccess ("URI=file:" + filepath);
		// KeyWord is declared without a type, which SQLite accepts. The table is created only if
		// the copied file does not already contain it.
		dba.ExecuteQuery("create table if not exists tb_hotpot (ID INTEGER PRIMARY KEY, OrderName TEXT,KeyWord,FoodOnPlate TEXT,MaterialSheng TEXT,MaterialShu TEXT,FoodEatable TEXT,IsSpicy INTEGER,Stars INTEGER)");
		// The rows come in pairs that share KeyWord and material names and differ in OrderName
		// suffix and IsSpicy. Each ...Spicy row (odd ID) stores 0 and each ...Normal row (even ID)
		// stores 1. insert or ignore keeps an existing row with the same ID, so Stars is never
		// reset to 0 here.
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (1,'BaiCaiSpicy','BaiCai','BaiCai','BaiCaiSheng','BaiCaiShu','BaiCaiEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (2,'BaiCaiNormal','BaiCai','BaiCai','BaiCaiSheng','BaiCaiShu','BaiCaiEatable',1,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (3,'MeetBallSpicy','MeetBall','MeetBall','MeetBallSheng','MeetBallShu','MeetBallEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (4,'MeetBallNormal','MeetBall','MeetBall','MeetBallSheng','MeetBallShu','MeetBallEatable',1,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (5,'BeefSpicy','Beef','Beef','NiuRouSheng','NiuRouShu','BeefEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (6,'BeefNormal','Beef','Beef','NiuRouSheng','NiuRouShu','BeefEatable',1,0)");
		// For both Chicken rows, and further down for both Tofu rows, MaterialSheng and
		// MaterialShu hold the same name.
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (7,'ChickenSpicy','Chicken','Chicken','JiRou','JiRou','ChickenEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (8,'ChickenNormal','Chicken','Chicken','JiRou','JiRou','ChickenEatable',1,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (9,'BambooShootsSpicy','BambooShoots','BambooShoots','ZhuSun1Sheng','ZhuSun1Shu','BambooShootsEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (10,'BambooShootsNormal','BambooShoots','BambooShoots','ZhuSun1Sheng','ZhuSun1Shu','BambooShootsEatable',1,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (11,'FishSpicy','Fish','Fish','YuPianSheng','YuPianShu','FishEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (12,'FishNormal','Fish','Fish','YuPianSheng','YuPianShu','FishEatable',1,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (13,'TofuSpicy','Tofu','Tofu','DouFuSheng','DouFuSheng','TofuEatable',0,0)");
		dba.ExecuteQuery ("insert or ignore into tb_hotpot (ID,OrderName,KeyWord,FoodOnPlate,MaterialSheng,MaterialShu,FoodEatable,IsSpicy,Stars) values (14,'TofuNormal','Tofu','Tofu','DouFuSheng','DouFuSheng','TofuEatable',1,0)");

		dba.CloseSqlConnection();
        
        NotificationCenter.DefaultCenter ().PostNotification (this, "UI_Loading_LoadFinish");

      }
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
