/*
 * A UI option that tints its Image on pointer enter, down, up and exit. Clicking the answer posts
 * "TestA31Boxes_StartCount" and hides the parent Canvas. Clicking any other option plays ClipWrong
 * and, after 2 seconds, loads the "IQTest Level Select" scene, so a wrong pick leaves the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestA31Item : MonoBehaviour {
    public Color ColorOver;
    public Color ColorClick;
    public Color ColorNormal;

    public AudioClip ClipWrong;
    public bool IsAnswer = false;

    void Start() {

    }

    public void OnItemEnter() {
        this.gameObject.GetComponent<Image>().color = ColorOver;
    }

    public void OnItemUp() {
        this.gameObject.GetComponent<Image>().color = ColorNormal;
    }

    public void OnItemDown() {
        this.gameObject.GetComponent<Image>().color = ColorClick;
    }

    public void OnItemExit() {
        this.gameObject.GetComponent<Image>().color = ColorNormal;
    }

    public void OnItemClick() {
        if (IsAnswer) {
            NotificationCenter.DefaultCenter().PostNotification(this, "TestA31Boxes_StartCount");
            // The option's direct parent must carry a Canvas; disabling it hides all sibling
            // options at once.
            this.gameObject.transform.parent.GetComponent<Canvas>().enabled = false;
        } else {
            StartCoroutine(Start_KeepTrying());
        }
    }

    IEnumerator Start_KeepTrying() {
        SoundManager.instance.PlayChannel2(ClipWrong);
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("IQTest Level Select");
    }

    // Update is called once per frame
    void Update() {

    }
}
