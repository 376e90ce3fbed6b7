/*
 * On start, sets the Rigidbody2D velocity to 40 units per second to the right so physics carries
 * the object off, plays clipEffect if set, and posts methodName when it is non-empty, spawning
 * goParticles at the object first if that is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveToRight : MonoBehaviour {
    public string methodName;
    public GameObject goParticles;
    public AudioClip clipEffect;

    void Start() {
        StartCoroutine(MoveOutOfCamera());
    }

    void Update() {

    }

    IEnumerator MoveOutOfCamera() {
            // Needs a Rigidbody2D on this object. The velocity is set only once, so forces acting
            // on the body may change it afterwards.
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.right * 40;

            if (clipEffect != null) {
                SoundManager.instance.PlaySingle(clipEffect);
            }

            if (!string.IsNullOrEmpty(methodName)) {
                if (goParticles != null) {
                    GameObject obj = (GameObject)GameObject.Instantiate(goParticles);
                    obj.transform.position = gameObject.transform.position;
                }

                NotificationCenter.DefaultCenter().PostNotification(this, methodName);
            
        }
        // Everything above runs inside the Start call, since a coroutine executes up to its first
        // yield at once.
        yield return null;
    }
}
