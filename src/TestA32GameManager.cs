/*
 * Counts "TestA32GameManager_Check" notifications, which pieces post when they snap into their
 * matching slot. At 8 or more, it hides Conparitioinssss and shows ConparitionAnimation. Looking
 * at the answer skips the count and also hides ConparitionPad.
 */
using UnityEngine;

public class TestA32GameManager : MonoBehaviour {
    public GameObject Conparitioinssss;
    public GameObject ConparitionAnimation;
    public GameObject ConparitionPad;
    int Count = 0;
    public AudioClip ClipWrong;

    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA32GameManager_Check");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    void TestA32GameManager_Check() {
        Count++;
        Debug.Log("Count:" + Count);
        // For example, checks 1 to 7 only log, and the eighth check makes the swap.
        if (Count >= 8) {
            Debug.Log("通过");
            Conparitioinssss.SetActive(false);
            ConparitionAnimation.SetActive(true);
        }
    }

    void GameManagerA11_LookAtAnswer() {
        Conparitioinssss.SetActive(false);
        ConparitionPad.SetActive(false);
        ConparitionAnimation.SetActive(true);
    }

    // Update is called once per frame
    void Update() {

    }
}
