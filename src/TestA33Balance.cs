/*
 * Plays ClipQuestion on start. It rebroadcasts 2D trigger entry and exit as "Enter" and "Exit"
 * notifications, passing the other collider's GameObject as data.
 */
using UnityEngine;

public class TestA33Balance : MonoBehaviour {

    public AudioClip ClipQuestion;

    void Start() {

        SoundManager.instance.PlayChannel2(ClipQuestion);

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter2D(Collider2D other) {
        NotificationCenter.DefaultCenter().PostNotification(this, "Enter", other.gameObject);
    }


    void OnTriggerExit2D(Collider2D other) {
        NotificationCenter.DefaultCenter().PostNotification(this, "Exit", other.gameObject);
    }
}
