using UnityEngine;

public class ConparitionAnimation : MonoBehaviour {
    public AudioClip ClipGaGa;
    public bool Peeked = false;

    void Start() {

    }

    public void PlaySound() {
        
    }

    /// <summary>
    /// Posts the win, unless the answer was revealed (Peeked, set by TestA32GameManager): that
    /// reveal has already won through UICommon.
    /// </summary>
    public void Finish() {
        if (!Peeked) {
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
