/*
 * Runs the same boil sequence as the left-pot handler for food in the right pot, listening for
 * "FoodInRightPot_Interupt" instead. StartBoil sets the sprite, particles and "Boil" animation,
 * posts the UI notifications and starts the countdown. The countdown calls StopBoil after
 * BoilTime, or earlier once Interupt1 is set. FloatFinish replaces the sprite with an instance of
 * the current hot pot's FoodEatable prefab at the same position, rotation and scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoodInRightPot : MonoBehaviour {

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
        NotificationCenter.DefaultCenter().AddObserver(this, "FoodInRightPot_Interupt");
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
        // Removes the "(Clone)" suffix that Instantiate appends, so the spawned object carries the
        // prefab's name.
        temp.name = temp.name.Replace("(Clone)", "");
        temp.transform.position = gameObject.transform.position;
        temp.transform.rotation = gameObject.transform.rotation;
        temp.transform.localScale = gameObject.transform.localScale;

        // Clearing the flag here matters because an interrupt leaves it set; any countdown that
        // begins earlier would stop immediately.
        Interupt1 = false;
        animator.SetTrigger("Default");
    }

    private void FoodInRightPot_Interupt()
    {
        Interupt1 = true;
    }

    /// <summary>
    /// The loop condition is timer &lt;= time, so the boil runs until the accumulated frame time
    /// passes BoilTime, plus the initial 0.5-second wait, unless Interupt1 breaks it first.
    /// </summary>
    IEnumerator StartCountDown(float time)
    {
        yield return new WaitForSeconds(0.5f);

        SoundManager.instance.PlaySingle(ClipBoil);

        for (float timer = 0; timer <= time; timer += Time.deltaTime)
        {
            if (Interupt1)
            {
                break;
            }
            yield return 0;
        }

        StopBoil();
    }
}
