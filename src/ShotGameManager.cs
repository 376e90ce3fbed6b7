/*
 * Runs the ShotGame round. It spawns the hoop prefab, keeps the score, the combo and the stored
 * best score, and drives the pause, fail and continue panels with DOTween slides. Other scripts
 * reach it through the static Instance: they call AddMark or CreateBallUI on a score, SetAgainBtn
 * on a miss and CreateBasket for each new hoop. Pausing sets Time.timeScale to 0 only after the
 * slide-in ends, and each button that leaves the pause or fail state sets it back to 1 first.
 * Update separately loops a background car across the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
public class ShotGameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their Start on.
    /// </summary>
    public static ShotGameManager Instance;

    /// <summary>
    /// True while the game is running; it flips each time the pause panel opens or closes.
    /// </summary>
    bool _issuspend=true;
    [SerializeField] GameObject _basket;

    [SerializeField] Button[] _suspendbtn;
    [SerializeField] GameObject _suspendUI;

    [SerializeField] Button _againbtn;
    [SerializeField] Button _continuebtn;

    /// <summary>
    /// Side factor for hoop placement; each CreateBasket call multiplies it by its argument, so
    /// passing -1 swaps sides.
    /// </summary>
    int X = 1;

    [SerializeField] GameObject[] _ballUI;
    [SerializeField] Text _marktext;

    /// <summary>
    /// Consecutive combo count shown in _TexiaoMarkUI; a plain one-point score resets it.
    /// </summary>
    int _TexiaoMark = 0;
    int _mark;
    [SerializeField] Text _TexiaoMarkUI;

    int _highestrecord;



    [SerializeField] Text[] _record;
    [SerializeField] Button _returnbtn;
    [SerializeField] GameObject _failUI;

    [SerializeField] ParticleSystem _texiao;
    /// <summary>
    /// Lets the new-record effect play at most once per scene load.
    /// </summary>
    bool _againbool=false;

    [SerializeField] GameObject _car;
    float _cartime;


    /// <summary>
    /// Hoop child of the most recently spawned prefab; SetAgainBtn turns its collider on and off.
    /// </summary>
    GameObject _Basket;
    void Awake()
    {
        Instance = this;
    }
    AndroidJavaObject ajc;

    public bool _watchVideoContinue;
    /// <summary>
    /// Re-entry lock: it is false while a pause or resume slide runs, so clicks during the slide
    /// are ignored.
    /// </summary>
    bool _ISsuspend = true;
    /// <summary>
    /// Only ever grows, so the rewarded continue, offered only when this equals exactly 1, is
    /// offered at most once.
    /// </summary>
    int _watchvideocontinue;
    // Start is called before the first frame update
    void Start()
    {
        // 0.02 s gives 50 physics steps per second.
        Time.fixedDeltaTime = 0.02f;
        Singleton<AudioManager>.Instance.PlayBGM("BGM_2");
        SetCar();
        _highestrecord = PlayerPrefs.GetInt("HighestRecord");
     
        CreateBasket(1);
        _suspendbtn[0].onClick.AddListener(() =>
        {
            OnSuspendBtn0Click();
        });
        // Restores time before toggling so the resume slides, which use scaled time, can run while
        // paused.
        _suspendbtn[1].onClick.AddListener(() =>
        {
            ShotGameBasketball._isSentryball = false;
            Time.timeScale = 1;
            OnSuspendBtn0Click();
        });
        _suspendbtn[2].onClick.AddListener(() =>
        {//返回游戏
            Time.timeScale = 1;
            SceneManager.LoadScene("Home");
        });
        _returnbtn.onClick.AddListener(() =>
        {//返回游戏
            Time.timeScale = 1;
            SceneManager.LoadScene("Home");
        });
        _againbtn.onClick.AddListener(() =>
        {//再试一次
            ShotGameBasketball._isSentryball = false;
            Time.timeScale = 1;
            SceneManager.LoadScene("ShotGame");
        });
        // SetAgainBtn(false) raises the counter past 1, so it hides the fail panel and re-enables
        // the hoop collider instead of offering another continue.
        _continuebtn.onClick.AddListener(() =>
        {
            Debug.Log("--------------看广告继续---------------");
            Time.timeScale = 1;
            SetAgainBtn(false);
            NormalProgress.Instance.SetProgress();
        });
    }
    void OnSuspendBtn0Click()
    {
        if(_ISsuspend)
        {
            Singleton<UI_ShowAd>.Instance.HideNative();
            _ISsuspend = false;
            if (_issuspend)
            {
                Debug.Log(_issuspend);
                _issuspend = !_issuspend;
                _suspendUI.transform.parent.gameObject.SetActive(true);
                _suspendUI.transform.DOLocalMoveY(116, 0.2f);
                _suspendbtn[1].transform.DOLocalMoveX(214, 0.2f).SetEase(Ease.OutBack);
                // Time stops only in this completion callback, because a timeScale of 0 would also
                // halt these scaled-time slides before they finish.
                _suspendbtn[2].transform.DOLocalMoveX(-193, 0.2f).SetEase(Ease.OutBack).onComplete = () =>
                {
                    _ISsuspend = true;
                    Time.timeScale = 0;
                };
                NormalProgress.Instance.Setballrb(true);
            }
            else
            {
                // Resume branch: slides everything back off screen and restores time at once so
                // the slides can play.
                _suspendUI.transform.DOLocalMoveY(667, 0.2f);
                _suspendbtn[1].transform.DOLocalMoveX(1376, 0.2f).SetEase(Ease.OutBack);
                _suspendbtn[2].transform.DOLocalMoveX(-1420, 0.2f).SetEase(Ease.OutBack).onComplete = () =>
                {
                    _ISsuspend = true;
                };
                _suspendUI.transform.parent.gameObject.SetActive(false);
                NormalProgress.Instance.Setballrb(false);
                _issuspend = !_issuspend;
                Time.timeScale = 1;
            }
        }

    }

    public void SetSuspendbtn(bool b)
    {
        _suspendbtn[0].interactable=b;
    }
    /// <summary>
    /// 继续使用
    /// </summary>
    public void SetAgainBtn(bool b)
    {//关闭的时候传递false
        // Example: a first miss with _watchVideoContinue true makes this 1 and shows the continue
        // offer; a later call, or a first call with it false (2), takes the fail branch.
        if (_watchVideoContinue)
        {
            _watchvideocontinue += 1;
        }
        else
        {
            _watchvideocontinue += 2;
        }
        if (_watchvideocontinue == 1)//记录看视频的次数为一次时
        {
            WatchVideoContinue.Instance.SetContinueUI(0);
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");


            // Calls BeforeReward on the current Android activity through Unity's Java bridge.
            ajc.Call("BeforeReward");
        }
        else//看完视频的
        {
            Debug.Log("-----------无限篮球失败广告-----------");

            _againbtn.transform.parent.gameObject.SetActive(b);
            if (b)//开启失败界面的时候
            {
                // Disabling the hoop collider stops further scoring while the fail panel is shown.
                _Basket.GetComponent<BoxCollider2D>().enabled = false;
                _highestrecord = PlayerPrefs.GetInt("HighestRecord");
                _record[1].text = _highestrecord.ToString();
                _record[1].transform.DOLocalMoveY(-154, 0.5f).SetEase(Ease.OutBack);
                _failUI.transform.DOLocalMoveY(17, 0.5f).SetEase(Ease.OutBack);
                _againbtn.transform.DOLocalMoveX(220, 0.5f).SetEase(Ease.OutBack);
                _returnbtn.transform.DOLocalMoveX(-193, 0.5f).SetEase(Ease.OutBack).onComplete = () =>
                   {
                       // Counts the final score up from 0 once the panel has slid in.
                       JumpingNumberTextComponent.Instance.Change(0, _mark);
                   };

            }
            else
            {
                _Basket.GetComponent<BoxCollider2D>().enabled = true;
                _record[0].transform.DOLocalMoveY(302, 0.5f).SetEase(Ease.OutBack);
            }
        }

    }
    public void AddMark(int mark)
    {
        _mark += mark;
        // Speed tiers: a score of 5 or less gives 0.6, exactly 6 gives 0.8, and 7 or more gives 1.
        if (_mark <= 5)
        {
            NormalProgress.Instance.SetSpeed(0.6f);
        }
        else if (_mark <= 6)
        {
            NormalProgress.Instance.SetSpeed(0.8f);
        }
        else
        {
            NormalProgress.Instance.SetSpeed(1);
        }
        if (_mark > _highestrecord && !_againbool)
        {
            _againbool = true;
            _texiao.Play();
            Singleton<AudioManager>.Instance.PlayEffect("历史新纪录");
            Debug.Log("破纪录了");
        }
        // Uses <= so a tied score also rewrites the stored value, which PlayerPrefs keeps across
        // sessions.
        if (_highestrecord <= _mark)
        {
            _highestrecord = _mark;
            PlayerPrefs.SetInt("HighestRecord", _highestrecord);
        }
        // Punch strength is half the points, capped at 4, and also serves as the punch duration: 3
        // points gives 1.5, while 10 points gives 4.
        float a=(mark-0.5f* mark);
        if (a >= 4) {
            a = 4;
        }
            _marktext.transform.DOPunchScale(new Vector3(a, a, a), a,10).onComplete = () => {
            _marktext.transform.DOScale(1, 0.4f);
        };
        _marktext.text = _mark.ToString();
        // A one-point score breaks the combo, so the count resets to 0 and its display is hidden.
        if (mark==1)
        {
            _TexiaoMark = 0;
            DOTween.Init();
            _TexiaoMarkUI.text = _TexiaoMark.ToString();
            _TexiaoMarkUI.transform.parent.gameObject.SetActive(false);
        }

    }
    public void CreateBallUI(int index)
    {
        _TexiaoMark+=1;
        _TexiaoMarkUI.transform.parent.gameObject.SetActive(true);

        // Each combo score is worth one more than the combo count: the first combo shows and adds
        // 2, the next 3. Since that is at least 2, AddMark does not reset the combo.
        _TexiaoMarkUI.text = (1+_TexiaoMark).ToString();
        AddMark(1 + _TexiaoMark);
        Vector2 _m_Position = _ballUI[index].transform.position;
        // Places the icon at world x -332, slides it to local x 0, then after one second slides it
        // out to local x 1442.
        _m_Position.x = -332;
        _ballUI[index].transform.position = _m_Position;
        _ballUI[index].transform.DOLocalMoveX(0, 0.5f);
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1, () =>
        {
            _ballUI[index].transform.DOLocalMoveX(1442, 0.5f);
        });
    }




    void SetCar()
    {
     

    }
    public void CreateBasket(int a)
    {
        // With X=1 the hoop spawns at x 10 and slides to 5. With X=-1 it spawns at -10, slides to
        // -5, and its x scale is flipped to mirror it.
        X *= a;
        float _basketY = Random.Range(-1,2.5f);
        GameObject _trans = Instantiate(_basket);
        // Both children are found by name; if either is renamed in the prefab, Find returns null
        // and the .gameObject access throws.
        GameObject _LanbanV3 = _trans.transform.Find("篮板 2").gameObject;
        _Basket = _LanbanV3.transform.Find("篮筐").gameObject;
        _trans.transform.position = new Vector2(10 * X, _basketY);
        Vector3 _m_localScale = _trans.transform.localScale;
        _m_localScale.x *= X;
        _trans.transform.localScale = _m_localScale;
        _trans.transform.DOMoveX(5 * X, 1.5f);
    }
    private void Update()
    {


        // The car drives left at 4 units per second until it passes x -7.5. It then waits while
        // _cartime grows by 2 per second, and once that passes 20, about 10 seconds, it drives on.
        // Using deltaTime also halts it while paused.
        if (_car.transform.position.x > -7.5f||_cartime>20)
        {
            _car.transform.position -= new Vector3(4, 0, 0) * Time.deltaTime;
        }
        else
        {
            _cartime += 2*Time.deltaTime;
        }
        // Past x -30 the car respawns at x 14 with its wait timer cleared, so it stops again on
        // the next lap.
        if (_car.transform.position.x < -30)
        {
            _cartime = 0;
            _car.transform.position = new Vector3(14, 2.1f, 0);
        }
    }
}
