/*
 * Runs the shot-timer bar for the basketball game as a cropped image that shrinks over time.
 * SetProgress starts a round at MaxProgress, and each frame Update lowers _curProgress by
 * deltaTime × Speed × _speed and recrops the sprite. Once the value falls to 0.15 or below, it
 * stops the ball, shows the mask, slows time to 0.4 and plays the timeout sound once. After the
 * ball drops to y ≤ −4, it restores time and switches ShotGameManager to its retry buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NormalProgress : MonoBehaviour
{

    [SerializeField] private Image _img;
    [SerializeField] private Image _mask;
     public float Speed = 5;
    private float _speed;
    public static NormalProgress Instance;
    private float _curProgress = 0.1f;
    public float MaxProgress;
    private float _targetProgress;
    // The sprite ResetTexture made last (never the scene's own one).
    private Sprite _slice;

    private bool _isStart = false;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    private bool _iscurProgress = true;
    private GameObject _basketball;
    private bool _isAudio = true;
    void Start()
    {
        _basketball = GameObject.Find("篮球");
        Sprite sp = Sprite.Create(_img.sprite.texture, new Rect(0, 0, _img.sprite.texture.width, _img.sprite.texture.height), new Vector2(0.5f, 0.5f));
    }

    // Update is called once per frame
    void Update()
    {
        if (_isStart)
        {
            // _iscurProgress is false right after SetProgress, so the first frame above the
            // threshold hides the mask and restores normal time.
            if (_curProgress > 0.15f)
            {
                _curProgress -= Time.deltaTime * Speed * _speed;
                ResetTexture();
                if (!_iscurProgress)
                {
                    _isAudio = true;
                    ShotGameBasketball._isSentryball = false;
                    _iscurProgress = true;
                    Time.timeScale = 1;
                    _mask.gameObject.SetActive(false);
                    _mask.material.DOFade(0, 0.2f);
                }
            }
            else
            {
                // Kept pinned at 0.1 on every timed-out frame until SetProgress starts a new
                // round.
                _curProgress = 0.1f;
                if (_iscurProgress)
                {
                    _basketball.GetComponent<ShotGameBasketball>().SetIsBallStart(false);
                    ShotGameBasketball._isSentryball = true;
                    _mask.gameObject.SetActive(true);
                    _mask.material.DOFade(0.8f, 0.5f);
                    Time.timeScale = 0.4f;
                    if (_isAudio)
                    {
                        _isAudio = false;
                        Singleton<AudioManager>.Instance.PlayEffect("时间到", false);

                    }
                    // The round ends only after the ball has fallen; setting _iscurProgress false
                    // then stops this branch from repeating.
                    if (_basketball.transform.position.y <= -4)
                    {
                        _isAudio = true;
                        _basketball.GetComponent<ShotGameBasketball>().SetBasketBoxCollider(false);
                        _basketball.GetComponent<ShotGameBasketball>().StopTexiao();
                        Time.timeScale = 1;
                        _iscurProgress = false;
                        ShotGameManager.Instance.SetSuspendbtn(false);
                        ShotGameManager.Instance.SetAgainBtn(true);


                    }
                }
            }
        }

    }

    /// <summary>
    /// Crops the texture from its bottom-left corner to a height of texture height × _curProgress /
    /// MaxProgress, clamped between 1 and the full height. For example, a 256-pixel texture with
    /// _curProgress 5 and MaxProgress 10 keeps 128 pixels. SetNativeSize then resizes the image to
    /// the slice.
    /// </summary>
    private void ResetTexture()
    {
        Texture2D t = _img.sprite.texture;
        float width = t.width;
        float height = t.height * _curProgress / MaxProgress;
        width = width > 0 ? width : 1;
        height = height > 0 ? height : 1;
        height = height < t.height ? height : t.height;
        Sprite sp = Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        // The slice it replaces is shown no more, so it is destroyed.
        if (_slice != null)
        {
            Destroy(_slice);
        }
        _slice = sp;
        _img.sprite = sp;
        _img.SetNativeSize();
    }

    public void SetSpeed(float speed)
    {
        _speed = speed;
    }

    /// <summary>
    /// Shows or hides the mask and fades its material to fully opaque.
    /// </summary>
    public void Setballrb(bool b)
    {
        _mask.gameObject.SetActive(b);
        _mask.material.DOFade(1, 0.1f);
    }

    /// <summary>
    /// Starts a round: it enables the ball and its collider, shows the suspend button and fills the
    /// bar to MaxProgress.
    /// </summary>
    public void SetProgress()
    {
        _iscurProgress = false;
        _basketball.GetComponent<ShotGameBasketball>().SetIsBallStart(true);
        _basketball.GetComponent<ShotGameBasketball>().SetBasketBoxCollider(true);
        ShotGameManager.Instance.SetSuspendbtn(true);
        _targetProgress = MaxProgress;
        _curProgress = MaxProgress;
        _isStart = true;
    }
    public void ResetProgress()
    {
        ResetTexture();
    }
}
