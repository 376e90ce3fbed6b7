/*
 * Runs a three-stage wrap sequence by spawning prefabs, each with a creation particle and sound.
 * FirstStep starts from Start. The WrapManager_SecondStep, _ThirdStep and _WrapFinish
 * notifications each start the matching coroutine, so the order of the later stages follows
 * whoever posts them. Spawned clones are renamed to their prefab names. WrapFinish swaps the heart
 * canvas for the next canvas after a delay.
 */
using UnityEngine;
using System.Collections;


public class WrapManager : MonoBehaviour {

	public GameObject Sauce;
	public GameObject SauceBrush;
	public GameObject ParticleCreate;
	public GameObject CucumberStickPlate;
	public GameObject RoastStickPlate;
	public GameObject KaoYa1;
	public GameObject KaoYa2;

	private GameObject UI_Heart;
	private GameObject UI_Next;
	public string UI_Heart_Name = "UI_Heart";
	public string UI_Next_Name = "UI_GoToRestaurant";

	public AudioClip ClipCreate;
	public AudioClip ClipCreate2;
	public AudioClip ClipAddSweetSauceVoice;
	public AudioClip ClipAddRoastDuckVoice;

	private GameObject goCucumberStickPlate;
	private GameObject goRoastStickPlate;
	private GameObject goKaoYa1;
	private GameObject goSauce;
	private GameObject goSauceBrush;
	private GameObject goKaoYa2;

	void Start()
	{
		// Found by name in Start, so both objects must already be in the scene when this runs.
		UI_Heart = GameObject.Find (UI_Heart_Name);

		UI_Next = GameObject.Find (UI_Next_Name);

		StartCoroutine (FirstStep ());
	}

	void Awake()
	{
		// Registered in Awake, so the observers exist before this object's Start begins the first
		// stage.
		NotificationCenter.DefaultCenter ().AddObserver(this,"WrapManager_SecondStep");
		NotificationCenter.DefaultCenter ().AddObserver(this,"WrapManager_ThirdStep");
		NotificationCenter.DefaultCenter ().AddObserver(this,"WrapManager_WrapFinish");
		GameData2.PieceNumber = 3;
	}

	IEnumerator FirstStep()
	{
		//刷子出现
		SoundManager.instance.PlayChannel2 (ClipAddSweetSauceVoice);
		goSauceBrush = (GameObject)Instantiate (SauceBrush);
		// Instantiate appends "(Clone)" to the name, and stripping it leaves the prefab's plain
		// name.
		goSauceBrush.name = goSauceBrush.name.Replace ("(Clone)", "");
		Instantiate (ParticleCreate, goSauceBrush.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle (ClipCreate);


		// The 0.8 s pause staggers the two spawns so their particles and sounds come one after the
		// other.
		yield return new WaitForSeconds (0.8f);
		//烤鸭饼出现
		goKaoYa1 = (GameObject)Instantiate (KaoYa1);
		goKaoYa1.name = goKaoYa1.name.Replace ("(Clone)", "");
		Instantiate (ParticleCreate, goKaoYa1.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle (ClipCreate);
	}


	IEnumerator SecondStep()
	{
		SoundManager.instance.PlayChannel2 (ClipAddRoastDuckVoice);
		//黄瓜条出现
		goCucumberStickPlate = (GameObject)Instantiate (CucumberStickPlate);
		goCucumberStickPlate.name = goCucumberStickPlate.name.Replace ("(Clone)", "");
		Instantiate (ParticleCreate, goCucumberStickPlate.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle (ClipCreate);


		yield return new WaitForSeconds (0.8f);
		//烤鸭条出现
		goRoastStickPlate = (GameObject)Instantiate (RoastStickPlate);
		goRoastStickPlate.name = goRoastStickPlate.name.Replace ("(Clone)", "");
		Instantiate (ParticleCreate, goRoastStickPlate.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle (ClipCreate);

		// Nothing follows this wait, so it only delays the end of the coroutine.
		yield return new WaitForSeconds (0.8f);

	}

	IEnumerator ThirdStep()
	{
		//刷子出现
		goSauceBrush = (GameObject)Instantiate (SauceBrush);
		goSauceBrush.name = goSauceBrush.name.Replace ("(Clone)", "");
		Instantiate (ParticleCreate, goSauceBrush.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle (ClipCreate);


		yield return new WaitForSeconds (0.8f);
		//烤鸭饼出现
		goKaoYa2 = (GameObject)Instantiate (KaoYa2);
		goKaoYa2.name = goKaoYa2.name.Replace ("(Clone)", "");
		Instantiate (ParticleCreate, goKaoYa2.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle (ClipCreate);
	}

	void WrapManager_SecondStep()
	{
		StartCoroutine (SecondStep ());
	}

	void WrapManager_ThirdStep()
	{
		StartCoroutine (ThirdStep ());
	}

	void WrapManager_WrapFinish()
	{
		StartCoroutine (ShowNext());
	}

	IEnumerator ShowNext()
	{
		// After 3.5 s the heart canvas is hidden and the next canvas is shown. Each WrapFinish
		// notification starts this again.
		yield return new WaitForSeconds (3.5f);
		UI_Heart.GetComponentInChildren<Canvas> ().enabled = false;
		UI_Next.GetComponentInChildren<Canvas> ().enabled = true;
	}


	void Update()
	{
	}
}
