/*
 * PlaySound plays Clips[index] on the sound manager's channel 2. Finish posts
 * "TestA23Manager_Finish" for the manager to judge the win.
 */
using UnityEngine;

public class TestA23Answer : MonoBehaviour {
    public AudioClip[] Clips;

    void Start() {

    }

    public void PlaySound(int index) {
        // A null or empty array skips playback, but the index is still logged.
        if (Clips != null && Clips.Length > 0) {
            SoundManager.instance.PlayChannel2(Clips[index]);
        }

        Debug.Log("index:" + index);
    }

    public void Finish() {
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA23Manager_Finish");
    }

    // Update is called once per frame
    void Update() {

    }
}
