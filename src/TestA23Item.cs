/*
 * Picks a 2D object by raycasting at the mouse point on press and remembering the hit collider's
 * name. Only the object with that name reacts on release. A wrong item fires its "NotMe" animator
 * trigger and plays ClipWrong, while the answer posts "TestA23Manager_Right".
 */
using UnityEngine;
using UnityEngine.UI;

public class TestA23Item : MonoBehaviour {


    public AudioClip ClipWrong;

    Animator animator;

    string whowasclicked;

    public bool IsAnswer = false;

    bool isMouseDown = false;
    Vector3 lastMousePosition = Vector3.zero;

    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;



    // Use this for initialization
    void Start() {
        animator = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {

        if (Input.GetMouseButtonDown(0)) {
            // A Vector2.zero direction makes the raycast test only the point under the cursor.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);



            if (hit.collider != null) {
                isMouseDown = true;
                // A press that hits no collider leaves whowasclicked as it was, so the previous
                // target stays selected.
                whowasclicked = hit.collider.name;
            }
        }
        if (whowasclicked != this.gameObject.name) {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown) {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;

            if (!IsAnswer) {
                this.gameObject.GetComponent<Animator>().SetTrigger("NotMe");
                SoundManager.instance.PlayChannel2(ClipWrong);
            } else {
                NotificationCenter.DefaultCenter().PostNotification(this, "TestA23Manager_Right");
            }
        }
    }
}
