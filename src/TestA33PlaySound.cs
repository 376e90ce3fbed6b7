using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the intro voice and forwards step-end events, named FinishStep1 and FinishStep2, to the
/// game manager.
/// </summary>
public class TestA33PlaySound : MonoBehaviour
{
    public AudioClip ClipVoice;
    // Start is called before the first frame update
    void Start()
    {
         SoundManager.instance.PlayChannel2(ClipVoice);
       
    }

   public void FinishStep1()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA33GameManager_FinishStep1");
    }

    public void FinishStep2()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA33GameManager_FinishStep2");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
