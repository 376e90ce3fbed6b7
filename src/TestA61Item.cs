/*
 * Handles a tap on one item in the find-the-pairs round. An answer item with ClipRight set plays
 * it and posts GameManagerA11_Right with its own name. It then bursts particles on itself and its
 * partner, lights both circles, and disables both scripts. A wrong item with ClipWrong set shakes
 * and plays its wrong sounds. Like other tap scripts, every instance raycasts each press, and only
 * the one whose name was hit continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestA61Item : MonoBehaviour
{

    // 另一个 白色的 * （建立多个白色的 * ，制定两个为目标；）
    public TestA61Item MyPartner;

    // 自己的 火焰圆形
    public SpriteRenderer MyCircle;

    // 正确音效
    public AudioClip ClipRight;

    // 错误音效
    public AudioClip ClipWrong;
    /// <summary>
    /// Played on channel 2 alongside ClipWrong.
    /// </summary>
    public AudioClip ClipWrongVoice;


    // 庆祝 特效
    public GameObject ParticleCelebrate;

    public bool IsAnswer = false;

    // 找到后，不再接受 点击
    public bool Found = false;

    /// <summary>
    /// Duration of each half of the shake, so a full shake lasts about twice this.
    /// </summary>
    public float FLTTime = 0.2f;
    /// <summary>
    /// Fraction added to X and taken from Y at the peak: 0.2 turns scale 1 into 1.2 by 0.8.
    /// </summary>
    public float Strenth = 0.2f;

    private string whowasclicked;
    bool isMouseDown = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            // Presses on colliders without the InteractObject tag leave the previous whowasclicked
            // untouched.
            if ((hit2D.collider != null) && (hit2D.collider.tag == "InteractObject"))
            {
                isMouseDown = true;
                whowasclicked = hit2D.collider.name;
            }
        }

        if (whowasclicked != gameObject.name)
        {
            return;
        }

        if (Input.GetMouseButtonUp(0) && isMouseDown)
        {
            if (IsAnswer)
            {
                // An answer item without ClipRight ignores taps entirely.
                if (ClipRight != null)
                {
                    SoundManager.instance.PlaySingle2(ClipRight);

                    // 发出 GameManagerA11_Right 通知，附带自己的 名字
                    NotificationCenter.DefaultCenter().PostNotification(this, "GameManagerA11_Right", gameObject.name);

                    // 生成 粒子
                    GameObject para_1 = Instantiate(ParticleCelebrate, gameObject.transform.position, Quaternion.identity);
                    GameObject para_2 = Instantiate(ParticleCelebrate, MyPartner.transform.position, Quaternion.identity);
                    Destroy(para_1, 1.0f);
                    Destroy(para_2, 1.0f);

                    MyPartner.MyCircle.enabled = true;
                    // Disabling the partner's script also stops it from answering taps, so a found
                    // pair cannot be reported twice.
                    MyPartner.enabled = false;

                    MyCircle.enabled = true;
                    this.enabled = false;
                }
            }
            else
            {
                if (ClipWrong != null)
                {
                    // 抖动 动画
                    StartCoroutine(StartAnimation());

                    SoundManager.instance.PlayChannel2(ClipWrongVoice);
                    SoundManager.instance.PlaySingle2(ClipWrong);
                }
            }

            // Reset for both outcomes, so the next release needs a fresh press.
            isMouseDown = false;
        }
    }

    // 抖动 动画
    IEnumerator StartAnimation()
    {
        // With the collider off, raycasts miss this item, so it cannot be tapped again mid-shake.
        this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

        float scaleX = gameObject.transform.localScale.x;
        float scaleY = gameObject.transform.localScale.y;
        float scaleZ = gameObject.transform.localScale.z;

        float Larger_ScaleX = scaleX * (1 + Strenth);
        float Smaller_ScaleY = scaleY * (1 - Strenth);

        float currentChanging_X = scaleX;
        float currentChanging_Y = scaleY;


        // 先变大 变小
        float time = FLTTime;
        float i = 0.0f;
        while (i <= time)
        {
            i += Time.deltaTime;
            // Each step moves from the current value toward the target with a rising t. The final
            // pass has t above 1, which Mathf.Lerp clamps, landing exactly on the peak scale.
            currentChanging_X = Mathf.Lerp(currentChanging_X, Larger_ScaleX, i / time);
            currentChanging_Y = Mathf.Lerp(currentChanging_Y, Smaller_ScaleY, i / time);
            gameObject.transform.localScale = new Vector3(currentChanging_X, currentChanging_Y, scaleZ);
            yield return null;
        }

        i = 0.0f;

        // 再恢复
        while (i <= time)
        {
            i += Time.deltaTime;
            // The same approach returns X and Y to the scale read at the start.
            currentChanging_X = Mathf.Lerp(currentChanging_X, scaleX, i / time);
            currentChanging_Y = Mathf.Lerp(currentChanging_Y, scaleY, i / time);
            gameObject.transform.localScale = new Vector3(currentChanging_X, currentChanging_Y, scaleZ);
            yield return null;
        }

        this.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
    }

}
