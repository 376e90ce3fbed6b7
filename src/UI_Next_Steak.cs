/*
 * Controls a Next button whose image is turned on by the UI_Next_EnableBtn notification. Pressing
 * it plays a sound, hides the image again, posts UI_Heart_UpdateHeart and loads the named scene
 * 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Next_Steak : MonoBehaviour
{

    public AudioClip ClipNext;
            // Use this for initialization
            void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Next_EnableBtn");
    }

   void UI_Next_EnableBtn()
    {
        gameObject.GetComponentInChildren<UnityEngine.UI.Image>().enabled = true;
    }


    public void GoToNextScene(string _nextSceneName)
    {
        StartCoroutine(StartGoNext(_nextSceneName));
    }

    IEnumerator StartGoNext(string nextSceneName)
    {
        SoundManager.instance.PlaySingle(ClipNext);
        gameObject.GetComponentInChildren<UnityEngine.UI.Image>().enabled = false;
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the scene never loads.
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(nextSceneName);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
