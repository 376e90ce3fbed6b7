/*
 * Lets the player drag this object up and down on a vertical line to shake out powder. Each swing
 * that alternately takes the pointer 0.8 units above or below the start position plays the child
 * particle effect and counts as one spray. Update records which collider was pressed, by name, and
 * only goes on when that name matches this object. After MaxSprayCount sprays it posts
 * "Donut1Manager_LoadStage" and destroys itself.
 */
using UnityEngine;

public class BakingPowder : MonoBehaviour
{
    public float MoveSpeed = 25;

    public float YMax = 0.8f;
    public int MaxSprayCount = 6;
    public GameObject ChildParticle;

    public AudioClip ClipPowder;

    float YTop, YBottom;
    bool isMouseDown = false;
    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPosition = Vector3.zero;
    string whowasclicked;
    /// <summary>
    /// Alternates between "top" and "bottom", so a swing only counts when it reaches the opposite
    /// extreme from the last counted one; for example up, up, down counts 2, and the first counted
    /// swing must go up.
    /// </summary>
    string nextAction = "top";
    int sprayCount = 0;

    void Start()
    {
        originalPosition = gameObject.transform.position;
        YTop = originalPosition.y + YMax;
        YBottom = originalPosition.y - YMax;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2d.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit2d.collider.name;
            }
        }

        // whowasclicked keeps the last pressed collider's name across frames, so the drag state
        // survives until another collider is pressed; since names are compared, objects with the
        // same name all respond.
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
            // A zero lastMousePosition marks the first held frame, so movement and spray checks
            // start on the second frame of a press.
            if (lastMousePosition != Vector3.zero)
            {
                Vector3 mouseDraggingPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // The thresholds compare the pointer, not the object, with the start position and
                // use a fixed 0.8 rather than YMax.
                if (mouseDraggingPos.y - originalPosition.y >= 0.8f)
                {
                    if (nextAction == "top")
                    {
                        nextAction = "bottom";
                        Debug.Log("撒粉top");
                        ChildParticle.GetComponent<ParticleSystem>().Play();
                        sprayCount++;
                        if (ClipPowder != null)
                        {
                            SoundManager.instance.PlaySingle(ClipPowder);
                        }
                    }
                }
                if (mouseDraggingPos.y - originalPosition.y <= -0.8f)
                {
                    if (nextAction == "bottom")
                    {
                        nextAction = "top";
                        Debug.Log("撒粉bottom");
                        ChildParticle.GetComponent<ParticleSystem>().Play();
                        sprayCount++;

                        if (ClipPowder != null)
                        {
                            SoundManager.instance.PlaySingle(ClipPowder);
                        }
                    }
                }
                // Destroy takes effect at the end of the frame, so the movement below still runs
                // once after the last spray.
                if (sprayCount >= MaxSprayCount)
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, "Donut1Manager_LoadStage");
                    Destroy(this.gameObject);
                }
                // The lerp factor is deltaTime times MoveSpeed; at 60 fps with speed 25 the object
                // covers about 0.42 of the gap per frame, and the factor clamps to 1 once a frame
                // lasts 0.04 s or more.
                float movingX = Mathf.Lerp(this.transform.position.x, mouseDraggingPos.x, Time.deltaTime * MoveSpeed);
                float movingy = Mathf.Lerp(this.transform.position.y, mouseDraggingPos.y, Time.deltaTime * MoveSpeed);
                float newY = Mathf.Clamp(movingy, originalPosition.y - YMax, originalPosition.y + YMax);
                // Only the clamped Y is applied; X stays at the start X, so the object keeps
                // within ±YMax of its start on a vertical line.
                this.transform.position = new Vector3(originalPosition.x, newY, this.transform.position.z);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
