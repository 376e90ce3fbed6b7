/*
 * Works like the bowl trigger. A notification can replace the name filter, and a matching 2D
 * trigger entry posts EnterContainers, this time with no payload.
 */
using UnityEngine;

//当壶碗容器被挖抹刀触发时,发出进入容器的通知
public class Container : MonoBehaviour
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
        whoTouchMe = (string)noti.data;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Matching is a substring test, so any collider whose name merely contains the filter
        // counts.
        if (other.gameObject.name.Contains(whoTouchMe))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "EnterContainers");
        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
    }

}
