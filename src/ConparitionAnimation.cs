/*
 * Its only action is Finish, which posts the "WinTheGame" notification with this component as the
 * sender.
 */
using UnityEngine;

public class ConparitionAnimation : MonoBehaviour {
    public AudioClip ClipGaGa;

    void Start() {

    }

    public void PlaySound() {
        
    }

    public void Finish() {
        NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
    }

    // Update is called once per frame
    void Update() {

    }
}
