/*
 * Swaps the choice view for the answer view in one of two ways. A correct pick
 * ("TestA23Manager_Right") swaps it after 0.5 seconds. Looking at the answer
 * ("GameManagerA11_LookAtAnswer") swaps it at once and sets Peeked. When "TestA23Manager_Finish"
 * arrives, the win is posted only if the answer was not peeked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA23Manager : MonoBehaviour {

    public GameObject GoRights;
    public GameObject GoChoose;
    public bool Peeked = false;

    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA23Manager_Right");
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA23Manager_Finish");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    void TestA23Manager_Right() {
        StartCoroutine(StartRight());
    }

    void GameManagerA11_LookAtAnswer() {
        Peeked = true;

        GoChoose.SetActive(false);
        GoRights.SetActive(true);
    }

    void TestA23Manager_Finish() {
        if (!Peeked) {
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }
    }

    IEnumerator StartRight() {
        yield return new WaitForSeconds(0.5f);
        GoChoose.SetActive(false);
        GoRights.SetActive(true);
    }

    // Update is called once per frame
    void Update() {

    }
}
