/*
 * Runs the spring roll stages using GameData. Start subscribes to "SM_LoadNextStage", initialises
 * the spring roll cooking info and instantiates a Resources prefab for each CookingObject of the
 * current order and stage. On notification, a coroutine waits one second, plays the whip clip and
 * sends each "Ingrediant"-tagged object right. After a second pause it increments
 * CurrentStageIndex and reloads the list. An empty list triggers notifications that hide the
 * countdown and show the next button; otherwise the new prefabs are spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpringRollStageManager : MonoBehaviour {
    public AudioClip clipWhip;

	// Use this for initialization
	void Start () {

        // The handler below is reached through this subscription.
        NotificationCenter.DefaultCenter().AddObserver(this, "SM_LoadNextStage");
        GameData.InitSpringRollCookingInfoList();

        SM_LoadCurrentStage();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SM_LoadCurrentStage()
    {
       
        // Rebuilds GameData.CookingObjectList for the current indices before anything is spawned.
        GameData.InitCookingObjectList(GameData.CurrentOrderID, GameData.CurrentStageIndex);
        
        foreach (BaseData.CookingObject one in GameData.CookingObjectList) {
            GameObject BackImageObj = (GameObject)Instantiate(Resources.Load(one.ObjectName));
            // Strips "(Clone)" so the instance name matches the prefab's name.
            BackImageObj.name = BackImageObj.name.Replace("(Clone)", "");

        }
  

    }

    void SM_LoadNextStage()
    {

        StartCoroutine(SM_StartLoadNextStage());
        

    }

    IEnumerator SM_StartLoadNextStage()
    {

        yield return new WaitForSeconds(1f);

        // Resets the piece counter before the new stage starts.
        GameData.CurrnetSushiPiece = 0;

        //鞭のサウンドPlay
        if (clipWhip != null) {
            SoundManager.instance.PlaySingle(clipWhip);
        }

        GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant"); ;
        foreach (GameObject one in objs) {

            // A fixed velocity of 100 units to the right sends each ingredient away at the same
            // speed.
            one.GetComponent<Rigidbody2D>().velocity = Vector3.right * 100;
        }

        yield return new WaitForSeconds(1f);



        // Advanced first, so the next call loads the following stage.
        GameData.CurrentStageIndex++;
        //他初期化
        GameData.InitCookingObjectList(GameData.CurrentOrderID, GameData.CurrentStageIndex);
        // A count of zero means no stage remains, and the loop below spawns nothing.
        if (GameData.CookingObjectList.Count <= 0) {
            NotificationCenter.DefaultCenter().PostNotification(this, "UI_CountDown_Hide");
            NotificationCenter.DefaultCenter().PostNotification(this, "UI_Next_Show");
        }

        foreach (BaseData.CookingObject one in GameData.CookingObjectList) {
            GameObject BackImageObj = (GameObject)Instantiate(Resources.Load(one.ObjectName));
            BackImageObj.name = BackImageObj.name.Replace("(Clone)", "");

        }
    }
}
