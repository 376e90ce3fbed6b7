using UnityEngine;

public class UI_Play : MonoBehaviour
{
    public AudioClip clipClick;
    // Use this for initialization
    void Start()
    {

    }
    public void Play()
    {
        SoundManager.instance.PlaySingle(clipClick);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Home");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
