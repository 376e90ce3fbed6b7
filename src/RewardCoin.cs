/*
 * Lets a reward coin be collected. A left click whose raycast hits this object's name sends the
 * coin flying to EndPos at 30 units per second. The coin is then destroyed, an optional particle
 * effect and sound play, and MethodName and MinusMethodName are posted. isExecuted lets the flight
 * start only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardCoin : MonoBehaviour {
    public AudioClip ClipDing;
    public string MethodName = "HotPotManager_CalculateCoins";
    public string MinusMethodName = "HotPotManager_MinusCoins";
    public GameObject particleCalculateCoins;
    public Vector3 EndPos = new Vector3(6.5f, 4.2f, -9f);

    bool canClicked = false;
    bool isMouseDown = false;
    string whowasclicked;

    bool isExecuted = false;
    // Use this for initialization
    void Start () {
	}

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name.Contains("Table"))
        {
            canClicked = true;
        }
    }

    // Update is called once per frame
    void Update () {
		if(Input.GetMouseButtonDown(0))
        {
            // A raycast with zero direction returns the collider lying under the cursor's world
            // point, if there is one.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                isMouseDown = true;
                whowasclicked = hit.collider.name;
            }
            if (whowasclicked != gameObject.name)
            {
                return;
            }
            if (!isExecuted)
            {
                isExecuted = true;
                StartCoroutine(MoveObject_Speed(gameObject.transform.position, EndPos, 30f));
            }
        }
	}

    IEnumerator MoveObject_Speed(Vector3 startPos, Vector3 endPos, float speed)
    {
        // Calculate things
        float startTime = Time.time;
        float journeyLength = Vector3.Distance(startPos, endPos);
        float distCovered = 0f;
        float fracJourney = 0f;

        // fracJourney grows with elapsed time. For example, a 15-unit trip at speed 30 reaches 1
        // after 0.5 s, and Lerp clamps any overshoot to endPos.
        while (fracJourney < 1)
        {
            distCovered = (Time.time - startTime) * speed;
            fracJourney = distCovered / journeyLength;
            transform.position = Vector3.Lerp(startPos, endPos, fracJourney);

            yield return null;
        }
        // Destroy useless object
        Destroy(gameObject);

        //播放特效
        if (particleCalculateCoins != null)
        {
            Instantiate(particleCalculateCoins, gameObject.transform.position, Quaternion.identity);
        }

        //播放音效
        if (ClipDing != null)
        {
            SoundManager.instance.PlaySingle(ClipDing);
        }


        NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
        NotificationCenter.DefaultCenter().PostNotification(this, MinusMethodName);
    }
}
