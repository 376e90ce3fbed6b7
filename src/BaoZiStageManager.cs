/*
 * At scene start, loads the current order stage's cooking objects as prefabs. On an
 * "SM_LoadNextStage" notification it plays a whip sound, pushes the current ingredients offscreen,
 * advances the stage index and spawns the next stage's objects. If the next stage has no objects,
 * it hides the countdown and shows the next button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaoZiStageManager : MonoBehaviour {

	public AudioClip clipWhip;

	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "SM_LoadNextStage");

		GameData2.InitBaoZiCookingInfoList();
		SM_LoadCurrentStage();
	}
	
	void Update () {

	}

	void SM_LoadCurrentStage(){
		GameData2.InitCookingObjectList(GameData2.CurrentOrderID, GameData2.CurrentStageIndex);

		foreach(BaseData.CookingObject cookingObject in GameData2.CookingObjectList){
			GameObject obj = (GameObject)Instantiate(Resources.Load(cookingObject.ObjectName));
			// Stripping "(Clone)" makes the instance name equal the resource name, which
			// name-matched notifications such as "Destroyer_Me" rely on.
			obj.name = obj.name.Replace("(Clone)", "");
		}
	}

	void SM_LoadNextStage(){
		StartCoroutine(SM_StartLoadNextStage());
	}

	IEnumerator SM_StartLoadNextStage(){
		yield return new WaitForSeconds(1f);

		GameData2.CurrnetSushiPiece = 0;
		if(clipWhip != null){
			SoundManager.instance.PlaySingle(clipWhip);
		}

		GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant");
		foreach(GameObject obj in objs){
			// Every object tagged "Ingrediant" is sent right at 100 units per second.
			obj.GetComponent<Rigidbody2D>().velocity = Vector3.right * 100;
		}

		// The second pause lets the pushed ingredients leave before the next stage spawns.
		yield return new WaitForSeconds(1f);

		GameData2.CurrentStageIndex ++;
		GameData2.InitCookingObjectList(GameData2.CurrentOrderID, GameData2.CurrentStageIndex);

		// An empty list marks the order as finished; the loop below then spawns nothing.
		if(GameData2.CookingObjectList.Count <= 0){
			NotificationCenter.DefaultCenter().PostNotification(this, "UI_CountDown_Hide");
			NotificationCenter.DefaultCenter().PostNotification(this, "UI_Next_Show");
		}

		foreach(BaseData.CookingObject cookingObject in GameData2.CookingObjectList){
			GameObject obj = (GameObject)Instantiate(Resources.Load(cookingObject.ObjectName));
			obj.name = obj.name.Replace("(Clone)", "");
		}
	}
	
	
}
