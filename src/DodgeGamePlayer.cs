/*
 * Controls the player character of a dodge minigame: each frame it reads mouse input and either
 * moves the character toward a point built from the drag or, in the shooting stage, fires a
 * raycast laser. _levelindex picks the mode: 1 and 2 drag-move (1 along a fixed row, 2 inside a
 * box), 3 shoots. Contact with "Enemy1" colliders costs hit points. When they run out it disables
 * its collider and plays "Die". When that animation completes it asks the DodgeGameUI on the
 * "Canvas" object to show the retry screen.
 */
using DragonBones;
using UnityEngine;
using DG.Tweening;

public class DodgeGamePlayer : MonoBehaviour
{

    /// <summary>
    /// Local y captured in Start; levels 1 and 3 keep the character at this height.
    /// </summary>
    private float _selfY;
    [SerializeField]
    private int _levelindex;

    /// <summary>
    /// Mouse world position from the previous drag frame; Move measures each frame's delta from it.
    /// </summary>
    private Vector2 _startPos;
    /// <summary>
    /// Target local position for the next move tween, rebuilt every drag frame and clamped again on
    /// release.
    /// </summary>
    private Vector2 _point;
    [SerializeField]
    private float _speed = 10;


    private UnityArmatureComponent _playerDB;

    [SerializeField]
    private LineRenderer _lineRederer;
    [SerializeField]
    private ParticleSystem _texiao;
    [SerializeField]
    private ParticleSystem _selftexiao;

    /// <summary>
    /// Stays 0 until SetPlayerContinue sets it to 2, so without that call the first enemy contact
    /// ends the run (0 becomes -1, which is &lt;= 0).
    /// </summary>
    private int _hp;

    /// <summary>
    /// Cleared on death so input stops while the Die animation plays.
    /// </summary>
    private bool _isStart=true;
    // Start is called before the first frame update
    void Start()
    {
        _selfY = transform.localPosition.y;
        // Child 0 holds the DragonBones armature; child 1 is the indicator toggled by
        // SetPlayerContinue, ReduceHp and enemy hits.
        _playerDB = transform.GetChild(0).GetComponent<UnityArmatureComponent>();
    }

    public void SetPlayerContinue()
    {
        _hp = 2;
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void ReduceHp()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // A zero timeScale means the pause panel has frozen the game, so the character neither
        // moves nor shoots.
        if (Time.timeScale != 0) {
            if (_isStart)
            {
                if (_levelindex == 1 || _levelindex == 2)
                {
                    MouseClick();
                }
                if (_levelindex == 3)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        Singleton<AudioManager>.Instance.PlayEffect("razar", false);

                        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        // Only clicks below the character fire; clicks at or above it play the
                        // sound and nothing else.
                        if (worldPoint.y < transform.position.y)
                        {
                            _playerDB.animation.Play("Shoot", 1);

                            // A new LineRenderer copy is spawned for each shot, drawn from the
                            // character to where the ray stops.
                            LineRenderer line = Instantiate(_lineRederer);
                            line.SetPosition(0, transform.position);
                            // The direction runs from the clicked point to the character, so the
                            // ray leaves the character on the side away from the click.
                            Vector3 dir = transform.position - worldPoint;

                            RaycastHit2D hit2D = Physics2D.Raycast((Vector2)transform.position, (Vector2)dir);

                            Debug.DrawLine(transform.position, hit2D.point);
                            line.SetPosition(1, hit2D.point);

                            // The impact effect is spawned at the ray's end point for every shot,
                            // hit or not.
                            ParticleSystem texiao = Instantiate(_texiao);
                            texiao.transform.position = hit2D.point;

                            // The null check comes first because the ray may hit nothing; only
                            // "Enemy1" colliders are expected to carry DodgeGameEnemy3.
                            if (hit2D.collider != null && hit2D.collider.tag == "Enemy1")
                            {
                                GameObject enemy = hit2D.collider.gameObject;
                                enemy.GetComponent<DodgeGameEnemy3>().Shoot();
                                Singleton<AudioManager>.Instance.PlayEffect("explode", false);
                            }
                        }
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        _playerDB.animation.Play("IdleBack", 0);
                    }
                }
            }

        }

    }

    /// <summary>
    /// 鼠标
    /// </summary>
    void MouseClick()
        {
            // The press records the starting mouse point so the first Move call measures from
            // here.
            if (Input.GetMouseButtonDown(0))
            {
                _playerDB.animation.Play("Run", 0);
                _startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            // Each held frame calls Move, which starts a new 0.4 s tween toward the updated
            // target.
            if (Input.GetMouseButton(0))
            {
                Move();
            }
            if (Input.GetMouseButtonUp(0))
            {
                _playerDB.animation.Play("Idle", 0);
                // On release the last target is clamped and tweened over 0.5 s; for example, a
                // target x of 5.0 becomes 4.4, just inside the ±4.5 limit.
                if (_levelindex == 1)
            {
                if (_point.x < -4.5f)
                {
                    _point = new Vector3(-4.4f, _selfY);
                }
                if (_point.x > 4.5f)
                {
                    _point = new Vector3(4.4f, _selfY);
                }
            }
            // Level 2 box: x within ±4.5 and y between -2.5 and 1.8, with each edge snapped 0.1
            // inward.
            if (_levelindex == 2)
            {
                if (_point.y < -2.5f)
                {
                    _point = new Vector3(_point.x, -2.4f);
                }
                if (_point.y > 1.8f)
                {
                    _point = new Vector3(_point.x, 1.7f);
                }
                if (_point.x < -4.5f)
                {
                    _point = new Vector3(-4.4f, _point.y);
                }
                if (_point.x > 4.5f)
                {
                    _point = new Vector3(4.4f, _point.y);
                }
            }

            transform.DOLocalMove(_point, 0.5f); }
        }

    /// <summary>
    /// 人物移动
    /// </summary>
    void Move()
        {
            // The delta is taken from the previous frame's mouse point, not the press point, so
            // the character follows incremental drag steps.
            Vector2 nowPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 dir = nowPos - _startPos;

            // Deltas within ±0.04 leave the facing unchanged. A rightward delta mirrors the sprite
            // with x scale -1 and a leftward one restores 1, so small jitter does not flip it.
            if (dir.x == 0f)
            {
                //不需要改变
            }
            else if (dir.x > 0.04f)
            {
                //向右
                transform.DOScale(new Vector3(-1, 1, 1), 0.05f);
            }
            else if (dir.x < -0.04f)
            {
                //向左
                transform.DOScale(new Vector3(1, 1, 1), 0.05f);
            }

            // Stored before the target is built so the next frame's delta starts here.
            _startPos = nowPos;
            // Example: at local (1, -3) with a delta of (0.05, 0.2) and speed 10, the target is
            // (1.5, -1); level 1 then forces y back to _selfY.
            _point = (Vector2)transform.localPosition + dir * _speed;
            switch (_levelindex)
            {
                case 1:
                    _point.y = _selfY;
                    // These checks test the current position, not the target, so once the
                    // character is past ±4.5 the target snaps to 4.4 on that side.
                    if (transform.localPosition.x < -4.5f)
                    {
                        _point = new Vector3(-4.4f, _selfY);
                    }
                    if (transform.localPosition.x > 4.5f)
                    {
                        _point = new Vector3(4.4f, _selfY);
                    }
                    break;
                case 2:
                    if (transform.localPosition.x < -4.5f)
                    {
                        _point = new Vector3(-4.4f, _point.y);
                    }
                    if (transform.localPosition.x > 4.5f)
                    {
                        _point = new Vector3(4.4f, _point.y);
                    }
                    if (transform.localPosition.y < -2.5f)
                    {
                        _point = new Vector3(_point.x, -2.4f);
                    }
                    if (transform.localPosition.y > 1.8f)
                    {
                        _point = new Vector3(_point.x, 1.7f);
                    }
                    break;
                case 3:
                    // Level 3 keeps the character on its starting row.
                    _point.y = _selfY;
                    break;
            }

            transform.DOLocalMove(_point, 0.4f);
        }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Each "Enemy1" trigger costs one hit point and hides the child-1 indicator.
        if (collision.tag == "Enemy1")
        {
            _hp--;
            transform.GetChild(1).gameObject.SetActive(false);
            if (_hp <= 0)
            {
                Debug.Log("失败");
                Singleton<AudioManager>.Instance.PlayEffect("explode", false);
                // The collider is turned off so no further enemy contact registers during the
                // death animation.
                GetComponent<CircleCollider2D>().enabled = false;
                _isStart = false;
                _playerDB.animation.Play("Die", 1);
                // The retry UI waits for the "Die" animation, played once, to complete.
                _playerDB.AddDBEventListener(EventObject.COMPLETE, OnAgainUI);

                ParticleSystem texiao = Instantiate(_selftexiao);
                texiao.transform.position = transform.position;
                texiao.Play();
            }
        }
    }

    /// <summary>
    /// Handler that passes control to DodgeGameUI.SetAgainUI, which chooses between the continue
    /// offer and the retry panel.
    /// </summary>
    void OnAgainUI(string type, EventObject eventObject)
    {
        GameObject.Find("Canvas").GetComponent<DodgeGameUI>().SetAgainUI();
    }
}
