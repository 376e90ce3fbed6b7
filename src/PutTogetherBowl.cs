/*
 * Turns taps on this object into ingredient spawns, one piece at a time, with an optional tip
 * marker at its position.
 */
using UnityEngine;

/// <summary>
/// File name : PutTogetherBowl.cs
/// 版式1装下一个食材
/// </summary>
public class PutTogetherBowl : MonoBehaviour {

    public GameObject ingrediant1;
    public GameObject ingrediant2;

    public Vector3 TipPos;

    public AudioClip clipTouch;

    /// <summary>
    /// The first tap spawns ingrediant1; pieceIndex then stays at 2, so every later tap spawns
    /// ingrediant2.
    /// </summary>
    private int pieceIndex = 1;

    private bool isExistRiceRoll = false;

    void Start () {
        // The tip sits at this object's x and y, with z set to -8.
        TipPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -8);
        if (GameData.IsTips)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "ClickTips_ShowTips", TipPos);
        }
        NotificationCenter.DefaultCenter().AddObserver(this, "PutTogetherBowl_ResetIsExist");
    }
	
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // A zero-length ray tests only the collider under the cursor's world point.
            RaycastHit2D castPoint = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // The hit is matched by name, so any collider that shares this object's name also
            // counts as a tap here.
            if (castPoint.collider != null && castPoint.collider.name == this.gameObject.name)
            {
                // Only one piece can be in play: this flag blocks more spawns until
                // PutTogetherBowl_ResetIsExist clears it.
                if (!isExistRiceRoll)
                {
                    if (clipTouch != null)
                    {
                        SoundManager.instance.PlaySingle(clipTouch);
                    }
                    if (pieceIndex == 1)
                    {
                        GameObject tomato01 = Instantiate(ingrediant1);
                        tomato01.name = tomato01.name.Replace("(Clone)", "");
                        pieceIndex++;
                    }
                    else {
                        GameObject tomato02 = Instantiate(ingrediant2);
                        tomato02.name = tomato02.name.Replace("(Clone)", "");
                    }
                }

                // Set on every tap on the bowl, even when it is already true, so blocked taps
                // change nothing.
                isExistRiceRoll = true;
                
            }
        }	
	}

    /// <summary>
    /// Frees the bowl for the next tap and, when tips are on, shows the tip at the bowl again.
    /// </summary>
    void PutTogetherBowl_ResetIsExist()
    {
        if (GameData.IsTips)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "ClickTips_ShowTips", TipPos);
        }
        isExistRiceRoll = false;
    }
}
