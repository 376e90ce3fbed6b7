/*
 * Spawns the cooking scene's prefabs in nine timed steps, with one coroutine per step. Awake
 * subscribes to a notification for each step. Start marks piece 2 in GameData2 and runs step 1
 * itself, while steps 2 to 9 run only when their notification is posted elsewhere. Most steps show
 * a tip prefab from TipsGameObjects, wait a fixed time, then clone every prefab in that step's
 * array. Step 3 instead picks pork or beef from GameData2.CurrentOrderID, and steps 2 and 9 finish
 * by posting StoveButton_ControlCanPressed with true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookManger : MonoBehaviour {

	public GameObject[] Step1GameObjects;
	public GameObject[] Step2GameObjects;
	public GameObject Step3Pork;
	public GameObject Step3Beef;
	public GameObject Step3Plate;
	public GameObject[] Step4GameObjects;
	public GameObject[] Step5GameObjects;
	public GameObject[] Step6GameObjects;
	public GameObject[] Step7GameObjects;
	public GameObject[] Step8GameObjects;
	public GameObject[] Step9GameObjects;
	/// <summary>
	/// Tip prefabs indexed by step number; indices 1 and 4 to 8 are read, so the array needs at
	/// least nine entries.
	/// </summary>
	public GameObject[] TipsGameObjects;

	// Use this for initialization
	void Awake () {
		// Subscribing in Awake puts the handlers in place before any Start in the scene can post a
		// step; each notification name equals the step method of the same name below.
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step1");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step2");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step3");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step4");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step5");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step6");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step7");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step8");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookManger_Step9");
	}

	void Start () {
		// Records in shared GameData2 state that piece 2 is active; DecorationBoard sets the same
		// field to 3.
		GameData2.PieceNumber = 2;

		// Step 1 is the only step started locally; every later step waits for its notification.
		CookManger_Step1();
	}

	void CookManger_Step1 ()
	{
		StartCoroutine(StartCookManger_Step1());
	}

	IEnumerator StartCookManger_Step1()
	{
		GameObject tipsObject = (GameObject) Instantiate(TipsGameObjects[1]);
		// Unity names clones with a "(Clone)" suffix; stripping it leaves the instance with its
		// prefab's name, and the same step follows every Instantiate in this class.
		tipsObject.name = tipsObject.name.Replace("(Clone)", "");

		// The tip shows for one second before step 1's prefabs appear.
		yield return new WaitForSeconds(1);

		GameObject[] step1Elements = Step1GameObjects;
		for (int j = 0; j < step1Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step1Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}
	}


	void CookManger_Step2 ()
	{
		StartCoroutine(StartCookManger_Step2());
	}

	IEnumerator StartCookManger_Step2()
	{
		yield return new WaitForSeconds(0.2f);

		GameObject[] step11Elements = Step2GameObjects;
		for (int j = 0; j < step11Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step11Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}

		// Runs after the spawn loop, so listeners receive true only once every step 2 prefab
		// exists.
		NotificationCenter.DefaultCenter().PostNotification(this, "StoveButton_ControlCanPressed", true);
	}

	void CookManger_Step3 ()
	{
		StartCoroutine(StartCookManger_Step3());
	}

	IEnumerator StartCookManger_Step3()
	{
		yield return new WaitForSeconds(0.2f);

		GameObject spriteObject = null;

		// Order 1 spawns pork and order 2 spawns beef; any other order ID spawns neither, but the
		// plate below is spawned in every case.
		if (GameData2.CurrentOrderID == 1) {
			spriteObject = (GameObject) Instantiate(Step3Pork);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}else if (GameData2.CurrentOrderID == 2){
			spriteObject = (GameObject) Instantiate(Step3Beef);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}

		// Reuses spriteObject; the meat instance stays in the scene and only the local reference
		// is replaced.
		spriteObject = (GameObject) Instantiate(Step3Plate);
		spriteObject.name = spriteObject.name.Replace("(Clone)", "");
	}

	void CookManger_Step4 ()
	{
		StartCoroutine(StartCookManger_Step4());
	}

	IEnumerator StartCookManger_Step4()
	{
		GameObject tipsObject = (GameObject) Instantiate(TipsGameObjects[4]);
		tipsObject.name = tipsObject.name.Replace("(Clone)", "");

		// Waits differ per step: 2.5 seconds for steps 4, 6 and 8, and 3 seconds for steps 5 and
		// 7, with the tip always spawned before the wait.
		yield return new WaitForSeconds(2.5f);

		GameObject[] step4Elements = Step4GameObjects;
		for (int j = 0; j < step4Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step4Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}
	}

	void CookManger_Step5 ()
	{
		StartCoroutine(StartCookManger_Step5());
	}

	IEnumerator StartCookManger_Step5()
	{
		GameObject tipsObject = (GameObject) Instantiate(TipsGameObjects[5]);
		tipsObject.name = tipsObject.name.Replace("(Clone)", "");

		yield return new WaitForSeconds(3f);

		GameObject[] step5Elements = Step5GameObjects;
		for (int j = 0; j < step5Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step5Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}
	}

	void CookManger_Step6 ()
	{
		StartCoroutine(StartCookManger_Step6());
	}

	IEnumerator StartCookManger_Step6()
	{
		GameObject tipsObject = (GameObject) Instantiate(TipsGameObjects[6]);
		tipsObject.name = tipsObject.name.Replace("(Clone)", "");

		yield return new WaitForSeconds(2.5f);

		GameObject[] step6Elements = Step6GameObjects;
		for (int j = 0; j < step6Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step6Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}
	}

	void CookManger_Step7 ()
	{
		StartCoroutine(StartCookManger_Step7());
	}

	IEnumerator StartCookManger_Step7()
	{
		GameObject tipsObject = (GameObject) Instantiate(TipsGameObjects[7]);
		tipsObject.name = tipsObject.name.Replace("(Clone)", "");

		yield return new WaitForSeconds(3f);

		GameObject[] step7Elements = Step7GameObjects;
		for (int j = 0; j < step7Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step7Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}
	}

	void CookManger_Step8 ()
	{
		StartCoroutine(StartCookManger_Step8());
	}

	IEnumerator StartCookManger_Step8()
	{
		GameObject tipsObject = (GameObject) Instantiate(TipsGameObjects[8]);
		tipsObject.name = tipsObject.name.Replace("(Clone)", "");

		yield return new WaitForSeconds(2.5f);

		GameObject[] step8Elements = Step8GameObjects;
		for (int j = 0; j < step8Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step8Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}
	}

	void CookManger_Step9 ()
	{
		StartCoroutine(StartCookManger_Step9());
	}

	IEnumerator StartCookManger_Step9()
	{
		// Step 9 shows no tip: it waits half a second, spawns its prefabs, then, like step 2,
		// posts true to StoveButton_ControlCanPressed.
		yield return new WaitForSeconds(0.5f);

		GameObject[] step9Elements = Step9GameObjects;
		for (int j = 0; j < step9Elements.Length; j++) {
			GameObject spriteObject = (GameObject) Instantiate(step9Elements[j]);
			spriteObject.name = spriteObject.name.Replace("(Clone)", "");
		}

		NotificationCenter.DefaultCenter().PostNotification(this, "StoveButton_ControlCanPressed", true);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
