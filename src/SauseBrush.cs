/*
 * Lets the player drag an "Ingrediant"-tagged object named like this one and paint oil spots while
 * it overlaps a target. Awake loads the spot prefab from Resources and registers the SauseBrush
 * notifications. Enter and Leave notifications set isCollided. While the mouse is held, Update
 * moves the object by the cursor's world movement and, if isCollided is set, calls CreateSpot at
 * the cursor. Spots are limited by MinTimeInterval and MinDistance. Once MaxSpots spots exist, the
 * next call plays ClipOk, spawns a particle, destroys the brush and posts NextMethod.
 */
using UnityEngine;

//沾酱料
public class SauseBrush : MonoBehaviour {
    public GameObject SauseOnBrush;
    public GameObject BrushPoint;
    public AudioClip ClipBrush;
    public GameObject ParticleDestroy;
    public string OilPointName="OilPoint";
    public float MinDistance = 0.01f;

    public float MinTimeInterval = 0.3f;

    public int MaxSpots = 30;

    public AudioClip ClipOk;

    public string NextMethod = "KaoYaStageManager_Next";

    public float SoundPlayInterval = 3f;

    /// <summary>
    /// 沾油
    /// </summary>
    enum BrushStage {
        BrushWrapper = 0
    }

    private BrushStage _brushStage = BrushStage.BrushWrapper;

    private GameObject OilSpot;
    private int spotCount = 0;
    private float distance = 0f;
    private float timePassed = 0f;

    private float soundPlayTiem = 1f;


    private bool canSend = true;

    private Vector3 originalPos;

    private Vector2 lastPos;

    public bool isMouseDown = false;

    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;

    private string whowasclicked;

    private bool isCollided = false;
    void Awake() {


        // OilPointName must name a prefab under a Resources folder. Otherwise Instantiate in
        // CreateSpot gets no object.
        OilSpot = Resources.Load<GameObject>(OilPointName);

        NotificationCenter.DefaultCenter().AddObserver(this, "SauseBrush_Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "SauseBrush_Leave");
        NotificationCenter.DefaultCenter().AddObserver(this, "SauseBrush_DisableSause");
    }

    void Start() {
        originalPosition = originalPos;
    }

    void Update() {
        timePassed += Time.deltaTime;
        soundPlayTiem += Time.deltaTime;
        canSend = false;


		if (Input.GetMouseButtonDown(0)) {

			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null) {

                if (hit.collider.tag.Contains("Ingrediant")) {
					isMouseDown = true;
					whowasclicked = hit.collider.name;
				}
			}
		}
        

        // A press on an object with a different name stops this instance before the release and
        // drag handling.
        if(whowasclicked != this.gameObject.name) {

            return;
        }

		if (Input.GetMouseButtonUp(0) && isMouseDown) {
			isMouseDown = false;
			lastMousePosition = Vector3.zero;
		}

		if (isMouseDown) {

			// Zero stands for "no previous sample", so the first held frame only records the
			// cursor, and the object does not jump toward the world origin.
			if (lastMousePosition != Vector3.zero) {
				Vector3 dir = Camera.main.ScreenToWorldPoint (Input.mousePosition) - lastMousePosition;
				var go = GameObject.Find (whowasclicked);
				go.transform.position += dir;
			} 
			lastMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);

            if (!isCollided) return;
            // Spots are placed at a fixed depth of -3, whatever the cursor's Z is.
            CreateSpot(new Vector3(lastMousePosition.x, lastMousePosition.y, -3f));
        } else {
			
		}
    }

    public void SauseBrush_EnableSause() {
    }

    public void SauseBrush_DisableSause() {


        SauseOnBrush.GetComponent<SpriteRenderer>().enabled = false;


    }

    void SauseBrush_Enter() {

        if (_brushStage != BrushStage.BrushWrapper)
            return;

        isCollided = true;
    }

    void SauseBrush_Leave() {

        if (_brushStage != BrushStage.BrushWrapper)
            return;
        isCollided = false;
    }



    void CreateSpot(Vector3 pos) {


        // The finishing branch runs on any call once the count is reached, without the time or
        // distance checks. With MaxSpots 30, the 31st call ends the stage.
        if (spotCount < MaxSpots) {

            if (timePassed > MinTimeInterval) {

                // lastPos starts at zero, and pos loses its Z when converted to Vector2, so only X
                // and Y are compared.
                distance = Vector2.Distance(lastPos, pos);

                if (Mathf.Abs(distance) > MinDistance) {


                    // The brush sound repeats at most once every SoundPlayInterval seconds, even
                    // though spots can appear every MinTimeInterval seconds.
                    if (soundPlayTiem > SoundPlayInterval) {

                        SoundManager.instance.PlaySingle(ClipBrush);
                        soundPlayTiem = 0f;
                    }

                    spotCount++;



                    Quaternion rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));

                        Instantiate(OilSpot, pos, rotation);


                    // Resetting the timer means the default 0.3 seconds allows about three spots
                    // per second, so 30 spots need roughly 9 seconds of brushing.
                    timePassed = 0f;

                    lastPos = pos;


                }
            }
        } else {
            //油质饱和
            SoundManager.instance.PlaySingle(ClipOk);
            GameObject item = Instantiate(ParticleDestroy, this.gameObject.transform.position, Quaternion.identity);
            Destroy(item, 2f);
            Destroy(this.gameObject);
            NotificationCenter.DefaultCenter().PostNotification(this, NextMethod);
        }
    }
}
