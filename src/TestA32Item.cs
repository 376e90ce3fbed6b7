using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A draggable piece. On release it snaps to the nearest slot within DistanceMin, or slides back
/// to its start.
/// </summary>
public class TestA32Item : MonoBehaviour {
    public GameObject ParticleFix;

    string whowasclicked;

    public float DistanceMin = 0.25f;
    public float DistanceMax = 0.5f;

    public bool isMouseDown = false;
    Vector3 lastMousePosition = Vector3.zero;

    Vector3 originalPosition = Vector3.zero;

    bool isCollided = false;
    bool dontTouchMe = false;

    void Start() {
        // The start position is taken once, so a piece that snapped to a wrong slot still returns
        // here on a later miss.
        originalPosition = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update() {
        // Set while a move coroutine runs, so the piece ignores input until it has arrived.
        if (dontTouchMe) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null) {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
        }
        if (whowasclicked != this.gameObject.name) {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown) {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;

            Collider2D[] cols2D = Physics2D.OverlapCircleAll(this.gameObject.transform.position, DistanceMin, LayerMask.GetMask("InteractObject"));

            // Keys are distances. Two hits at exactly the same distance would give a duplicate
            // key, which SortedList.Add rejects with an exception. Pieces are skipped (this one,
            // and any snapped at a slot's 2D position): only slots are snap targets.
            SortedList<float, GameObject> arrayList = new SortedList<float, GameObject>();

            foreach (Collider2D col2D in cols2D) {
                if (col2D.GetComponent<TestA32Item>() != null) {
                    continue;
                }
                arrayList.Add(Vector2.Distance(col2D.gameObject.transform.position, this.gameObject.transform.position), col2D.gameObject);
            }

            if (arrayList.Count < 1) {
                TestA1OptionObject_MoveBack();
            } else {
                // Values[0] is the closest hit. The snap puts the piece 1 unit nearer the camera
                // in z, and the particle 2 units nearer, so both draw above the slot.
                GameObject tem = arrayList.Values[0].gameObject;

                this.gameObject.transform.position = tem.transform.position + new Vector3(0f, 0f, -1f);

                Instantiate(ParticleFix, this.gameObject.transform.position + new Vector3(0f, 0f, -2f), Quaternion.identity);

                // Slot names must contain '_' and have this piece's name after the first one. For
                // example, slot "Slot_Apple" matches piece "Apple". A name without '_' throws
                // here.
                if (tem.name.Split('_')[1] == this.gameObject.name) {
                    NotificationCenter.DefaultCenter().PostNotification(this, "TestA32GameManager_Check");

                    this.enabled = false;
                }

            }
        }

        // The first frame of a drag only records the pointer. After that the piece moves the
        // fraction Time.deltaTime of the way from the last pointer point toward the current one.
        // At 60 fps that is about 1/60 per frame, and z stays unchanged.
        if (isMouseDown) {
            if (lastMousePosition != Vector3.zero) {
                Vector3 v = Vector3.Lerp(lastMousePosition, Camera.main.ScreenToWorldPoint(Input.mousePosition), Time.deltaTime);
                v = new Vector3(v.x, v.y, this.gameObject.transform.position.z);
                this.gameObject.transform.position = v;
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public void TestA1OptionObject_MoveBack() {
        StartCoroutine(MoveObject(this.gameObject.transform.position, originalPosition, 0.3f));
    }

    /// <summary>
    /// i runs past time before the loop ends, so the final step lands on endPos. Clearing
    /// whowasclicked afterwards makes the piece ignore input until it is pressed again.
    /// </summary>
    IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time) {
        dontTouchMe = true;
        float i = 0.0f;
        while (i <= time) {
            i += Time.deltaTime;
            transform.position = Vector3.Lerp(startPos, endPos, i / time);
            yield return null;
        }
        Debug.Log("移动结束" + gameObject.name);
        dontTouchMe = false;
        whowasclicked = string.Empty;
    }
}
