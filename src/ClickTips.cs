/*
 * Shows a click hint at the point sent with ClickTips_ShowTips, keeping its own z, and hides it
 * again after DestroyTimes seconds.
 */
using UnityEngine;
using System.Collections;

public class ClickTips : MonoBehaviour {
    public GameObject dragTips;
    public float DestroyTimes = 1.2f;
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ClickTips_ShowTips");
    }

    void ClickTips_ShowTips(Notification noti)
    {
        // The drag hint is hidden first so only one hint shows at a time. This step is skipped
        // when dragTips is unset.
        if (dragTips != null)
        {
            dragTips.GetComponent<SpriteRenderer>().enabled = false;
        }
        // noti.data must hold a boxed Vector3 or the cast throws.
        Vector3 endPosition = (Vector3)noti.data;
        gameObject.transform.position = new Vector3(endPosition.x, endPosition.y, gameObject.transform.position.z);
        gameObject.GetComponent<SpriteRenderer>().enabled = true;

        // A new hint stops the earlier timer, so each hint shows its full DestroyTimes.
        StopAllCoroutines();
        StartCoroutine(HideAfterSeconds());
    }

    IEnumerator HideAfterSeconds()
    {
        yield return new WaitForSeconds(DestroyTimes);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
