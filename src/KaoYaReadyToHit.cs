/*
 * Runs a piece that the player strikes four times by clicking it. Start plays an optional clip and
 * moves the tip and particle positions onto this object's X and Y. Update starts the HitRoll
 * coroutine when the cursor hits this object's collider. HitRoll squashes the object, swaps the
 * wrapper sprite for each of the first three hits, and on the fourth posts MethodName and destroys
 * the object. When PieceIndex is 2, the fourth hit also writes a score and taste results into
 * GameData2 and spawns an AddScore2 display.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 点击开始
/// </summary>
public class KaoYaReadyToHit : MonoBehaviour {
    
    public int PieceIndex = 1;
    public Vector3 PosOnPlate;
    public GameObject goParticles;
    public GameObject HitParticle;
    public GameObject FinishParticle;
    public GameObject AddScore2;
    /// <summary>
    /// Z is set to -8 in Start, which puts the tip in front of the piece.
    /// </summary>
    public Vector3 TipPos;

    public string MethodName;
    public AudioClip ClipClickDoughToWrap;
    public AudioClip ClipTouch;
    public AudioClip StarEffect;

    /// <summary>
    /// 包饼皮
    /// </summary>
    public GameObject Wrapper;
    public GameObject Ingrediant1OnWrapper;
    public GameObject Ingrediant2OnWrapper;
    public GameObject Ingrediant3OnWrapper;
    /// <summary>
    /// Indices 1 to 3 are read by HitRoll, so the array needs at least four entries.
    /// </summary>
    public Sprite[] SpriteSpringRoll;

    /// <summary>
    /// Counts finished hits. HitRoll reads it to pick the step, then increments it.
    /// </summary>
    private int hitTime = 0;
    /// <summary>
    /// This starts true, so clicks work before the ReadyToHit notification. The notification only
    /// shows the tip and sets it again.
    /// </summary>
    private bool CanHit = true;


    void Start() {


        if (ClipClickDoughToWrap != null) {

            SoundManager.instance.PlayChannel2(ClipClickDoughToWrap);
        }

        TipPos = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, -8);
        HitParticle.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, HitParticle.transform.position.z);

        // The particle Z is taken from HitParticle, so both particles share one depth.
        FinishParticle.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, HitParticle.transform.position.z);
    }

    void Awake() {

        NotificationCenter.DefaultCenter().AddObserver(this, "KaoYaReadyToHit_ReadyToHit");
    }

    public void KaoYaReadyToHit_ReadyToHit() {

        if (GameData2.IsTips)
            NotificationCenter.DefaultCenter().PostNotification(this, "ClickTips_ShowTips", TipPos);

        CanHit = true;
    }

    void Update() {
        if (!CanHit) return;

        if (Input.GetMouseButtonDown(0)) {


            RaycastHit2D[] hits;
            // RaycastAll collects every collider under the cursor, so a piece beneath other
            // colliders can still be hit.
            hits = Physics2D.RaycastAll (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // A default hit has a null collider, so if nothing matches, the check below fails.
            RaycastHit2D hit = new RaycastHit2D();
            foreach (RaycastHit2D item in hits) {
                if (item.collider.name != this.gameObject.name) continue;
                hit = item;
                break;
            }
            if (hit.collider != null && hit.collider.name == this.gameObject.name) {

                StartCoroutine(HitRoll());
            }
        }
    }

    /// <summary>
    /// 敲打
    /// </summary>
    /// <returns></returns>
    IEnumerator HitRoll() {
        // Turning off the collider hides the piece from the raycast, so a click during the
        // animation cannot start a second overlapping HitRoll.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;

        float spx = gameObject.transform.localScale.x;
        float spy = gameObject.transform.localScale.y;
        float spz = gameObject.transform.localScale.z;

        // The squash target is 140% width and 60% height. The loops below go there and back in
        // about 0.11 seconds each.
        float dspx = spx * 1.4f;
        float dspy = spy * 0.6f;

        float cspx = spx;
        float cspy = spy;

        float time = 0.11f;
        float currentTime = 0f;


        Ingrediant1OnWrapper.GetComponent<SpriteRenderer>().enabled = false;
        Ingrediant2OnWrapper.GetComponent<SpriteRenderer>().enabled = false;
        Ingrediant3OnWrapper.GetComponent<SpriteRenderer>().enabled = false;


        while (currentTime <= time) {
            currentTime += Time.deltaTime;
            // Each step lerps from the current value with a growing fraction. On the last step the
            // fraction passes 1, and Lerp clamps it, so the scale lands exactly on the target.
            cspx = Mathf.Lerp(cspx, dspx, currentTime / time);
            cspy = Mathf.Lerp(cspy, dspy, currentTime / time);
            gameObject.transform.localScale = new Vector3(cspx, cspy, spz);
            yield return null;
        }
        currentTime = 0;
        while (currentTime <= time) {
            currentTime += Time.deltaTime;
            cspx = Mathf.Lerp(cspx, spx, currentTime / time);
            cspy = Mathf.Lerp(cspy, spy, currentTime / time);
            gameObject.transform.localScale = new Vector3(cspx, cspy, spz);
            yield return null;
        }


        // Hits 0, 1 and 2 play the touch sound and the hit particle, then show wrapper sprites 1,
        // 2 and 3. Hit 3 is the final strike.
        if (this.hitTime == 0) {

            if (HitParticle != null) {

                if (ClipTouch != null) {
                    SoundManager.instance.PlaySingle(ClipTouch);
                }
                GameObject particle = Instantiate(HitParticle);
                Destroy(particle, 1f);

            }

            this.Wrapper.GetComponent<SpriteRenderer>().sprite = this.SpriteSpringRoll[1];

        } else if (this.hitTime == 1) {

            if (HitParticle != null) {


                if (ClipTouch != null) {
                    SoundManager.instance.PlaySingle(ClipTouch);
                }
                GameObject particle = Instantiate(HitParticle);
                Destroy(particle, 1f);

            }

            this.Wrapper.GetComponent<SpriteRenderer>().sprite = this.SpriteSpringRoll[2];

        } else if (this.hitTime == 2) {

            if (HitParticle != null) {

                if (ClipTouch != null) {
                    SoundManager.instance.PlaySingle(ClipTouch);
                }
                GameObject particle = Instantiate(HitParticle);
                Destroy(particle, 1f);

            }
            this.Wrapper.GetComponent<SpriteRenderer>().sprite = this.SpriteSpringRoll[3];

        } else if (this.hitTime == 3) {


            if (StarEffect != null) {

                SoundManager.instance.PlaySingle(StarEffect);
            }

            GameObject particle = Instantiate(FinishParticle);
            Destroy(particle, 2f);

            // MethodName is posted before the scoring, so its listeners run before
            // GameData2.Piece3Score is written.
            NotificationCenter.DefaultCenter().PostNotification(this, this.MethodName);

            if (PieceIndex == 2) {
                int score = CaculateScore();
                CaculateTasteGood();

                GameData2.Piece3Score = score;
                GameObject the = GameObject.Instantiate (AddScore2);
                the.GetComponent<AddScore2>().SetScore (score);
                NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            }
            
            
            Destroy (this.gameObject);

		}

        // The collider comes back and the counter advances only after the whole animation, so each
        // click counts as exactly one hit.
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        hitTime++;
        yield return 0;
    }



    /// <summary>
    /// 判断食物的口味是否合格
    /// </summary>
    void CaculateTasteGood() {
        //Piece1Distance / 2-averageDistance*0.5
        var tasteScore = GameData2.Piece1Distance / 2f;
        // Halving both sides makes this the same as Piece1Distance <= AverageDistance. For
        // example, with an average of 10, a distance of 8 gives 4 <= 5, which is good.
        if (tasteScore <= GameData2.AverageDistance * 0.5f) {
            GameData2.Piece1RoastDuckTasteGood = true;
        } else {
            GameData2.Piece1RoastDuckTasteGood = false;
        }
        tasteScore = GameData2.Piece2Distance / 2f;
        if (tasteScore <= GameData2.AverageDistance * 0.5f) {
            GameData2.Piece2RoastDuckTasteGood = true;
        } else {
            GameData2.Piece2RoastDuckTasteGood = false;
        }
    }

    int CaculateScore() {

        int score = 0;
        // The total is divided by 4 and banded in steps of 20% of AverageDistance. For example,
        // with an average of 10 and a total of 30, 7.5 falls in (6, 8] and scores 2.
        var distance = GameData2.TotalDistance / 4f;
        if (distance > 0f && distance <= GameData2.AverageDistance * 0.2f) {
            //评分为5
            score = 5;
        } else if (distance > GameData2.AverageDistance * 0.2f && distance <= GameData2.AverageDistance * 0.4f) {
            //评分为4
            score = 4;
        } else if (distance > GameData2.AverageDistance * 0.4f && distance <= GameData2.AverageDistance * 0.6f) {
            //评分为3
            score = 3;
        } else if (distance > GameData2.AverageDistance * 0.6f && distance <= GameData2.AverageDistance * 0.8f) {
            //评分为2
            score = 2;
        } else if (distance > GameData2.AverageDistance * 0.8f && distance <= GameData2.AverageDistance * 1f) {
            //评分为1
            score = 1;
        } else {
            //评分为0
            score = 0;
        }

        // A distance of zero or less, or one above AverageDistance, reaches the else branch and
        // scores 0.
        return score;
    }


    IEnumerator MoveToPosition() {

        bool soundPlayed = false;

        var posNown = PosOnPlate;

        // The counter goes up once, when the move starts, not when it arrives.
        GameData2.CurrnetSushiPiece++;

        while (gameObject.transform.localPosition != posNown) {

            // Moves at 10 local units per second, independent of frame rate.
            gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, posNown, 10f * Time.deltaTime);


            var distance = Vector3.Distance(gameObject.transform.localPosition, posNown);

            // Arrival counts at 0.1 units. The loop then breaks, so the piece can stop up to 0.1
            // units short of PosOnPlate. The sound, particle and MethodName notification fire
            // once.
            if (distance <= 0.1 && !soundPlayed) {

                
                SoundManager.instance.PlaySingle(this.StarEffect);
                GameObject goParticle = Instantiate(goParticles);
                goParticle.transform.position = gameObject.transform.position;
                NotificationCenter.DefaultCenter().PostNotification(this, this.MethodName);

                soundPlayed = true;
                break;
            }


 
            yield return 0;
        }
    }
}
