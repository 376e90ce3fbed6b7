/*
 * Plays the seasoning step on the meat when MeetAddIngrediant_StartAdd is posted. The bottle
 * chosen by ActionName pours, its layer on the meat fades in, and then the bottle is sent to be
 * destroyed. ActionName comes from MeetAddIngrediant_RefreshActionName, so that notification must
 * arrive before the start one for the right bottle to be picked. Start caches both bottles'
 * animators and particle systems by scene name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// File name : MeetAddIngrediant.cs
/// 肉加工-加调料(BBQ mini-game)
/// </summary>
public class MeetAddIngrediant : MonoBehaviour
{

    public GameObject PowderOnMeet;
    public GameObject SauseOnMeet;

    public string ActionName;

    public string SaltBottleName;
    public string SauseBottleName;
    public AudioClip clipAddSalt;
    public AudioClip clipAddSause;


    GameObject goSaltBottle;
    ParticleSystem psAddSalt;
    Animator animatorSaltBottle;

    GameObject goSauseBottle;
    ParticleSystem psAddSause;
    Animator animatorSauseBottle;

    void Start() {
        // Both bottles must exist under these names, each with an Animator and a child
        // ParticleSystem, when Start runs.
        goSaltBottle = GameObject.Find(SaltBottleName);
        psAddSalt = goSaltBottle.GetComponentInChildren<ParticleSystem>();
        animatorSaltBottle = goSaltBottle.GetComponent<Animator>();
        goSauseBottle = GameObject.Find(SauseBottleName);
        psAddSause = goSauseBottle.GetComponentInChildren<ParticleSystem>();
        animatorSauseBottle = goSauseBottle.GetComponent<Animator>();
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "MeetAddIngrediant_StartAdd");
        NotificationCenter.DefaultCenter().AddObserver(this, "MeetAddIngrediant_RefreshActionName");
    }

    void MeetAddIngrediant_RefreshActionName(Notification noti) {
        ActionName = (string)noti.data;
    }

    void MeetAddIngrediant_StartAdd() {
        Debug.Log("触发了");
        StartCoroutine(startAdd());
    }

    IEnumerator startAdd() {
        GameObject goIngrediant;
        Animator anim;
        ParticleSystem particle;

        string destroyName;
        AudioClip clip;

        // Only the exact string AddSalt picks the salt bottle; any other value, including null,
        // picks the sauce bottle.
        if (ActionName == "AddSalt")
        {
            goIngrediant = PowderOnMeet;
            anim = animatorSaltBottle;
            particle = psAddSalt;
            destroyName = goSaltBottle.name;
            clip = clipAddSalt;
        }
        else
        {
            goIngrediant = SauseOnMeet;
            anim = animatorSauseBottle;
            particle = psAddSause;
            destroyName = goSauseBottle.name;
            clip = clipAddSause;
        }

        anim.SetTrigger("Pour");
        particle.Play();

        // Timeline after the pour: sound and 30% alpha at 0.9 s, 50% at 1.6 s, 80% at 2.1 s, and
        // full alpha at 2.6 s.
        yield return new WaitForSeconds(0.9f);
        if (clip != null) {
            SoundManager.instance.PlaySingle(clip);
        }
        goIngrediant.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
        yield return new WaitForSeconds(0.7f);
        goIngrediant.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        goIngrediant.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.5f);
        goIngrediant.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);

        yield return new WaitForSeconds(0.5f);

        // At 3.1 s the used bottle's name is posted with Destroyer_Me so the bottle can be
        // removed.
        NotificationCenter.DefaultCenter().PostNotification(this, "Destroyer_Me", destroyName);
    }

    void Update()
    {

    }
}
