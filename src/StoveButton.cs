/*
 * A stove knob with on and off states, gated by CanPressed, which the
 * "StoveButton_ControlCanPressed" notification sets from a bool. The first accepted click turns it
 * on and posts "Pan_StartFire" and "CookManger_Step3". The second turns it off, spawns Particle,
 * posts "Pan_StopFire" and "UI_CookPercentage_UpdateScore", and loads NextScene 3 s later. Each
 * accepted click clears CanPressed, so another enabling notification must arrive between the two
 * presses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class StoveButton : MonoBehaviour
{
    public Sprite SpriteOn;
    public Sprite SpriteOff;
    public AudioClip ClipDi;
    public AudioClip ClipStar;

    public GameObject Particle;
    public string NextScene;
    public bool CanPressed = false;

    bool CurrentStateOn = false;
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "StoveButton_ControlCanPressed");
    }

    void StoveButton_ControlCanPressed(Notification noti)
    {
        // The unboxing cast throws unless the notification data is a bool.
        CanPressed = (bool)noti.data;
    }

    void Update()
    {
        if (!CanPressed)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (!CurrentStateOn)
            {
                RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                // Matching is by name, so any collider with this object's name counts as a press
                // on the knob.
                if (hit2d.collider != null && hit2d.collider.name == gameObject.name)
                {
                    CanPressed = false;
                    gameObject.GetComponent<SpriteRenderer>().sprite = SpriteOn;
                    SoundManager.instance.PlaySingle(ClipDi);
                    NotificationCenter.DefaultCenter().PostNotification(this, "Pan_StartFire");
                    NotificationCenter.DefaultCenter().PostNotification(this, "CookManger_Step3");
                    CurrentStateOn = !CurrentStateOn;
                }
            }
            else
            {
                RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit2d.collider != null && hit2d.collider.name == gameObject.name)
                {
                    CanPressed = false;
                    gameObject.GetComponent<SpriteRenderer>().sprite = SpriteOff;
                    // With no position given, the particle appears at the prefab's own saved
                    // position.
                    Instantiate(Particle);
                    SoundManager.instance.PlaySingle(ClipDi);
                    NotificationCenter.DefaultCenter().PostNotification(this, "Pan_StopFire");
                    CurrentStateOn = !CurrentStateOn;
                    NotificationCenter.DefaultCenter().PostNotification(this, "UI_CookPercentage_UpdateScore");
                    // The coroutine waits 0.3 s, plays the star clip, then waits 2.7 s more before
                    // loading, 3 s in all.
                    StartCoroutine(GoToNextScene());
                }
            }


        }
    }

    IEnumerator GoToNextScene()
    {
        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.PlaySingle(ClipStar);
        yield return new WaitForSeconds(2.7f);
        SceneManager.LoadScene(NextScene);
    }

}
