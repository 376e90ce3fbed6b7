/*
 * A clickable UI item that tints both its own Image and Child's Image on pointer enter, down, up
 * and exit. A wrong item plays ClipName and can be clicked again. The answer plays
 * ClipDescription, locks further clicks, and 1.5 seconds later posts "TestA22GameManager_Next" to
 * advance the phase sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestA22Item : MonoBehaviour {
    public bool IsAnswer;
    public GameObject Child;
    public GameObject ParticleCelebrate;
    public Color ColorOver;
    public Color ColorClick;
    public Color ColorNormal;
    public AudioClip ClipDescription;
    public AudioClip ClipName;
    bool canClicked = true;

    void Start() {

    }

    public void OnItemClick() {
        if (canClicked) {
            StartCoroutine(StartClick());
        }
    }

    IEnumerator StartClick(){
        if (!IsAnswer) {
            SoundManager.instance.PlayChannel2(ClipName);
        } else {
            // Cleared before the waits, so repeated clicks during the delay cannot start a second
            // coroutine and post the notification twice.
            canClicked = false;
            SoundManager.instance.PlayChannel2(ClipDescription);
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(1f);
            NotificationCenter.DefaultCenter().PostNotification(this, "TestA22GameManager_Next");
        }
    }

    public void OnItemEnter() {
        GetComponent<Image>().color = ColorOver;
        Child.GetComponent<Image>().color = ColorOver;
    }

    public void OnItemUp() {
        // Up and exit both restore ColorNormal, so the tint resets whether the press ends on the
        // item or the pointer leaves it.
        GetComponent<Image>().color = ColorNormal;
        Child.GetComponent<Image>().color = ColorNormal;

    }

    public void OnItemDown() {
        GetComponent<Image>().color = ColorClick;
        Child.GetComponent<Image>().color = ColorClick;

    }

    public void OnItemExit() {
        GetComponent<Image>().color = ColorNormal;
        Child.GetComponent<Image>().color = ColorNormal;

    }

    // Update is called once per frame
    void Update() {

    }
}
