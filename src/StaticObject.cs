/*
 * Acts as the drop target. When a collider tagged exactly "Ingrediant" enters or leaves its 2D
 * trigger, it posts "Enter" or "Leave", which the drag scripts use to choose between landing and
 * snapping back. It also stores the string sent with "StaticObject_RereshWhoTouchMe".
 */
using UnityEngine;
using UnityEngine.UI;


public class StaticObject : MonoBehaviour {
    public string whoTouchMe;

    // Use this for initialization
    void Start() {

    }
    /// <summary>
    /// Registering in Awake, before any Start runs, means it catches notifications posted from
    /// other objects' Start.
    /// </summary>
    private void Awake() {
        NotificationCenter.DefaultCenter().AddObserver(this,"StaticObject_RereshWhoTouchMe");
    }

    // Update is called once per frame
    void Update() {

    }


    void StaticObject_RereshWhoTouchMe(Notification noti) {
        whoTouchMe = (string)noti.data;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Ingrediant") {

            // The notification carries no data, so listeners cannot tell which ingredient entered.
            NotificationCenter.DefaultCenter().PostNotification(this,"Enter");
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.tag == "Ingrediant") {

            NotificationCenter.DefaultCenter().PostNotification(this,"Leave");
        }
    }

}
