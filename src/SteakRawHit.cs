/*
 * Counts hits on this object and turns them into a fill on the image named by HitMaskName, a
 * three-star display and a value in GameData2.Piece1Score. After each hit CanHit goes false and
 * comes back only when SteakRawHit_EnableCanHit is posted. Each hit also triggers SteakVibration
 * and spawns GoHammer below the click point.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteakRawHit : MonoBehaviour
{
    public GameObject GoHammer;
    public GameObject GoParticleHit;

    public GameObject GoStar1;
    public GameObject GoStar2;
    public GameObject GoStar3;
    public Sprite [] SpritesStar1;
    public Sprite [] SpritesStar2;
    public Sprite [] SpritesStar3;

    public int HitTimes = 10;
    public string HitMaskName = "HitMask";

    Animator animator;
    Image ImageHitMask;

    bool CanHit = true;
    int currentHitTimes = 0;
    bool isNoti = false;

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "SteakRawHit_EnableCanHit");
    }

    void SteakRawHit_EnableCanHit()
    {
        CanHit = true;
    }

    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // HitMaskName must name an object that has an Image, or this line throws.
        ImageHitMask = GameObject.Find(HitMaskName).GetComponent<Image>();    
    }
    
    void Update()
    {
        if (!CanHit)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D[] allhits = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            RaycastHit2D hit = new RaycastHit2D();
            // RaycastAll can return several overlapping colliders. Only the first one whose name
            // matches this object counts, so a collider lying on top does not block the hit.
            foreach (RaycastHit2D oo in allhits)
            {
                if (oo.collider.name != gameObject.name)
                {
                    continue;
                }
                hit = oo;
                break;
            }

            if (hit.collider != null && hit.collider.name == gameObject.name)
            {
                float percentage = 1.0f;
                currentHitTimes++;

                // Past HitTimes the fill stays full and percentage stays 1.0. With HitTimes 10,
                // the third hit gives 0.3, which posts UI_Next_EnableBtn once.
                if (currentHitTimes <= HitTimes)
                {
                    percentage = currentHitTimes / (float)HitTimes;
                    ImageHitMask.fillAmount = percentage;
                }

                if (percentage >= 0.3f && !isNoti)
                {
                    isNoti = true;
                    NotificationCenter.DefaultCenter().PostNotification(this, "UI_Next_EnableBtn");
                }

                // Bands: below 0.4 gives score 4, 0.4 to 0.84 gives 5, and above 0.84 gives 3.
                // With HitTimes 10, hits 1–3 score 4, hits 4–8 score 5 and hit 9 onward scores 3.
                // Elements 1 and 2 are used, so each sprite array needs three entries.
                if (percentage > 0.84f)
                {
                    GameData2.Piece1Score = 3;
                    GoStar1.GetComponent<Image>().sprite = SpritesStar1[2];
                    GoStar2.GetComponent<Image>().sprite = SpritesStar2[1];
                    GoStar3.GetComponent<Image>().sprite = SpritesStar3[1];
                }
                else if (percentage < 0.4f)
                {
                    GameData2.Piece1Score = 4;
                    GoStar1.GetComponent<Image>().sprite = SpritesStar1[1];
                    GoStar2.GetComponent<Image>().sprite = SpritesStar2[2];
                    GoStar3.GetComponent<Image>().sprite = SpritesStar3[1];
                }
                else if (percentage <= 0.84f && percentage >= 0.4f)
                {
                    GameData2.Piece1Score = 5;
                    GoStar1.GetComponent<Image>().sprite = SpritesStar1[1];
                    GoStar2.GetComponent<Image>().sprite = SpritesStar2[1];
                    GoStar3.GetComponent<Image>().sprite = SpritesStar3[2];
                }
                else
                {
                    //差
                    GameData2.Piece1Score = 3;
                    GoStar1.GetComponent<Image>().sprite = SpritesStar1[2];
                    GoStar2.GetComponent<Image>().sprite = SpritesStar2[1];
                    GoStar3.GetComponent<Image>().sprite = SpritesStar3[1];
                }
                Debug.Log("percentage" + percentage);

                CanHit = false;

                // The hammer is placed 5 units below the clicked point, at z -2.
                Vector3 beefEndPos = new Vector3(hit.point.x, hit.point.y - 5f, -2f);

                animator.SetTrigger("SteakVibration");

                Instantiate(GoHammer, beefEndPos, Quaternion.identity);
            }
        }
    }
}
