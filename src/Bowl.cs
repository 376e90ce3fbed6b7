/*
 * Watches 2D trigger entries and, when the entering object's name contains the current filter
 * string, posts PutTogetherScoop_Enter with this bowl's name as the payload.
 */
using UnityEngine;

//碗可以用来判断铲子有没有触碰到碗的脚本
public class Bowl : MonoBehaviour
{

    public string whoTouchMe;

    void Start()
    {

    }
    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "StaticObject_RereshWhoTouchMe");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void StaticObject_RereshWhoTouchMe(Notification noti)
    {
        // The payload is cast straight to string, so the notification must carry a string or
        // nothing.
        whoTouchMe = (string)noti.data;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains(whoTouchMe))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "PutTogetherScoop_Enter", gameObject.name);
        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
    }




}
