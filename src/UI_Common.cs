/*
 * Button handlers for pausing, opening a menu through the UI_Menu_Init notification and loading
 * the IQ test level selection scene. Each handler plays the click clip first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Common : MonoBehaviour {

	public GameObject ui_Pause;
	public GameObject[] canvasToHide;
	public AudioClip clip;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void showPause(){

		SoundManager.instance.PlaySingle(clip);
		if (canvasToHide.Length > 0)
		{
			GameObject[] array = canvasToHide;
			foreach (GameObject go in array)
			{
				Canvas canvas = go.GetComponent<Canvas>();
				if (canvas != null)
				{
					canvas.enabled = false;
				}
			}
		}

		// Setting timeScale to zero freezes time-driven play until something sets it back, as
		// UI_Config.Save does by setting it to 1.
		Time.timeScale = 0f;
		ui_Pause.GetComponentInChildren<Canvas>().enabled = true;
		GetComponentInChildren<Canvas>().enabled = false;
	}




	public void ToIQTest(){
		SoundManager.instance.PlaySingle(clip);
		SceneManager.LoadScene("IQTest Level Select");
	}

	public void showMenu(){
		
		SoundManager.instance.PlaySingle(clip);
		if (canvasToHide.Length > 0)
		{
			GameObject[] array = canvasToHide;
			foreach (GameObject go in array)
			{
				Canvas canvas = go.GetComponent<Canvas>();
				if (canvas != null)
				{
					canvas.enabled = false;
				}
			}
		}


		// Listeners of UI_Menu_Init show the menu, and this object's own first child canvas is
		// then hidden.
		NotificationCenter.DefaultCenter().PostNotification(this,"UI_Menu_Init");
		GetComponentInChildren<Canvas>().enabled=false;
		Time.timeScale=0f;
	}
}
