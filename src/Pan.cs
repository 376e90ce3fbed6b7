/*
 * Drives the frying pan from four notifications registered in Awake. Adding oil fades in the oil
 * sprite and then posts "CookManger_Step2". Starting the fire plays OilInPan's child particle
 * systems and shows the halo. Starting to cook enables the edge collider and the looping fry
 * sound, and stopping the fire turns particles, smoke, sound and halo off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Pan : MonoBehaviour
{
    public GameObject OilInSprirte;
    public GameObject OilInPan;
    public GameObject Halo;
    public GameObject Smoke;
    public AudioClip ClipFry;

    /// <summary>
    /// OilNowTime is never reset, so a later Pan_AddOil skips the fade loop and posts the step
    /// right after the short delay.
    /// </summary>
    private float OilPourTime = 3;
    private float OilNowTime = 0;
    // Use this for initialization
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "Pan_AddOil");
        NotificationCenter.DefaultCenter().AddObserver(this, "Pan_StartFire");
        NotificationCenter.DefaultCenter().AddObserver(this, "Pan_StartCook");
        NotificationCenter.DefaultCenter().AddObserver(this, "Pan_StopFire");
    }

    private void Pan_AddOil()
    {
        StartCoroutine(Start_Pan_AddOil());
    }

    private void Pan_StartCook()
    {
        // The collider stays off until cooking starts, so contacts with the pan only register from
        // here.
        this.GetComponent<EdgeCollider2D>().enabled = true;
        SoundManager.instance.PlayLongEffect(ClipFry);
    }

    private void Pan_StartFire()
    {
        ParticleSystem[] particles = OilInPan.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            particle.Play();
        }
        Halo.GetComponent<SpriteRenderer>().enabled = true;
    }

    private void Pan_StopFire()
    {
        ParticleSystem[] particles = OilInPan.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            particle.Stop();
        }
        // Smoke is stopped here but is not started anywhere in this class.
        Smoke.GetComponent<ParticleSystem>().Stop();
        SoundManager.instance.StopLongEffect();
        Halo.GetComponent<SpriteRenderer>().enabled = false;
    }

    private IEnumerator Start_Pan_AddOil()
    {
        float alpha;
        yield return new WaitForSeconds(0.2f);
        // alpha is elapsed time over 3 s; after 1.5 s it is 0.5, and because the loop runs while
        // the time is at most 3, the last frame can push it a little past 1.
        while (OilNowTime <= OilPourTime)
        {
            OilNowTime += Time.deltaTime;
            alpha = OilNowTime / OilPourTime;
            OilInSprirte.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        NotificationCenter.DefaultCenter().PostNotification(this, "CookManger_Step2");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
