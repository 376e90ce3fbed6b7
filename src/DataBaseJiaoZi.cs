/*
 * Readies the tb_jiaozi table in the shared Game.db. It copies the file out of the Android package
 * into persistent storage if it is missing, creates the table if needed, seeds three rows, closes
 * the connection and posts the loading-finished notification, all synchronously in Start.
 */
using UnityEngine;
using System.IO;

public class DataBaseJiaoZi : MonoBehaviour
{
	private DbAccess db;

	// Use this for initialization
	void Start ()
	{
		string filepath = Application.persistentDataPath + "/" + "Game.db";

		// Only a launch with no stored file copies it; afterwards the saved database is opened
		// directly.
		if (!File.Exists (filepath)) {
			// The jar URL reads the asset from inside the Android package. The bytes are read
			// once the request has finished.
			WWW www = new WWW ("jar:file://" + Application.dataPath + "!/assets/Game.db");
			while (!www.isDone) { }
			File.WriteAllBytes (filepath, www.bytes);
		}
		
		DbAccess dba = new DbAccess ("URI=file:" + filepath);
		dba.ExecuteQuery("create table if not exists tb_jiaozi (ID INTEGER PRIMARY KEY, OrderName TEXT,Step1 TEXT,Step2 TEXT,Step3 TEXT,Step4 TEXT,Step5 TEXT,Step6 TEXT,Material TEXT,IsLock INTEGER,Stars INTEGER,FinalSprite TEXT)");
		// Each insert gives all twelve columns. Step5 and Step6 are empty strings, and Material
		// lists two '|'-separated names. insert or ignore leaves any existing row with the same ID
		// untouched, so IsLock and Stars keep their stored values.
		dba.ExecuteQuery ("insert or ignore into tb_jiaozi (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Step6,Material,IsLock,Stars,FinalSprite) " +
		"values(1,'PorkScallion','BlenderBowlScallion|BlenderScallion|Scallion','SoySaurceBottle|SaltBottle|PlateFrom|PorkAddIngrediant|PickleManager'" +
		",'BlenderPork|BlenderBowlPork|Pork|PlateFrom','PutTogetherJiaoZiBowlOne|PutTogetherJiaoZiScoopOne|JiaoZiOne1','','','ScallionBall|PorkRoll',0,0,'JiaoZiPi4')");
		// Rows 2 and 3 start with IsLock 1 and FinalSprite 'JiaoZiPi5', while row 1 uses 0 and
		// 'JiaoZiPi4'.
		dba.ExecuteQuery ("insert or ignore into tb_jiaozi (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Step6,Material,IsLock,Stars,FinalSprite) " +
		"values(2,'BeefCarot','BlenderBowlCarot|BlenderCarot|Carot','SoySaurceBottle|SaltBottle|PlateFrom|BeefAddIngrediant|PickleManager'" +
		",'BlenderBeef|BlenderBowlBeef|BeefDumpling|PlateFrom','PutTogetherJiaoZiBowlTwo|PutTogetherJiaoZiScoopTwo|JiaoZiTwo1','','','ScallionBall|PorkRoll',1,0,'JiaoZiPi5')");
		dba.ExecuteQuery ("insert or ignore into tb_jiaozi (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Step6,Material,IsLock,Stars,FinalSprite) " +
		"values(3,'BeefMaize','BlenderBowlMaize|BlenderMaize|Maize','SoySaurceBottle|SaltBottle|PlateFrom|BeefAddIngrediant|PickleManager'" +
		",'BlenderBeef|BlenderBowlBeef|BeefDumpling|PlateFrom','PutTogetherJiaoZiBowlThree|PutTogetherJiaoZiScoopThree|JiaoZiThree1','','','MushroomBall|BeefCubeBall',1,0,'JiaoZiPi5')");
		
		dba.CloseSqlConnection();
		
		NotificationCenter.DefaultCenter ().PostNotification (this, "UI_Loading_LoadFinish");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
