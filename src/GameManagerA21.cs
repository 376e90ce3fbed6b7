/*
 * Reacts to two notifications registered in Start. "GameManagerA11_LookAtAnswer" turns every
 * ImgAnswer image white. "GameManagerA21_Win" waits half a second, deactivates every object tagged
 * "Line", then posts "WinTheGame".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerA21 : MonoBehaviour {
    public Image[] ImgAnswer;

    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA21_Win");
    }

    void GameManagerA21_Win() {
        // Runs the win steps as a coroutine so the half-second wait does not block the handler.
        StartCoroutine(Start_GameManagerA21_Win());
    }

    IEnumerator Start_GameManagerA21_Win() {
        yield return new WaitForSeconds(0.5f);
        // FindGameObjectsWithTag returns only active objects, so lines already hidden are not
        // touched again.
        GameObject[] lines = GameObject.FindGameObjectsWithTag("Line");
        foreach (var item in lines) {
            item.SetActive(false);
        }

        NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
    }

    void GameManagerA11_LookAtAnswer() {
        foreach (Image item in ImgAnswer) {
            item.GetComponent<Image>().color = Color.white;
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
