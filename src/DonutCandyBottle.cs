/*
 * A bottle the player presses and drags: while held it follows the pointer, tilts, and drops
 * random ball prefabs from ReleasePoint at random intervals, and on release it glides back to
 * where it started. Every bottle instance runs the same raycast on each click and stores the
 * pressed collider's name, and only the instance whose own name matches goes past the name check.
 * The return coroutine blocks following while it runs and clears the stored name when it ends.
 */
using UnityEngine;
using System.Collections;

public class DonutCandyBottle : MonoBehaviour
{
    public GameObject[] Balls;
    public GameObject ReleasePoint;
    public float MoveSpeed = 25f;

    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPos;
    private Vector3 destPos;
    /// <summary>
    /// Name of the last pressed collider containing "Bottom"; it stays set through the return glide
    /// and is cleared only when MoveObject finishes.
    /// </summary>
    private string whowasclicked;

    private bool canSend = true;

    public float SecondsIntervalMin;
    public float SecondsIntervalMax;

    /// <summary>
    /// Hold time toward the next drop; it is not reset on release, so partial progress carries into
    /// the next press.
    /// </summary>
    private float timePassed = 0;
    private float SecondInterval;

    private bool Choosed = false;
    /// <summary>
    /// True while a move coroutine runs, which stops pointer-following.
    /// </summary>
    private bool dontTouchMe = false;

    // Use this for initialization
    void Start()
    {
        originalPos = gameObject.transform.position;
        SecondInterval = Random.Range(SecondsIntervalMin, SecondsIntervalMax); 
    }

    // Update is called once per frame
    void Update()
    {
        canSend = false;

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D mouseOn = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (mouseOn.collider != null)
            {
                // All bottles see this hit and also set isMouseDown, but only the bottle whose
                // name matches passes the check below.
                if (mouseOn.collider.name.Contains("Bottom"))
                {
                    canSend = true;
                    isMouseDown = true;
                    this.whowasclicked = mouseOn.collider.name;

                    Debug.Log(this.whowasclicked);
                }
            }
        }

        if (this.whowasclicked != this.gameObject.name)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            canSend = true;
            isMouseDown = false;
            lastMousePosition = Vector3.zero;
            transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
            TestA1OptionObject_MoveBack();
        }

        if (isMouseDown)
        {
            // lastMousePosition is zero on the first held frame after a release, so following
            // starts one frame later.
            if (lastMousePosition != Vector3.zero && !dontTouchMe)
            {
                Vector3 finalEnd = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Factor example: at 60 fps, 0.0167 × 25 ≈ 0.42, so the bottle closes about 42% of
                // the gap each frame; Mathf.Lerp clamps factors above 1, which snaps it to the
                // pointer.
                float X = Mathf.Lerp(transform.position.x, finalEnd.x, Time.deltaTime * MoveSpeed);
                float Y = Mathf.Lerp(transform.position.y, finalEnd.y, Time.deltaTime * MoveSpeed);
                transform.position = new Vector3(X, Y, transform.position.z);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (transform.rotation.x < 100f)
            {
                transform.rotation = Quaternion.AngleAxis(170, Vector3.forward);
            }
            timePassed += Time.deltaTime;
            CreateBall();
        }
    }

    private void CreateBall()
    {
        if (timePassed >= SecondInterval)
        {
            // The integer Random.Range excludes its upper bound, so any element of Balls can be
            // chosen.
            GameObject BB = (GameObject)Instantiate(Balls[Random.Range(0, Balls.Length)], ReleasePoint.transform.position, Quaternion.identity);
            // Forces the spawned ball onto the z = 0 plane.
            BB.transform.position = new Vector3(BB.transform.position.x, BB.transform.position.y, 0);
            SecondInterval = Random.Range(SecondsIntervalMin, SecondsIntervalMax);
            timePassed = 0;
            GameData2.Piece3Score = 5;
        }
    }

    public void TestA1OptionObject_MoveBack()
    {
        StartCoroutine(MoveObject(gameObject.transform.position, originalPos, 0.3f));
    }

	IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0.0f;
		dontTouchMe = true;

		// On the last pass i / time goes past 1, and Vector3.Lerp clamps it, so the object lands
		// exactly on endPos.
		while (i <= time)
		{
			i += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, i / time);
			yield return 0;
		}
        Debug.Log("移动结束" + gameObject.name);
		dontTouchMe = false;

        this.whowasclicked =   string.Empty;
	}

	IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0.0f;
		dontTouchMe = true;

		while (i <= time)
		{
			i += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, i / time);
			yield return 0;
		}
		Debug.Log("移动结束" + gameObject.name);

		gameObject.GetComponent<Animator>().enabled = true;
	}
}
