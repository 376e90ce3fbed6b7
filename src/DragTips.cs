/*
 * Animates a drag hint. The DragTips_ShowTips notification carries a start and an end point. The
 * sprite jumps to the start and slides toward the end at 10 units per second, then hides once it
 * is within 0.1 of the end. The click hint is hidden while the drag hint plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DragTips : MonoBehaviour {
	Vector3 startPos;
	Vector3 destPos;

    public GameObject clickTips;

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter().AddObserver(this, "DragTips_ShowTips");
	}

    public void DragTips_ShowTips(Notification noti)
    {
        clickTips.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // noti.data must be a List<Vector3> with at least two entries: index 0 is the start and
        // index 1 the destination. Only x and y are taken, and this object keeps its own z.
        List<Vector3> dataList = (List<Vector3>)noti.data;
        startPos = new Vector3(dataList[0].x, dataList[0].y, gameObject.transform.position.z);

        destPos = new Vector3(dataList[1].x, dataList[1].y, gameObject.transform.position.z);

        gameObject.transform.position = startPos;

        StartCoroutine(MoveToPosition());
    }

    IEnumerator MoveToPosition()
    {
        bool HasHide = false;
        while (gameObject.transform.localPosition != destPos)
        {
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, destPos, 10 * Time.deltaTime);
            float dis = Vector3.Distance(gameObject.transform.position, destPos);
            if (dis <= 0.1 && !HasHide)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                HasHide = true;
                break;
            }
            yield return 0;
        }
    }
}
