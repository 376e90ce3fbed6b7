/*
 * Starts the "StartCount" animation and plays ClipCount when "TestA31Boxes_StartCount" arrives, or
 * when the answer is looked at, which also sets Peeked. Finish posts "WinTheGame" only if Peeked
 * is false, and it plays ClipCelebrate either way. PlaySound plays Clips[index] on channel 2.
 */
using UnityEngine;

public class TestA31Boxes : MonoBehaviour {
    public AudioClip[] Clips;

    public AudioClip ClipCelebrate;
    public AudioClip ClipCount;
    public bool Peeked = false;

    void Start() {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA31Boxes_StartCount");
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA23Manager_Finish");
        NotificationCenter.DefaultCenter().AddObserver(this, "GameManagerA11_LookAtAnswer");
    }

    void Update() {

    }

    void GameManagerA11_LookAtAnswer() {
        Peeked = true;

        // Reuses the start-count path, so peeking shows the same animation and sound as a correct
        // pick.
        TestA31Boxes_StartCount();
    }

    void TestA31Boxes_StartCount() {

        this.gameObject.GetComponent<Animator>().SetTrigger("StartCount");

        SoundManager.instance.PlayChannel2(ClipCount);

    }
    public void Finish() {
        if (!Peeked) {
            NotificationCenter.DefaultCenter().PostNotification(this, "WinTheGame");
        }

        SoundManager.instance.PlayChannel2(ClipCelebrate);
    }

    public void PlaySound(int index) {
        if (Clips != null && Clips.Length > 0) {
            SoundManager.instance.PlayChannel2(Clips[index]);
        }

        Debug.Log("index:" + index);
    }
}
