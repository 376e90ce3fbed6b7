/*
 * Plays the customer's floating order bubble. The notification handler only fires the "StartFloat"
 * animator trigger. The StartShowOrder coroutine picks a food through GameData2, then reveals the
 * food sprite, a plus sign and a spicy or mild flavor sprite one delay apart. After one second it
 * hides all of them and this object's own sprite, posts the configured follow-up notification and
 * returns the animator to "Normal".
 */
using UnityEngine;
using System.Collections;

public class floatingDialog : MonoBehaviour
{
    /// <summary>
    /// With the default 0.3 s, the full sequence takes 3 × 0.3 + 1 = 1.9 s.
    /// </summary>
    public float DelaySeconds = 0.3f;

    public GameObject FloatingOrder;
    public GameObject FloatingFlavor;
    public GameObject FloatingPlus;

    /// <summary>
    /// Needs at least two entries: index 0 for spicy, 1 for not spicy.
    /// </summary>
    public Sprite[] Sprites;

    private GameObject foodEnter;

    private Animator animator;

    /// <summary>
    /// Notification posted when the bubble closes; null or empty posts nothing.
    /// </summary>
    public string MethodName;

    // Use this for initialization
    void Awake()
    {

        //add observer
        NotificationCenter.DefaultCenter().AddObserver(this, "floatingDialog_ShowOrder");

        animator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {

    }

    public void floatingDialog_ShowOrder()
    {
        animator.SetTrigger("StartFloat");
    }

    IEnumerator StartShowOrder()
    {
        // Must run first, because the sprite path and the spicy flag below are both read from the
        // hot pot this picks.
        GameData2.PickAFood();

        yield return new WaitForSeconds(DelaySeconds);
        FloatingOrder.GetComponent<SpriteRenderer>().enabled = true;
        FloatingOrder.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(GameData2.CurrentHotPot.MaterialSheng);

        yield return new WaitForSeconds(DelaySeconds);
        FloatingPlus.GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(DelaySeconds);

        if (GameData2.CurrentHotPot.IsSpicy)
        {
            FloatingFlavor.GetComponent<SpriteRenderer>().sprite = Sprites[0];
        }
        else
        {
            FloatingFlavor.GetComponent<SpriteRenderer>().sprite = Sprites[1];
        }

        FloatingFlavor.GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(1);

        FloatingFlavor.GetComponent<SpriteRenderer>().enabled = false;
        FloatingPlus.GetComponent<SpriteRenderer>().enabled = false;
        FloatingOrder.GetComponent<SpriteRenderer>().enabled = false;

        GetComponent<SpriteRenderer>().enabled = false;

        if (!string.IsNullOrEmpty(MethodName))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
        }

        animator.SetTrigger("Normal");
    }
}
