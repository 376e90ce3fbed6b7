using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA51GameManager : MonoBehaviour
{
    #region variable

    public GameObject Circle;
    public AudioClip ClipIntro;

    #endregion

    #region lifecycle of unity

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Start_Delay(2.0f));
    }

    /// <summary>
    /// Hides the circle while the intro clip starts, showing it after the delay so it cannot be
    /// dragged onto early.
    /// </summary>
    IEnumerator Start_Delay(float Seconds)
    {
        Circle.SetActive(false);
        SoundManager.instance.PlayChannel2(ClipIntro);
        yield return new WaitForSeconds(Seconds);
        Circle.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion
}
