/*
 * Makes sure the shared Game.db file exists in persistent storage, copying it out of the Android
 * package on first run. It then creates tb_baozi if needed, seeds three order rows and posts the
 * loading-finished notification. All of this runs synchronously in Start, so the notification goes
 * out only after the copy, table creation and inserts are done.
 */
using UnityEngine;
using System.IO;

public class DataBaseBaoZi : MonoBehaviour
{
	private DbAccess db;

	// Use this for initialization
	void Start ()
	{
		string filepath = Application.persistentDataPath + "/" + "Game.db";
		
		// The copy runs only when no file is present yet, so on later launches the stored
		// database, with any rows changed since, is opened as it is.
		if (!File.Exists (filepath)) {
			// The jar URL points inside the Android package, which File cannot read directly. The
			// bytes are read once the request has finished.
			WWW www = new WWW ("jar:file://" + Application.dataPath + "!/assets/Game.db");
			while (!www.isDone) { }
			File.WriteAllBytes (filepath, www.bytes);
		}
		
		DbAccess dba = new DbAccess ("URI=file:" + filepath);
		dba.ExecuteQuery("create table if not exists tb_baozi (ID INTEGER PRIMARY KEY, OrderName TEXT,Step1 TEXT,Step2 TEXT,Step3 TEXT,Step4 TEXT,Step5 TEXT,Step6 TEXT,Material TEXT,IsLock INTEGER,Stars INTEGER,FinalSprite TEXT)");
		// insert or ignore skips an ID already in the table, so rows 1 to 3 are written once and
		// their IsLock and Stars values are not reset on later starts. Step values are
		// '|'-separated name lists, and Step5 and Step6 are empty strings.
		dba.ExecuteQuery ("insert or ignore into tb_baozi (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Step6,Material,IsLock,Stars,FinalSprite) " +
			"values(1,'PorkScallion','BlenderBowlScallion|BlenderScallion|Scallion','SoySaurceBottle|SaltBottle|PlateFrom|PorkAddIngrediant|PickleManager'" +
			",'BlenderPork|BlenderBowlPork|Pork|PlateFrom','PutTogetherBaoZiBowlOne|PutTogetherBaoZiScoopOne|BaoZiOne1','','','ScallionBall|PorkRoll',0,0,'SpringRollWrapper4')");
		dba.ExecuteQuery ("insert or ignore into tb_baozi (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Step6,Material,IsLock,Stars,FinalSprite) " +
			"values(2,'BeefCarot','BlenderBowlCarot|BlenderCarot|Carot','SoySaurceBottle|SaltBottle|PlateFrom|BeefAddIngrediant|PickleManager'" +
			",'BlenderBeef|BlenderBowlBeef|BeefDumpling|PlateFrom','PutTogetherBaoZiBowlTwo|PutTogetherBaoZiScoopTwo|BaoZiTwo1','','','ScallionBall|PorkRoll',1,0,'SpringRollWrapper4')");
		dba.ExecuteQuery ("insert or ignore into tb_baozi (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Step6,Material,IsLock,Stars,FinalSprite) " +
			"values(3,'BeefMaize','BlenderBowlMaize|BlenderMaize|Maize','SoySaurceBottle|SaltBottle|PlateFrom|BeefAddIngrediant|PickleManager'" +
			",'BlenderBeef|BlenderBowlBeef|BeefDumpling|PlateFrom','PutTogetherBaoZiBowlThree|PutTogetherBaoZiScoopThree|BaoZiThree1','','','MushroomBall|BeefCubeBall',1,0,'SpringRollWrapper4')");
		
		dba.CloseSqlConnection();
		
		NotificationCenter.DefaultCenter ().PostNotification (this, "UI_Loading_LoadFinish");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
