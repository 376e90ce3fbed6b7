/*
 * Turns the RoastDuck object around its Y axis while the player holds the mouse on this fork.
 * Input is locked until a "Fork_EnableClick" notification shows a click tip. Update accumulates
 * the turned angle, and at MaxRotate it resets and mirrors the duck, locks input again, spawns a
 * spark and posts "StoveManager_Next".
 */
using UnityEngine;
using DG.Tweening;

public class Fork : MonoBehaviour {
    public GameObject RoastDuck;
	public GameObject ParticleSpark;
	private string whowasclicked;
	public float RotateSpeed = 50f;
    public float MaxRotate = 175f;
	private bool isMouseDown = false;
    private bool canClick = false;
    private float rotationCount = 0f;

	void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "Fork_EnableClick");
	}

    /// <summary>
    /// 可以点了
    /// </summary>
    public void Fork_EnableClick() {
        NotificationCenter.DefaultCenter().PostNotification(this, "ClickTips_ShowTips", new Vector3(0, -4f, -4f));
        canClick = true;
    }
	void Update () {
		if (Input.GetMouseButtonDown(0)) {

			// A zero direction makes this a point query that returns the collider under the
			// cursor.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null) {

				if (hit.collider.name.Contains("Fork")) {
					isMouseDown = true;
					whowasclicked = hit.collider.name;
				}
			}
		}

        // A press on another fork overwrites whowasclicked, so this instance then skips everything
        // below, including the release check.
        if (whowasclicked != this.gameObject.name) {
            return;
        }

		if (Input.GetMouseButtonUp(0) && isMouseDown) {
			isMouseDown = false;
		}


		if (isMouseDown) {

			if (isMouseDown && canClick) {
                var val = Time.deltaTime * RotateSpeed;
                rotationCount += val;
                Debug.Log("rotationCount " + rotationCount);
                this.RoastDuck.transform.rotation = Quaternion.Euler(0, rotationCount, 0);


                // With the defaults, 175 degrees at 50 per second takes 3.5 seconds of holding,
                // and rotationCount is reset so the next unlock starts from zero.
                if (rotationCount >= MaxRotate) {
                    this.RoastDuck.transform.rotation = Quaternion.Euler(0, 0, 0);
                    this.RoastDuck.transform.localScale = new Vector3(-1f, 1f, 1f);
                    canClick = false;
                    rotationCount = 0f;

                    if (ParticleSpark != null) {
                        
                        GameObject particle = Instantiate(ParticleSpark, this.RoastDuck.transform.position, Quaternion.identity);
                        Destroy(particle, 2f);
                    }
					 
                    NotificationCenter.DefaultCenter().PostNotification(this, "StoveManager_Next");
                }

            }
        } else {

		}
	}
}
