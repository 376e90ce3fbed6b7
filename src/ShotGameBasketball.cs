/*
 * Drives a tapped ball in a basketball shooting game. Each tap that is not over UI zeroes the
 * ball's velocity and applies a fixed push, while Update adds extra downward force and wraps the
 * ball between the horizontal bounds. Collisions record whether the last contact was the backboard
 * and whether the ball has touched anything other than a wall. When the ball falls into a Basket
 * trigger, those flags and the static _isSentryball choose the shot type reported to
 * ShotGameManager, along with camera, sound and particle effects. TouchBasket then reverses the
 * push direction, asks for a new basket and slides the old one away.
 */
using UnityEngine;
using DG.Tweening;

public class ShotGameBasketball : MonoBehaviour
{
    /// <summary>
    /// Tap force components. TouchBasket negates the X part after every basket, so successive shots
    /// head the other way.
    /// </summary>
    [SerializeField] private float _ballYForce;

    [SerializeField] private float _ballXForce;

    private float _ballPosXNow;

    private float _ballPosXMin = -5;

    private float _ballPosXMax = 5;

    private Rigidbody2D _ballrb;

    /// <summary>
    /// Each collision overwrites this, so it is true only while the latest contact was a
    /// Backboard-tagged object.
    /// </summary>
    private bool _isBackboard = false;

    /// <summary>
    /// Cleared by any collision with a non-Wall object. An Emptyball trigger or a scored basket
    /// sets it again, so it marks a shot that touched only walls.
    /// </summary>
    private bool _isEmptyball = true;

    private bool _isballStart = true;

    private GameObject _Basket;

    /// <summary>
    /// Static, so it is shared by every instance; this class only reads it.
    /// </summary>
    public static bool _isSentryball = false;

    private ParticleSystem _texiao;

    /// <summary>
    /// Counts special shots since the last plain basket. For example, three in a row count 1, 2, 3,
    /// and the effect starts on the third.
    /// </summary>
    private int _texiaoindex; 

    // Start is called before the first frame update
    private void Start()
    {
        // Requires a child with exactly this name holding a ParticleSystem.
        _texiao = transform.Find("火").GetComponent<ParticleSystem>();
        _ballrb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Applied every frame while the ball is above -4.2 and the game is not paused.
        if (transform.position.y > -4.2f && Time.timeScale != 0f)
        {
            _ballrb.AddForce(new Vector2(0, -10));
        }

        AlwaysInScreen();

        if (_isballStart)
        {
            UpdateBall();
        }

    }

    public void SetIsBallStart(bool isballStart) 
    { 
         _isballStart = isballStart;
    }

    public void SetBasketBoxCollider(bool b)
    {
        if (_Basket != null)
        {
            _Basket.GetComponent<BoxCollider2D>().enabled = b;
        }
    }

    public void StopTexiao() 
    {
        _texiaoindex = 0;
        _texiao.Stop();
    }

    private bool CheckIsClickUIObj()
    {
        // A touch is asked about by its finger; a mouse click, with no touch, by the mouse pointer.
        if (Input.touchCount > 0 ? UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) : UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }
        return false;
    }

    private void UpdateBall()
    {
        if (Input.GetMouseButtonDown(0) && !CheckIsClickUIObj())
        {
            Singleton<AudioManager>.Instance.PlayEffect("点击屏幕", false);
            // Zeroing velocity first gives every tap the same jump, whatever the ball's current
            // fall speed.
            _ballrb.velocity = Vector2.zero;
            _ballrb.AddForce(new Vector2(_ballXForce, _ballYForce));
        }
    }

    private void AlwaysInScreen()
    {
        if (transform.position.x <= _ballPosXMin - 0.1)
        {
            _ballPosXNow = _ballPosXMax;
            transform.position = new Vector2(_ballPosXNow, transform.position.y);
        }

        // The extra 0.1 at each edge keeps a ball just placed at one edge from being sent straight
        // back to the other on the next frame.
        if (transform.position.x >= _ballPosXMax + 0.1)
        {
            _ballPosXNow = _ballPosXMin;
            transform.position = new Vector2(_ballPosXNow, transform.position.y);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Emptyball")
        {
            _isEmptyball = true;
        }

        if (collision.tag == "Basket")
        { 
            // Only a falling ball scores, so rising up through the hoop counts for nothing.
            if (_ballrb.velocity.y < 0)
            {
                // This bonus is applied in addition to, not instead of, the backboard, empty or
                // plain result below.
                if (_isSentryball)
                {
                    _ballrb.AddForce(new Vector2(0, -200));
                    Debug.Log("压哨球");
                    AddTexiaoIndex();
                    ShotGameManager.Instance.CreateBallUI(2); 
                }

                // Backboard takes precedence over an empty shot. A plain basket resets the
                // special-shot count.
                if (_isBackboard)
                {
                    _ballrb.AddForce(new Vector2(0, -200));
                    Debug.Log("擦板球");
                    AddTexiaoIndex();
                    ShotGameManager.Instance.CreateBallUI(1); 
                    Camera.main.DOShakePosition(0.5f, 0.6f, 10);
                    TouchBasket(collision.gameObject);
                    // Disabling the trigger stops this hoop from scoring again while the ball is
                    // still passing through.
                    collision.enabled = false;
                }
                else
                {
                    if (_isEmptyball)
                    {
                        _ballrb.AddForce(new Vector2(0, -200));
                        Debug.Log("空心球");
                        AddTexiaoIndex();
                        ShotGameManager.Instance.CreateBallUI(0); 
                        Camera.main.DOShakePosition(0.3f, 1f, 10);
                        // Time slows to 0.4 during the zoom. OnDOOrthoSize restores normal time
                        // and zoom when the tween completes.
                        Camera.main.DOOrthoSize(4f,0.1f).onComplete = OnDOOrthoSize;
                        Time.timeScale = 0.4f;

                        TouchBasket(collision.gameObject);
                        collision.enabled = false;
                    }
                    else
                    {
                        _ballrb.AddForce(new Vector2(0, -300));
                        ShotGameManager.Instance.AddMark(1);
                        Debug.Log("进球了");
                        StopTexiao();
                        Camera.main.DOOrthoSize(4.5f, 0.2f).onComplete = OnDOOrthoSize;
                        TouchBasket(collision.gameObject);
                        collision.enabled = false;
                    }
                }
            }
        }
        
    }

    private void AddTexiaoIndex()
    {
        _texiaoindex++;
        if (_texiaoindex >= 3)
        {
            _texiao.Play();
        }
    }

    private void TouchBasket(GameObject basket)
    {
        Singleton<AudioManager>.Instance.PlayEffect("篮网", false);
        NormalProgress.Instance.SetProgress();
        if (_Basket == null)
        {
            _Basket = basket;
        }
        _isEmptyball = true;
        // The flipped X force sets the next tap's direction and also where the old basket slides.
        _ballXForce *= -1;
        ShotGameManager.Instance.CreateBasket(-1);
        // After 0.5 seconds, _Basket's grandparent moves to x = -_ballXForce / 10 and is destroyed
        // when the move ends. For example, a flipped force of 50 sends it to x = -5.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f, () => 
        {
            var Basket = _Basket.transform.parent.gameObject;
            Basket.transform.parent.DOMoveX(-_ballXForce / 10, 0.2f).onComplete = delegate ()
            {
                Destroy(Basket.transform.parent.gameObject);
            };
        });
    }

    private void DesBasket()
    {
        Destroy(_Basket.transform.parent.gameObject);
    }

    private void OnDOOrthoSize()
    {
        Time.timeScale = 1f;
        Camera.main.DOOrthoSize(5f, 0.2f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Basket")
        {
            // Punches the hoop's parent by an angle equal to the ball's vertical speed, then
            // rotates it back to zero.
            collision.transform.parent.DOPunchRotation(new Vector3(0, 0, _ballrb.velocity.y), 0.5f).onComplete = delegate ()
            {
                collision.transform.parent.DORotate(new Vector3(0, 0, 0), 0.5f);
            };
        }

        // Walls leave an empty shot intact, but contact with anything else spoils it.
        if (collision.gameObject.tag != "Wall")
        {
            _isEmptyball = false;
        }

        if (collision.gameObject.tag == "Backboard")
        {
            _isBackboard = true;
        }
        else
        {
            _isBackboard = false;
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            
        }
        
    }
}
