using UnityEngine;

/// <summary>
/// The loose end of a line in A21 and A52 (the f1 its NewBehaviourScript follows). The child drags
/// it; dropped on Partner it stays, anywhere else it goes back with ClipWrong. When every line end
/// sits on its partner, MethodName is posted.
/// </summary>
public class TestALineEnd : MonoBehaviour {
    public GameObject Partner;
    public AudioClip ClipWrong;
    public string MethodName = "GameManagerA21_Win";

    string whowasclicked;
    bool isPlaced = false;
    Vector3 originalPosition;

    void Start() {
        originalPosition = transform.position;
    }

    void Update() {
        if (isPlaced) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null) {
                whowasclicked = hit.collider.name;
            }
        }
        // Every end sees the same press; only the one whose name the raycast hit follows the mouse.
        if (whowasclicked != gameObject.name) {
            return;
        }
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(mouse.x, mouse.y, transform.position.z);

        if (Input.GetMouseButtonUp(0)) {
            whowasclicked = string.Empty;
            if (Partner.GetComponent<Collider2D>().OverlapPoint(transform.position)) {
                isPlaced = true;
                foreach (TestALineEnd end in FindObjectsOfType<TestALineEnd>()) {
                    if (!end.isPlaced) {
                        return;
                    }
                }
                NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
            } else {
                transform.position = originalPosition;
                SoundManager.instance.PlayChannel2(ClipWrong);
            }
        }
    }
}
