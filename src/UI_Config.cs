/*
 * Closes the settings panel. Save resumes time, hides its canvas, re-enables the info, setting and
 * more buttons, and copies the music and effect toggles into SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Config : MonoBehaviour {

	public GameObject btnInfo;
	public GameObject btnSetting;
	public GameObject btnMore;
	public AudioClip clip;
	public Toggle toggleMusic;
	public Toggle toggleEffect;
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Save(){

		SoundManager.instance.PlaySingle(clip);
		// Undoes the zero timeScale that UI_Common set when the menu was opened.
		Time.timeScale=1f;
		GetComponentInChildren<Canvas>().enabled=false;
		btnInfo.GetComponent<Button>().enabled=true;
		btnSetting.GetComponent<Button>().enabled=true;
		btnMore.GetComponent<Button>().enabled=true;
		bool isMusicEnable=toggleMusic.isOn;
		bool isEffectEnable=toggleEffect.isOn;
		SoundManager.instance.BGMEnable=isMusicEnable;
		SoundManager.instance.EffectEnable=isEffectEnable;
	}
}
