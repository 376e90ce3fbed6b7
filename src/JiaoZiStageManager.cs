/*
 * Loads cooking stages from GameData2 state. Start subscribes to "SM_LoadNextStage", initialises
 * the dumpling cooking info and spawns one Resources prefab per CookingObject of the current order
 * and stage. When notified, a coroutine waits a second, plays the whip clip and pushes every
 * "Ingrediant"-tagged object to the right. After another second it advances CurrentStageIndex and
 * rebuilds the object list. If the list is empty it posts notifications that hide the countdown
 * and show the next button; otherwise it spawns that stage's prefabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JiaoZiStageManager : MonoBehaviour {

    public AudioClip clipWhip;

	// Use this for initialization
	void Start () {

        // Subscribes under the name of the handler below, which starts the stage transition.
        NotificationCenter.DefaultCenter().AddObserver(this, "SM_LoadNextStage");
        GameData2.InitJiaoZiCookingInfoList();

        SM_LoadCurrentStage();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SM_LoadCurrentStage()
    {
       
        // Fills GameData2.CookingObjectList, which the loop reads; it must run before spawning.
        GameData2.InitCookingObjectList(GameData2.CurrentOrderID, GameData2.CurrentStageIndex);
        
        foreach (BaseData.CookingObject one in GameData2.CookingObjectList) {
            GameObject BackImageObj = (GameObject)Instantiate(Resources.Load(one.ObjectName));
            // Removes Unity's "(Clone)" suffix so the instance keeps the prefab's own name.
            BackImageObj.name = BackImageObj.name.Replace("(Clone)", "");

        }
  

    }

    void SM_LoadNextStage()
    {

        StartCoroutine(SM_StartLoadNextStage());
        

    }

    IEnumerator SM_StartLoadNextStage()
    {

        // The delay runs before the whip sound and the push.
        yield return new WaitForSeconds(1f);

        GameData2.CurrnetSushiPiece = 0;

        //鞭のサウンドPlay
        if (clipWhip != null) {
            SoundManager.instance.PlaySingle(clipWhip);
        }

        GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant"); ;
        foreach (GameObject one in objs) {

            // Sets the velocity directly rather than applying a force, so every ingredient leaves
            // at the same speed.
            one.GetComponent<Rigidbody2D>().velocity = Vector3.right * 100;
        }

        yield return new WaitForSeconds(1f);



        // Incremented before rebuilding, so the list describes the following stage.
        GameData2.CurrentStageIndex++;
        //他初期化
        GameData2.InitCookingObjectList(GameData2.CurrentOrderID, GameData2.CurrentStageIndex);
        // An empty list means no further stage exists; the spawning loop below then does nothing.
        if (GameData2.CookingObjectList.Count <= 0) {
            NotificationCenter.DefaultCenter().PostNotification(this, "UI_CountDown_Hide");
            NotificationCenter.DefaultCenter().PostNotification(this, "UI_Next_Show");
        }

        foreach (BaseData.CookingObject one in GameData2.CookingObjectList) {
            GameObject BackImageObj = (GameObject)Instantiate(Resources.Load(one.ObjectName));
            BackImageObj.name = BackImageObj.name.Replace("(Clone)", "");

        }
    }
}
