/*
 * Runs the boil sequence for food in the left pot. StartBoil sets the sprite named by the current
 * hot pot's MaterialSheng, plays pot1's child particles, triggers "Boil", posts the boil-button
 * and percentage-UI notifications and starts a countdown. The countdown ends in StopBoil, either
 * after BoilTime or as soon as a "FoodInLeftPot_Interupt" notification sets Interupt1. FloatFinish
 * hides this sprite, spawns the eatable food prefab with the same transform, and resets the flag
 * and the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoodInLeftPot : MonoBehaviour {

    public string Pot1 = "Pot1";
    public string SoupCombineName = "SoupCombine";
    public string SpiceCombineName = "SpiceCombine";
    public string FlavorType = "Normal";
    public float BoilTime = 10f;

    Animator animator;
    public AudioClip ClipBoil;

    GameObject soupCombine, spiceCombine, pot1;

    public bool Interupt1 = false;

    private void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "FoodInLeftPot_Interupt");
    }

    void Start () {
        soupCombine = GameObject.Find(SoupCombineName);
        spiceCombine = GameObject.Find(SpiceCombineName);
        pot1 = GameObject.Find(Pot1);

        animator = gameObject.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartBoil()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(GameData2.CurrentHotPot.MaterialSheng);
        foreach (ParticleSystem particle in pot1.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
        animator.SetTrigger("Boil");

        NotificationCenter.DefaultCenter().PostNotification(this, "ButtonBoil_TurnItOn");
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_HotPotPercentage_Init");
        NotificationCenter.DefaultCenter().PostNotification(this, "UI_HotPotPercentage_Show");

        StartCoroutine(StartCountDown(BoilTime));
    }

    void StopBoil()
    {
        animator.SetTrigger("Floating");

        foreach (ParticleSystem particle in pot1.GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }

        NotificationCenter.DefaultCenter().PostNotification(this, "ButtonBoil_TurnItOff");
    }

    void FloatFinish()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        GameObject temp = (GameObject)Instantiate(Resources.Load(GameData2.CurrentHotPot.FoodEatable));
        // Instantiate gives the copy a "(Clone)" suffix, and removing it leaves the prefab's plain
        // name.
        temp.name = temp.name.Replace("(Clone)", "");
        temp.transform.position = gameObject.transform.position;
        temp.transform.rotation = gameObject.transform.rotation;
        temp.transform.localScale = gameObject.transform.localScale;

        // Interupt1 stays set from an interrupt until this line, so a countdown started before
        // FloatFinish runs breaks at its first check.
        Interupt1 = false;
        animator.SetTrigger("Default");
    }

    private void FoodInLeftPot_Interupt()
    {
        Interupt1 = true;
    }

    /// <summary>
    /// Waits half a second, plays the boil sound, then adds each frame's deltaTime until the timer
    /// exceeds time; with BoilTime 10, StopBoil comes about 10.5 seconds after StartBoil.
    /// </summary>
    IEnumerator StartCountDown(float time)
    {
        yield return new WaitForSeconds(0.5f);

        SoundManager.instance.PlaySingle(ClipBoil);

        for (float timer = 0; timer <= time; timer += Time.deltaTime)
        {
            if(Interupt1)
            {
                break;
            }
            yield return 0;
        }

        StopBoil();
    }
}
