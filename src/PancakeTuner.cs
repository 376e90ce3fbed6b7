/*
 * Moves ingredient objects with the mouse and reacts to raw food touching this body. A press on a
 * collider whose tag contains "Ingrediant" records its name, and only the instance with that name
 * drags it by the mouse delta, pinned at z −8. A collision with an object whose name contains
 * "Raw" posts "UI_CookPercentage_UpdateCook", spawns a QuickSmoke prefab near it and plays the
 * quick-fry clip.
 */
using UnityEngine;

public class PancakeTuner : MonoBehaviour
{
    public Transform TopPos;
    public string QuickSmokeName = "QuickSmoke";
    float zIndexClicked = -8.0f;
    float zIndexReleased;


    public AudioClip ClipQuickFry;
    GameObject quickSmoke;
    bool isMouseDown = false;
    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPos;
    Vector3 originalPosition = Vector3.zero;
    bool isCollided = false;
    bool IsTrigger = false;

    float timeIntervalAfterLastTimePlayed = 0;
    string whowasclicked;
    void Start()
    {
        // Resources.Load returns null if no prefab by this name is under a Resources folder, and
        // the Instantiate in the collision handler then has nothing to clone.
        quickSmoke = Resources.Load<GameObject>(QuickSmokeName);
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.Contains("Raw"))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "UI_CookPercentage_UpdateCook");
            // The smoke lands at a random offset of up to one unit on X and Y around the raw
            // object, and this class never destroys it.
            Instantiate(quickSmoke, coll.transform.position + new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), 0), Quaternion.identity);
            SoundManager.instance.PlaySingle(ClipQuickFry);
        }
    }
    void Update()
    {
        timeIntervalAfterLastTimePlayed += Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // A press on a collider without a matching tag leaves whowasclicked unchanged, so the
            // previous drag target stays selected.
            if (hit2d.collider != null && hit2d.collider.tag.Contains("Ingrediant"))
            {
                isMouseDown = true;
                whowasclicked = hit2d.collider.name;
            }
        }

        if (whowasclicked != gameObject.name)
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
        }

        if (isMouseDown)
        {
            if (lastMousePosition != Vector3.zero)
            {
                Vector3 movedDistance = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                // GameObject.Find returns the first active object with that name, and adding the
                // mouse delta keeps the grab offset instead of snapping the object's centre to the
                // pointer.
                Vector3 new_position = GameObject.Find(whowasclicked).transform.position + movedDistance;
                GameObject.Find(whowasclicked).transform.position = new Vector3(new_position.x, new_position.y, zIndexClicked);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
