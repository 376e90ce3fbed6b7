/*
 * Drives the dodge minigame's screens: level selection, intro animations, the countdown, pause,
 * retry and next-level panels, and saved progress. A level button calls PlayVSDB, which sets the
 * duration and plays a versus animation. That animation's completion calls OnStart, which builds
 * the level through DodgeManager and plays a ready animation. The ready animation's completion
 * calls OnStartTime, which starts the countdown. Update counts down while _isStart is set; at zero
 * it reports victory to DodgeManager and writes progress to PlayerPrefs, which LevelPrefs reads at
 * Start to unlock buttons. Deaths arrive through SetAgainUI, and the again and next buttons tear
 * the level down through SetTime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DragonBones;

public class DodgeGameUI : MonoBehaviour
{

    /// <summary>
    /// Blocks new pause taps while a slide tween runs; each tween's completion sets it back to
    /// true.
    /// </summary>
    private bool _isPauseBtn = true;
    /// <summary>
    /// True while the pause panel is closed, meaning the next tap opens it.
    /// </summary>
    private bool _IsPauseBtn=true;
    [SerializeField]
    private Button _returnBtn;

    [SerializeField]
    private Button[] _pauseBtn;

    [SerializeField]
    private GameObject _pauseUI;

    [SerializeField]
    private Text _timeUI;
    /// <summary>
    /// Seconds left in the countdown; PlayVSDB sets it from the chosen level (10 to 40).
    /// </summary>
    private float _time=10;

    [SerializeField]
    private Button[] _levelbtns;

    [SerializeField]
    private UnityArmatureComponent _vsDB;
    [SerializeField]
    private UnityArmatureComponent _tipsDB;

    /// <summary>
    /// Level slot passed to DodgeManager.CreateLevels and used to find the level grid's parent;
    /// PlayVSDB sets it per versus case.
    /// </summary>
    private int _index;

    [SerializeField]
    private GameObject _againUI;
    [SerializeField]
    private Button _againbtn;

    [SerializeField]
    private GameObject _nextUI;
    [SerializeField]
    private Button _nextbtn;
    [SerializeField]
    private ParticleSystem[] _texiao;

    private bool _isStart=false;

    /// <summary>
    /// Progress slot of the chosen button. Update uses it to pick which PlayerPrefs key to write,
    /// and the next button uses it to unlock button _dgindex + 3.
    /// </summary>
    private int _dgindex;

    [SerializeField]
    public bool _watchVideoContinue;
    /// <summary>
    /// Weighted death count: +1 per death with continues on, +2 with them off, so it equals 1 only
    /// on the first death in continue mode. PlayVSDB resets it to 0.
    /// </summary>
    private int _watchvideocontinue;

    /// <summary>
    /// Gate for SetAgainUI(int): false for one second after each accepted call, so overlapping hits
    /// count once.
    /// </summary>
    private bool level3=true;
    private int _levelindex;
    /// <summary>
    /// Hit points for the SetAgainUI(int) path; SetHp sets it to 2.
    /// </summary>
    private int levelhp=0;

    /// <summary>
    /// Stores the level number so the return, restart, again and next buttons can pass it to
    /// UmengEndLevel.
    /// </summary>
    public void UmentStartLevel(int level)
    {
        _levelindex = level;
        Debug.Log("Level_DodgeGame_" + level);
    }

    public void UmengEndLevel(int level)
    {
        Debug.Log("Level_DodgeGame_" + level);
    }

    /// <summary>
    /// Saved values per column: "DodgeGameindex" holds 1 or 2, "DodgeGameindex1" holds 4 or 7,
    /// "DodgeGameindex2" holds 5 or 8. Missing keys read 0 and unlock nothing.
    /// </summary>
    void LevelPrefs()
    {
        int k = PlayerPrefs.GetInt("DodgeGameindex");
        int l = PlayerPrefs.GetInt("DodgeGameindex1");
        int t= PlayerPrefs.GetInt("DodgeGameindex2");

        Debug.Log(k);

        // First column steps by multiples of 3: k = 2 unlocks buttons 3 and 6.
        for (int i = 1; i <= k; i++)
        {
            _levelbtns[i*3].interactable = true;
            _levelbtns[i*3].transform.GetChild(0).gameObject.SetActive(false);
        }

        // Second column starts at 4 and steps by 3: l = 7 unlocks 4 and 7, while l = 4 unlocks
        // only 4.
        for (int i = 4; i <= l; i+=3)
        {
            _levelbtns[i].interactable = true;
            _levelbtns[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        for (int i = 5; i <= t; i += 3)
        {
            _levelbtns[i].interactable = true;
            _levelbtns[i].transform.GetChild(0).gameObject.SetActive(false);
        }

    }


    // Start is called before the first frame update
    void Start()
    {
        LevelPrefs();

        _returnBtn.onClick.AddListener(() =>
        {
            UmengEndLevel(_levelindex);
            Singleton<AudioManager>.Instance.PlayEffect("openChest", false);

            // Time scale is restored before leaving, because the pause panel may have set it to 0
            // and the setting survives scene loads.
            Time.timeScale = 1f;
            Debug.Log("点击返回");
            SceneManager.LoadScene("Home");
        });
        _pauseBtn[0].onClick.AddListener(() =>
        {
            Debug.Log("点击暂停");
            Singleton<AudioManager>.Instance.PlayEffect("openChest", false);
            //移动
            if (_isPauseBtn)
            {
                  Singleton<UI_ShowAd>.Instance.HideNative();
                _isPauseBtn = false;
                // Opening branch: the game freezes (timeScale 0) only after the slide-in tweens
                // finish, since those tweens run on scaled time.
                if (_IsPauseBtn)
                {
                    _pauseBtn[1].transform.parent.GetChild(0).gameObject.SetActive(true);
                    _pauseUI.transform.parent.gameObject.SetActive(true);

                    _IsPauseBtn = !_IsPauseBtn;
                    _pauseUI.transform.DOLocalMoveY(255, 0.1f);
                    _pauseBtn[1].transform.DOLocalMoveX(133, 0.1f).SetEase(Ease.OutQuad);
                    _pauseBtn[2].transform.DOLocalMoveX(-133, 0.1f).SetEase(Ease.OutQuad).onComplete =

                    () =>
                    {
                        _isPauseBtn = true;
                        Time.timeScale = 0f;
                    };
                }
                else
                {
                    // Closing branch: timeScale returns to 1 before the slide-out tweens, which
                    // would not advance at 0. The panel's parent is hidden once they finish.
                    _pauseBtn[1].transform.parent.GetChild(0).gameObject.SetActive(false);
                    _isPauseBtn = false;
                    _IsPauseBtn = !_IsPauseBtn;
                    Time.timeScale = 1f;
                    _pauseUI.transform.DOLocalMoveY(800, 0.2f);
                    _pauseBtn[1].transform.DOLocalMoveX(1376, 0.2f).SetEase(Ease.OutQuad);
                    _pauseBtn[2].transform.DOLocalMoveX(-1420, 0.2f).SetEase(Ease.OutQuad).onComplete =
                    () =>
                    {
                        _isPauseBtn = true;
                        _pauseUI.transform.parent.gameObject.SetActive(false);
                    };
                }
            }
        });
        //重来
        _pauseBtn[1].onClick.AddListener(() =>
        {
            // Restart reloads the DodgeGame scene, which rebuilds this component with fresh state.
            UmengEndLevel(_levelindex);
            Singleton<AudioManager>.Instance.PlayEffect("openChest", false);

            _pauseBtn[1].transform.parent.GetChild(0).gameObject.SetActive(false);
            Debug.Log("点击重来");
            Time.timeScale = 1f;
            SceneManager.LoadScene("DodgeGame");
            _pauseUI.transform.DOLocalMoveY(800, 0.2f);
            _pauseBtn[1].transform.DOLocalMoveX(1376, 0.2f).SetEase(Ease.OutQuad);
            _pauseBtn[2].transform.DOLocalMoveX(-1420, 0.2f).SetEase(Ease.OutQuad);
        });

        // Again button: unfreezes time and slides the retry panel away. When that finishes,
        // SetTime resets the countdown to 10, clears the level and shows the level grid.
        _againbtn.onClick.AddListener(() =>
        {
            UmengEndLevel(_levelindex);
            Time.timeScale = 1f;
            _pauseBtn[0].interactable = true;
            _againUI.transform.GetChild(2).transform.DOLocalMoveY(660, 0.5f);
            _againbtn.transform.DOLocalMoveY(-785, 0.5f).SetEase(Ease.OutQuad).onComplete =
            () =>
            {
                SetTime(10);
                _againUI.SetActive(false);
                _pauseBtn[0].transform.DOLocalMoveX(-881, 0.5f);
                Singleton<AudioManager>.Instance.StopAllEffectAndVoice();
            };
        });

        // Next button: same teardown as Again, then unlocks the button three slots after the one
        // just won.
        _nextbtn.onClick.AddListener(() =>
        {
            UmengEndLevel(_levelindex);

            Time.timeScale = 1f;
            _pauseBtn[0].interactable = true;
            _nextUI.transform.GetChild(2).DOLocalMoveY(650, 0.5f);

            _nextbtn.transform.DOLocalMoveY(-720, 0.5f).SetEase(Ease.OutQuad).onComplete =
            () =>
            {
                SetTime(10);
                _nextUI.SetActive(false);
                _pauseBtn[0].transform.DOLocalMoveX(-881, 0.5f);
                Singleton<AudioManager>.Instance.StopAllEffectAndVoice();

                //下一个跳转
                _levelbtns[_dgindex + 3].interactable = true;
                _levelbtns[_dgindex + 3].transform.GetChild(0).gameObject.SetActive(false);
                // Target slots up to 5 get _texiao[0] and later ones _texiao[1]. For _dgindex 1
                // the target is 4 and uses the first; for _dgindex 3 it is 6 and uses the second.
                if (_dgindex+3 <=5)
                {
                    Singleton<AudioManager>.Instance.PlayEffect("razar", false);
                    ParticleSystem texiao1 = Instantiate(_texiao[0]);
                    texiao1.transform.position = _levelbtns[_dgindex+3].transform.position;

                }
                else
                {
                    Singleton<AudioManager>.Instance.PlayEffect("razar", false);
                    ParticleSystem texiao2 = Instantiate(_texiao[1]);
                    texiao2.transform.position = _levelbtns[_dgindex + 3].transform.position;
                }
            };

        });

        // Each button passes (versus case, seconds, progress slot). Buttons 6 to 8 reuse progress
        // slots 3 to 5.
        _levelbtns[0].onClick.AddListener(() => { PlayVSDB(1,10,0); UmentStartLevel(1); });
        _levelbtns[1].onClick.AddListener(() => { PlayVSDB(2,10,1); UmentStartLevel(2); });
        _levelbtns[2].onClick.AddListener(() => { PlayVSDB(3,10,2); UmentStartLevel(3); });
        _levelbtns[3].onClick.AddListener(() => { PlayVSDB(1,20,3);UmentStartLevel(4); });
        _levelbtns[4].onClick.AddListener(() => { PlayVSDB(2,20,4); UmentStartLevel(5); });
        _levelbtns[5].onClick.AddListener(() => { PlayVSDB(3,20,5); UmentStartLevel(6); });
        _levelbtns[6].onClick.AddListener(() => { PlayVSDB(7,30,3); UmentStartLevel(7); });
        _levelbtns[7].onClick.AddListener(() => { PlayVSDB(8,35,4); UmentStartLevel(8); });
        _levelbtns[8].onClick.AddListener(() => { PlayVSDB(3,40,5); UmentStartLevel(9); });
    }

    public void SetStart(bool b)
    {
        _isStart = b;
    }

    /// <summary>
    /// Death handler. With continues on, the first death makes the count 1 and opens the continue
    /// panel; a second death makes it 2 and opens the retry panel. With continues off, the count
    /// jumps to 2, an ad is requested and the retry panel opens.
    /// </summary>
    public void SetAgainUI()
    {
        if (_watchVideoContinue)
        {
            _watchvideocontinue += 1;
        }
        else
        {
            _watchvideocontinue += 2;
            Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        }

        if (_watchvideocontinue==1)
        {
            _isStart = false;
            WatchVideoContinue.Instance.SetContinueUI(_index);
        }
        else
        {
            _againUI.SetActive(true);
            _isStart = false;
            _againUI.transform.GetChild(2).transform.DOLocalMoveY(160, 0.5f);
            _againbtn.transform.DOLocalMoveY(-85, 0.5f).SetEase(Ease.OutQuad);
        }
    }

    /// <summary>
    /// Variant that spends levelhp instead of ending at once; hits arriving inside the one-second
    /// level3 gate are ignored.
    /// </summary>
    public void SetAgainUI(int x)
    {
        if (level3)
        {
            level3 = false;

            if (_watchVideoContinue)
            {
                _watchvideocontinue += 1;
            }
            else
            {
                Singleton<UI_ShowAd>.Instance.LoadNShow(false);
                _watchvideocontinue += 2;
            }

            // On the first death in continue mode, the continue panel opens, and after one second
            // DodgeManager.DesLevel runs and the gate reopens.
            if (_watchvideocontinue == 1)
            {
                _isStart = false;
                WatchVideoContinue.Instance.SetContinueUI(_index);
                SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () => {
                    DodgeManager.Instance.DesLevel();
                    level3 = true;

                });
            }
            else
            {
                // Otherwise one levelhp is spent and the player's indicator is hidden through
                // DodgeManager. At 0 or below, the retry panel slides in with the pause button
                // disabled, and time freezes only after the slide completes.
                levelhp--;
                DodgeManager.Instance.SetPlayerContinue().ReduceHp();
                SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
                level3 = true
                );

                if (levelhp <= 0)
                {
                    Time.timeScale = 1f;
                    _pauseBtn[0].interactable = false;
                    _againUI.SetActive(true);
                    _isStart = false;
                    _againUI.transform.GetChild(2).transform.DOLocalMoveY(160, 0.5f);
                    _againbtn.transform.DOLocalMoveY(-85, 0.5f).SetEase(Ease.OutQuad).onComplete=
                        () =>
                        {
                            Time.timeScale = 0f;
                        };
                }
            }
        }
     
    }

    /// <summary>
    /// Needs to run before SetAgainUI(int) for a level; with levelhp at its initial 0, the first
    /// hit makes it -1 and opens retry.
    /// </summary>
    public void SetHp()
    {
        levelhp = 2;
    }

    public void SetnextUI()
    {
        Debug.Log("胜利");
        _nextUI.SetActive(true);
        _nextUI.transform.GetChild(2).DOLocalMoveY(150, 0.5f);
        _nextbtn.transform.DOLocalMoveY(-120, 0.5f).SetEase(Ease.OutQuad);
    }


    /// <summary>
    /// Teardown shared by the again and next buttons: hides the timer, stops the countdown, stores
    /// the new duration, clears the level and shows the level grid again.
    /// </summary>
    void SetTime(int time)
    {
        _timeUI.transform.parent.gameObject.SetActive(false);
        _isStart = false;
        _time = time;
        DodgeManager.Instance.ClearLevel();

        _levelbtns[_index].transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// The grid is hidden using the _index left by the previous selection, before the switch
    /// replaces it. Cases 1, 2, 3, 7 and 8 pick the animation and level slot (0, 1, 2, 3, 8); any
    /// other value plays nothing and never reaches OnStart.
    /// </summary>
    void PlayVSDB(int index,int time,int Dgindex)
    {
        _watchvideocontinue = 0;
        Singleton<AudioManager>.Instance.PlayEffect("openChest", false);
        _dgindex = Dgindex;
        _time = time;
        _vsDB.gameObject.SetActive(true);
        _levelbtns[_index].transform.parent.gameObject.SetActive(false);

        switch (index)
        {
            case 1:
                _vsDB.animation.Play("NinjiaVsCatRobot", 1);
                _index = 0;
                _vsDB.AddDBEventListener(EventObject.COMPLETE, OnStart);
                break;
            case 2:
                _vsDB.animation.Play("NinJiaVsBomb", 1);
                _index = 1;
                _vsDB.AddDBEventListener(EventObject.COMPLETE, OnStart);
                break;
            case 3:
                _vsDB.animation.Play("NinjiaVsTarget", 1);
                _index = 2;
                _vsDB.AddDBEventListener(EventObject.COMPLETE, OnStart);
                break;
            case 7:
                _vsDB.animation.Play("NinjiaVsCatRobot", 1);
                _index = 3;
                _vsDB.AddDBEventListener(EventObject.COMPLETE, OnStart);
                break;
            case 8:
                _vsDB.animation.Play("NinJiaVsBomb", 1);
                _index = 8;
                _vsDB.AddDBEventListener(EventObject.COMPLETE, OnStart);
                break;
        }



    }
    void OnStart(string type, EventObject eventObject)
    {
        // The listener is removed because PlayVSDB adds it again on every level start; without
        // removal, later completions would call OnStart more than once.
        _vsDB.RemoveDBEventListener(EventObject.COMPLETE, OnStart);
        DodgeManager.Instance.CreateLevels(_index);
        _vsDB.gameObject.SetActive(false);
        _tipsDB.gameObject.SetActive(true);
        _tipsDB.animation.Play("ReadyGo2", 1);
        _tipsDB.AddDBEventListener(EventObject.COMPLETE, OnStartTime);

    }

    /// <summary>
    /// Ready animation finished: the camera zooms briefly to 4.5 and back to 5. The timer is then
    /// shown, the countdown enabled, the door moved and the pause button slid on screen.
    /// </summary>
    void OnStartTime(string type, EventObject eventObject)
    {
        _tipsDB.RemoveDBEventListener(EventObject.COMPLETE, OnStartTime);
        Singleton<AudioManager>.Instance.PlayEffect("ready", false);
        Camera.main.DOOrthoSize(4.5f, 0.1f).onComplete =
            () =>
            {
                Camera.main.DOOrthoSize(5f, 0.1f);
            };
        _tipsDB.gameObject.SetActive(false);
        _timeUI.transform.parent.gameObject.SetActive(true);
        _isStart = true;
        DodgeManager.Instance.MoveDoor();
        _pauseBtn[0].transform.DOLocalMoveX(-483, 0.5f);

    }

    // Update is called once per frame
    void Update()
    {
        // Zero deltaTime means timeScale is 0, so the countdown holds while paused.
        if (Time.deltaTime !=0) {
            if (_isStart)
            {
                _time -= Time.deltaTime;

                // "{0:F}" prints fixed-point with the culture's default decimal count, for example
                // 9.5 as "9.50".
                _timeUI.text = string.Format("{0:F}", _time);

                if (_time <= 0)
                {
                    DodgeManager.Instance.VictoryManager();

                    // Clearing _isStart in the same frame makes victory and saving run once per
                    // level.
                    _isStart = false;
                    _timeUI.text = "0.0";
                    Debug.Log("时间到了");

                    _pauseBtn[0].interactable = false;
                    // Slots 0, 1 and 2 write the lower value (1, 4, 5) unless the higher one (2,
                    // 7, 8) is already stored, so replaying a level never lowers progress. Slots
                    // 3, 4 and 5 write the higher value.
                    switch (_dgindex)
                    {
                        case 0:
                            if (PlayerPrefs.GetInt("DodgeGameindex") != 2)
                            {
                                PlayerPrefs.SetInt("DodgeGameindex", 1);

                            }
                            break;
                        case 3:
                            PlayerPrefs.SetInt("DodgeGameindex", 2);
                            break;

                        case 1:
                            if (PlayerPrefs.GetInt("DodgeGameindex1") != 7)
                            {
                                PlayerPrefs.SetInt("DodgeGameindex1", 4);

                            }
                            break;
                        case 4:
                            PlayerPrefs.SetInt("DodgeGameindex1", 7);
                            break;
                        case 2:
                            if (PlayerPrefs.GetInt("DodgeGameindex2") != 8)
                            {
                                PlayerPrefs.SetInt("DodgeGameindex2", 5);

                            }
                            break;
                        case 5:
                            PlayerPrefs.SetInt("DodgeGameindex2", 8);
                            break;
                    }
                }
            }
        }
    }
}
