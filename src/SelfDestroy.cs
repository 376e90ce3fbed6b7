/*
 * Destroys its GameObject `seconds` after starting, 1.5 by default.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {
    public float seconds = 1.5f;

    void Start() {
        Destroy(this.gameObject, seconds);
    }

    void Update() {

    }
}
