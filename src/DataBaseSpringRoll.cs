/*
 * Readies the tb_springroll table in the shared Game.db. It copies the file out of the Android
 * package into persistent storage when no copy exists, creates the table if needed, seeds three
 * rows, closes the connection and posts the loading-finished notification, all synchronously in
 * Start.
 */
using UnityEngine;
using System.IO;

public class DataBaseSpringRoll : MonoBehaviour
{
	private DbAccess db;

	// Use this for initialization
	void Start ()
	{
		string filepath = Application.persistentDataPath + "/" + "Game.db";
		
		if (!File.Exists (filepath)) {
			// Reads the bundled asset from inside the Android package. The bytes are read once the
			// request has finished.
			WWW www = new WWW ("jar:file://" + Application.dataPath + "!/assets/Game.db");
			// Blocks Start until the request completes.
			while (!www.isDone) { }
			File.WriteAllBytes (filepath, www.bytes);
		}

		DbAccess dba = new DbAccess ("URI=file:" + filepath);
		dba.ExecuteQuery("create table if not exists tb_springroll (ID INTEGER PRIMARY KEY, OrderName TEXT,Step1 TEXT,Step2 TEXT,Step3 TEXT,Step4 TEXT,Step5 TEXT,Step6 TEXT,Material TEXT,IsLock INTEGER,Stars INTEGER,FinalSprite TEXT)");
		// These inserts list eleven columns without Step6, so a newly added row stores NULL there.
		// insert or ignore keeps any existing row with the same ID, preserving its IsLock and
		// Stars.
		dba.ExecuteQuery ("insert or ignore into tb_springroll (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite) " +
			"values(1,'PorkScallion','BlenderBowlScallion|BlenderScallion|Scallion','SoySaurceBottle|SaltBottle|PlateFrom|PorkAddIngrediant|PickleManager'" +
			",'BlenderPork|BlenderBowlPork|Pork|PlateFrom','PutTogetherBowlPorkOne|PutTogetherBowlScallionOne|PutTogetherScoopOne|SpringRollOne1','','ScallionBall|PorkRoll',0,0,'SpringRollWrapper4')");
		// Row 2 fills only Step1 and Step2, the latter holding the assembly list that rows 1 and 3
		// keep in Step4. Step3 to Step5 are empty strings.
		dba.ExecuteQuery ("insert or ignore into tb_springroll (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite) " +
			"values(2,'ShrimpCelery','BlenderBowlCelery|BlenderCelery|Celery','PutTogetherBowlShrimpTwo|PutTogetherBowlCeleryTwo|PutTogetherScoopTwo|SpringRollTwo1','','','','CeleryBall|BeefCubeBall',1,0,'SpringRollWrapper4')");
		dba.ExecuteQuery ("insert or ignore into tb_springroll (ID,OrderName,Step1,Step2,Step3,Step4,Step5,Material,IsLock,Stars,FinalSprite) " +
			"values(3,'BeefMushroom','BlenderBowlMushroom|BlenderMushroom|Mushroom','SoySaurceBottle|SaltBottle|PlateFrom|BeefAddIngrediant|PickleManager'" +
			",'BlenderBeef|BlenderBowlBeef|Beef|PlateFrom','PutTogetherBowlBeefThree|PutTogetherBowlMushroomThree|PutTogetherScoopThree|SpringRollThree1','','MushroomBall|BeefCubeBall',1,0,'SpringRollWrapper4')");
		
		dba.CloseSqlConnection();
		
		NotificationCenter.DefaultCenter ().PostNotification (this, "UI_Loading_LoadFinish");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
