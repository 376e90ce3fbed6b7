/*
 * Lets the player drag an oil bottle over the bread. When it is released while the Enter
 * notification flag is set, it jumps to destPos and plays its BottleRotate animation. AfterRotate
 * then plays the pour sound and particles. After WaitForSeconds seconds, DelayOperation posts the
 * two configurable notifications before the bottle is destroyed. A release without the flag
 * returns the bottle to where it started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 涂面包时抹上油的小游戏，旋转加拖拽的动画
/// </summary>
public class OilBottle : MonoBehaviour
{
    public Vector3 destPos;
    public AudioClip ClipPour;
    public GameObject ParticlePour;
    /// <summary>
    /// ChangeSpriteMethodName and AfterRotateMethodName are notification names; DelayOperation
    /// skips a null or empty one.
    /// </summary>
    public string ChangeSpriteMethodName;
    /*********************************************/
    private bool isMouseDown = false;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 originalPosition = Vector3.zero;
    /// <summary>
    /// Depth held while dragging; the saved start position brings the original z back after a
    /// missed drop.
    /// </summary>
    private float zIndexClicked = -8.0f;
    private float zIndexReleased;
    private Vector3 originalPos;
    private string whowasclicked;
    public string AfterRotateMethodName;
    private bool isCollided = false;
    private bool IsTrigger = false;
    /// <summary>
    /// Seconds between AfterRotate and the two posts; the field shares its name with Unity's
    /// WaitForSeconds type.
    /// </summary>
    public float WaitForSeconds = 3.0f;
    // Use this for initialization

    void Start()
    {
        originalPos = this.gameObject.transform.position;
        zIndexReleased = originalPos.z;
        originalPosition = originalPos;
        NotificationCenter.DefaultCenter().AddObserver(this, "Enter");
        NotificationCenter.DefaultCenter().AddObserver(this, "Leave");
    }

    void Enter()
    {
        isCollided = true;
    }

    void Leave()
    {
        isCollided = false;
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                //可以拖拽的食材的tag为Ingrediant
                if (hit.collider.tag.Contains("Ingrediant"))
                {
                    isMouseDown = true;
                    whowasclicked = hit.collider.name;


                }
            }
        }

        // Every instance stores the clicked name, and only the one with that name continues, so
        // draggable names must be unique.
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
            if (lastMousePosition != Vector3.zero)
            {
                Vector3 dt = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                Vector3 newPosition = GameObject.Find(whowasclicked).transform.position + dt;
                // Follows the cursor's frame delta in x and y while z stays at zIndexClicked.
                GameObject.Find(whowasclicked).transform.position = new Vector3(newPosition.x, newPosition.y, zIndexClicked);
            }
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

          

        }
        else
        {
            if (!isCollided)
            {
                if (this.transform.position != originalPosition)
                {
                    this.transform.position = originalPosition;
                }

            }
            else
            {
                // This branch runs every frame after release, so IsTrigger keeps the animation
                // from being triggered again.
                if (!IsTrigger)
                {
                    Debug.Log("碰到了");
                    //油瓶进入吐司
                    this.gameObject.transform.position = destPos;

                    this.gameObject.GetComponent<Animator>().SetTrigger("BottleRotate");
                    IsTrigger = true;
                }
            }
        }
    }

    /// <summary>
    /// 动画播完后的方法
    /// </summary>
    public void AfterRotate()
    {
        // Sound, coroutine and particles start together; only the notifications wait.
        SoundManager.instance.PlaySingle(ClipPour);
      

        
        StartCoroutine(DelayOperation());
        //动画播放完后的操作

        ParticlePour.GetComponent<ParticleSystem>().Play();
        
        // The coroutine stops when the object is destroyed, so the bottle stays 2.5 s, or half a
        // second past a longer WaitForSeconds, for the notifications below to be posted.
        Destroy(this.gameObject, Mathf.Max(2.5f, WaitForSeconds + 0.5f));
        
    }

    private IEnumerator DelayOperation()
    {
        // After new, the name resolves to Unity's type; as the argument, it is this class's float
        // field.
        yield return new WaitForSeconds(WaitForSeconds);
        
        if (!string.IsNullOrEmpty(AfterRotateMethodName))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, AfterRotateMethodName);
        }
        if (!string.IsNullOrEmpty(ChangeSpriteMethodName))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, ChangeSpriteMethodName);
        }
    }
}
