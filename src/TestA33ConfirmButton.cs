/*
 * Acts as a button for a 2D collider. A mouse press raycasts at the cursor and records the hit
 * collider's name. Releasing the mouse while this object's name was the last hit posts
 * "TestA33GameManager_CheckBalance".
 */
using UnityEngine;

public class TestA33ConfirmButton : MonoBehaviour {

    string whowasclicked;

    public bool isMouseDown = false;
    Vector3 lastMousePosition = Vector3.zero;

    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        if (Input.GetMouseButtonDown(0)) {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null) {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }
        // Matching is by name, so every object sharing this name would respond to the same
        // release.
        if (whowasclicked != this.gameObject.name) {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown) {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;

            NotificationCenter.DefaultCenter().PostNotification(this, "TestA33GameManager_CheckBalance");
        }
    }
}
