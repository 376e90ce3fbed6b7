/*
 * Runs a two-phase screen sequence. Both canvases start hidden, and phase 1 appears after 3
 * seconds. Each "TestA22GameManager_Next" notification raises Count after a 1.5-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA22GameManager : MonoBehaviour {
    public Canvas CvsPhase1;
    public Canvas CvsPhase2;

    int Count = 0;

    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA22GameManager_Next");
        StartCoroutine(Start_Show());
    }

    IEnumerator Start_Show() {
        CvsPhase1.enabled = false;
        CvsPhase2.enabled = false;

        yield return new WaitForSeconds(3f);

        CvsPhase1.enabled = true;
    }

    void TestA22GameManager_Next() {
        StartCoroutine(Start_Next());
    }

    IEnumerator Start_Next() {
        yield return new WaitForSeconds(1.5f);

        Count++;
        // For example, Count 1 swaps phase 1 for phase 2, while Count 2 or more hides both
        // canvases and posts "WinTheGame".
        if (Count == 1) {
            CvsPhase1.GetComponent<Canvas>().enabled = false;
            CvsPhase2.GetComponent<Canvas>().enabled = true;
        } else if (Count >= 2) {
            CvsPhase1.GetComponent<Canvas>().enabled = false;
            CvsPhase2.GetComponent<Canvas>().enabled = false;

            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
