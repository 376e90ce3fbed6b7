/*
 * Drives the fruit game's level-select screen, in-game star HUD, pause menu, win panel and fail
 * panel. Start wires the buttons, reads unlock progress from PlayerPrefs and totals saved stars
 * through HarvestingFruitJsonConfig. A round starts from LevelBtn or the Next button, LessSatr
 * lowers _star on each miss, and the manager then calls SetNextUI on a win or SetAgainUI on a
 * fail. The pause, fail and win flows share Time.timeScale: panels freeze it after their slide-in,
 * and every button that leaves a panel sets it back to 1.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Events;

public class HarvestingFruitUI : MonoBehaviour
{
    [SerializeField]
    private Text _LevelUI;
    [SerializeField]
    private Text _ArrowUI;

    [SerializeField]
    private Text _starmaxUI;
    [SerializeField]
    private Button[] _NextUI;
    [SerializeField]
    private GameObject _Next;
    [SerializeField]
    private Image[] _NextStars;
    [SerializeField]
    private Button _AgainUI;

    [SerializeField]
    private Button[] _Agains;
    /// <summary>
    /// Set false while a pause-panel slide runs, so clicks during the tween are ignored.
    /// </summary>
    private bool _isPauseBtn = true;
    [SerializeField]
    private GameObject _AgainUi;
    [SerializeField]
    private ParticleSystem _Nexttexiao;
    private ParticleSystem _ps;
    [SerializeField]
    private Button[] _PauseBtn;
    [SerializeField]
    private GameObject _PauseUI;
    /// <summary>
    /// True while the pause panel is closed, so the next pause click opens it.
    /// </summary>
    private bool _IsPauseBtn = true;
    /// <summary>
    /// Score for the current round: it starts at 5 and LessSatr lowers it to a floor of 2. Stars
    /// awarded are _star − 2, so 5 gives three stars, 3 gives one and 2 gives none.
    /// </summary>
    private int _star = 5;
    /// <summary>
    /// Sum of every level's saved Star − 2, so 15 levels at three stars each give the "/45"
    /// maximum.
    /// </summary>
    private int _starmax;
    private GameObject _LevelBtn;
    /// <summary>
    /// Highest unlocked level index, read from and written to PlayerPrefs "FruitLeveslindex";
    /// SetLevelbtn unlocks buttons 0 through this value inclusive.
    /// </summary>
    private int _Levelindex;

    /// <summary>
    /// Stores the level in _levelindex, which later end-of-level calls pass back to UmengEndLevel,
    /// and logs it.
    /// </summary>
    public void UmentStartLevel(int level)
    {
        _levelindex = level;
        Debug.Log("Level_FruitGame_" + level);
    }
    public void UmengEndLevel(int level)
    {
        Debug.Log("Level_FruitGame_" + level);
    }
    /// <summary>
    /// Guard that lets SetAgainUI handle at most one failure per second.
    /// </summary>
    bool level = true;
    // Use this for initialization
    void Start()
    {
        // Shows the stored total right away; SetLevelBtnStar then recomputes it from the JSON.
        _starmaxUI.text = PlayerPrefs.GetInt("FruitStarmax").ToString() + "/45";
        _LevelBtn = transform.Find("关卡UI").gameObject;
        SetLevelBtnStar();
        // Next button: logs the level change, restores every HUD star and time scale, fades out
        // the win stars, removes the three-star effect, resets _star, hides the win panel and asks
        // the manager for the next level. The label shows _Levelindex + 2, built from the index
        // SetNextUI stored for the finished level.
        _NextUI[0].onClick.AddListener(() =>
        {
            UmengEndLevel(_levelindex);
            UmentStartLevel(_Levelindex + 2);
            SetArrowUI();
            _LevelUI.text = (_Levelindex + 2).ToString();
            Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);
            Time.timeScale = 1;
            for (int i = 0; i < _NextStars.Length; i++)
            {
                _NextStars[i].DOFade(0, 2);
            }
            if (_ps != null)
            {
                Destroy(_ps.gameObject);
            }

            _star = 5;
            _NextUI[0].transform.parent.gameObject.SetActive(false);
            HarvestingFruitManager.Instance.NextLvevel();
        });

        // Retry on the fail panel; time scale is restored because that panel froze it.
        _AgainUI.onClick.AddListener(() =>
         {
             Time.timeScale = 1;
             UmengEndLevel(_levelindex);
             UmentStartLevel(_levelindex);
             Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);

             HarvestingFruitManager.Instance.AgainLevel();
         });

        // Retry from the pause menu, which also froze time when it opened.
        _PauseBtn[1].onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);

            HarvestingFruitManager.Instance.AgainLevel();
            UmengEndLevel(_levelindex);
            UmentStartLevel(_levelindex);
            Time.timeScale = 1;
        });

        // Home from the pause menu; ReturnlevelBtn restores time scale before loading the scene.
        _PauseBtn[2].onClick.AddListener(() =>
         {
             UmengEndLevel(_levelindex);
             ReturnlevelBtn();
         });
        // Pause toggle. When opening, time is frozen only in the last tween's completion, because
        // these DOTween tweens run on scaled time and would stall if timeScale were 0 from the
        // start.
        _PauseBtn[0].onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);

            if (_isPauseBtn)
            {
                Singleton<UI_ShowAd>.Instance.HideNative();
                _isPauseBtn = false;
                if (_IsPauseBtn)
                {
                    _PauseBtn[1].transform.parent.gameObject.SetActive(true);
                    _IsPauseBtn = !_IsPauseBtn;
                    _PauseUI.transform.DOLocalMoveY(255, 0.2f, false);
                    _PauseBtn[1].transform.DOLocalMoveX(133, 0.2f, false).SetEase(Ease.OutBounce);
                    _PauseBtn[2].transform.DOLocalMoveX(-133, 0.2f, false).SetEase(Ease.OutBounce).onComplete = () =>
                    {
                        _isPauseBtn = true;
                        Time.timeScale = 0;
                    };
                }
                else
                {
                    // When closing, time is restored first so the slide-out tweens can run; the
                    // panel is deactivated once they finish.
                    _isPauseBtn = false;
                    _IsPauseBtn = !_IsPauseBtn;
                    Time.timeScale = 1;
                    _PauseUI.transform.DOLocalMoveY(800, 0.2f, false);
                    _PauseBtn[1].transform.DOLocalMoveX(1376, 0.2f, false).SetEase(Ease.OutBounce);
                    _PauseBtn[2].transform.DOLocalMoveX(-1420, 0.2f, false).SetEase(Ease.OutBounce).onComplete = () =>
                    {
                        _isPauseBtn = true;
                        _PauseBtn[1].transform.parent.gameObject.SetActive(false);
                    };

                }
            }

        });
        // Saved unlock progress is applied after the listeners are wired; SetLevelbtn indexes
        // buttons by it, so it must stay below the level button count.
        _Levelindex = PlayerPrefs.GetInt("FruitLeveslindex");
        Debug.Log("Level" + _Levelindex);
        SetLevelbtn();
    }
    /// <summary>
    /// Takes a zero-based level and shows it one-based.
    /// </summary>
    public void SetLevelUI(int level)
    {
        _levelindex = level + 1;
        _LevelUI.text = (level + 1).ToString();

    }
    public void ReturnlevelBtn()
    {
        Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);
        Time.timeScale = 1;
        SceneManager.LoadScene("Home");
    }
    [SerializeField]
    public bool _watchVideoContinue;
    private int _watchvideocontinue;
    private int _levelindex;
    /// <summary>
    /// Win flow. It resets the continue counter and shows an ad, saves _star for the level through
    /// SetJson, spawns the effect for a perfect round, slides the panel in, then reveals the stars
    /// and updates the unlock progress.
    /// </summary>
    public void SetNextUI(bool isnextUI)
    {
        _watchvideocontinue = 0;
        Debug.Log("------------------射箭下一关弹广告----------------");
        int level = HarvestingFruitManager.Instance.GetLevelindex();

        Singleton<UI_ShowAd>.Instance.LoadNShow(false);
        for (int i = 0; i < _AgainUI.transform.childCount; i++)
        {
            _AgainUI.transform.GetChild(i).gameObject.SetActive(true);
        }
        for (int i = 0; i < _AgainUI.transform.childCount; i++)
        {
            _AgainUI.transform.GetChild(i).gameObject.SetActive(true);
        }

        GetComponent<HarvestingFruitJsonConfig>().SetJson(level, _star);
        if (_star == 5)
        {

            _ps = Instantiate(_Nexttexiao);
            _ps.transform.position = new Vector3(0, 6.7f, 0);
            _ps.Play();
        }
        _Next.transform.DOLocalMoveY(2, 0.2f, false);
        _NextUI[0].transform.DOLocalMoveX(133, 0.2f, false).SetEase(Ease.OutBounce);
        // Each star fade starts in the previous fade's completion and only while _star is high
        // enough; for example, _star 4 fades stars 0 and 1 and stops.
        _NextUI[1].transform.DOLocalMoveX(-133, 0.2f, false).SetEase(Ease.OutBounce).onComplete = () =>
        {
            if (_star >= 3)
            {
                Singleton<AudioManager>.Instance.PlayEffect("openChest", false);

                _NextStars[0].DOFade(1, 0.5f).onComplete = () =>
                {
                    if (_star >= 4)
                    {
                        Singleton<AudioManager>.Instance.PlayEffect("openChest", false);
                        _NextStars[1].DOFade(1, 0.5f).onComplete = () =>
                        {
                            if (_star == 5)
                            {
                                Singleton<AudioManager>.Instance.PlayEffect("openChest", false);
                                _NextStars[2].DOFade(1, 0.5f);
                            }
                        };
                    }
                };
            }
        };
        // Shows or hides the panel holding the Next button, as the caller decides.
        _NextUI[0].transform.parent.gameObject.SetActive(isnextUI);
        // For any level but 14, the saved unlock index rises to level + 1 when this level reaches
        // it; for example, saved 3 and level 3 give saved 4, and the buttons refresh.
        if (level != 14)
        {
            _Levelindex = level;
            if (_Levelindex >= PlayerPrefs.GetInt("FruitLeveslindex"))
            {
                PlayerPrefs.SetInt("FruitLeveslindex", _Levelindex + 1);
                SetLevelbtn();
            }
        }

    }
    /// <summary>
    /// Fail flow. Each failure adds 1 to _watchvideocontinue when _watchVideoContinue is set, or 2
    /// otherwise, and only a total of exactly 1 opens the continue UI. So with continue allowed,
    /// the first failure offers a continue and the second shows retry; without it, every failure
    /// shows retry. SetNextUI sets the count back to 0.
    /// </summary>
    public void SetAgainUI(bool isnextUI)
    {

        if (level)
        {
            level = false;
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1f, () =>
             {
                 level = true;
             });

            if (_watchVideoContinue)
            {
                _watchvideocontinue += 1;
            }
            else
            {
                _watchvideocontinue += 2;
            }


            if (_watchvideocontinue == 1)
            {
                HarvestingFruitManager.Instance.SetTime(false);
                //继续游戏UI
                WatchVideoContinue.Instance.SetContinueUI(0);
            }
            else
            {
                Singleton<UI_ShowAd>.Instance.LoadNShow(false);
                Singleton<AudioManager>.Instance.PlayEffect("失败", false);
                _AgainUI.transform.parent.gameObject.SetActive(isnextUI);
                _AgainUi.transform.DOLocalMoveY(255, 0.2f, false);
                _Agains[0].transform.DOLocalMoveX(133, 0.2f, false).SetEase(Ease.OutBounce);
                // Time is frozen only after the slide-in completes, so the tweens can finish
                // first.
                _Agains[1].transform.DOLocalMoveX(-133, 0.2f, false).SetEase(Ease.OutBounce).onComplete = () =>
                {
                    Time.timeScale = 0;
                };
            }
        }


    }

    /// <summary>
    /// Switches between level select and the in-game HUD, then refreshes the stars on the level
    /// buttons.
    /// </summary>
    public void SetLevelBtnUI(bool isnextUI)
    {
        _LevelBtn.SetActive(isnextUI);
        _ArrowUI.transform.parent.gameObject.SetActive(!isnextUI);
        SetLevelBtnStar();
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Leaves the round by reloading this game's scene with time restored.
    /// </summary>
    public void Exit()
    {
        UmengEndLevel(_levelindex);
        Time.timeScale = 1;
        Singleton<AudioManager>.Instance.PlayEffect("点击音效1", false);
        SceneManager.LoadScene("HarvestingFruit");
    }
    public void AddArrow(int arrow)
    {
        _ArrowUI.text = arrow.ToString();
    }
    /// <summary>
    /// Hides the HUD star child at the new _star index: from 5 it hides child 4, then 3, then 2,
    /// after which _star stays at 2.
    /// </summary>
    public void LessSatr()
    {
        if (_star >= 3)
        {
            _star--;
            Debug.Log(_star);
            _ArrowUI.transform.parent.GetChild(_star).gameObject.SetActive(false);
        }
    }
    public void Lock()
    {
        Camera.main.DOShakePosition(0.5f, 0.2f, 10, 90, true);
    }
    /// <summary>
    /// Receives a one-based level, shows it as-is and passes level − 1 to the manager.
    /// </summary>
    public void LevelBtn(int level)
    {
        UmentStartLevel(level);
        Singleton<AudioManager>.Instance.PlayEffect("点击关卡", false);
        _ArrowUI.transform.parent.gameObject.SetActive(true);
        Debug.Log(level);
        _LevelUI.text = level.ToString();
        _LevelBtn.SetActive(false);
        level--;
        HarvestingFruitManager.Instance.LevelBtn(level);
    }

    /// <summary>
    /// Reactivates every HUD star child that LessSatr hid.
    /// </summary>
    private void SetArrowUI()
    {
        GameObject arrow = _ArrowUI.transform.parent.gameObject;
        Debug.Log(arrow);
        for (int i = 0; i < arrow.transform.childCount; i++)
        {
            arrow.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Enables each button up to _Levelindex, hides its lock child found by name and shows its
    /// first child.
    /// </summary>
    private void SetLevelbtn()
    {

        for (int i = 0; i <= _Levelindex; i++)
        {
            GameObject go = _LevelBtn.transform.GetChild(i).gameObject;
            if (go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().interactable = true;
            }

            go.transform.Find("锁").gameObject.SetActive(false);
            go.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Reads all 15 level entries, reloading the JSON if an entry is null. Star 0 or 2 adds
    /// nothing, and any other value adds Star − 2; for example, saved stars 5, 4 and 3 total 6,
    /// shown as "6/45". Children 1, 2 and 3 light up for Star ≥ 3, ≥ 4 and 5. PlayerPrefs is
    /// written only when some level contributes.
    /// </summary>
    private void SetLevelBtnStar()
    {
        FruitJson fruitjson = GetComponent<HarvestingFruitJsonConfig>().LoadJson();
        _starmax = 0;

        for (int i = 0; i < 15; i++)
        {
            if (fruitjson.HarvestingFruitjson[i] == null)
            {
                fruitjson = GetComponent<HarvestingFruitJsonConfig>().LoadJson();
            }
            GameObject go = _LevelBtn.transform.GetChild(i).gameObject;
            if (fruitjson.HarvestingFruitjson[i].Star != 0 && fruitjson.HarvestingFruitjson[i].Star != 2)
            {
                _starmax += fruitjson.HarvestingFruitjson[i].Star - 2;
                PlayerPrefs.SetInt("FruitStarmax", _starmax);
                _starmaxUI.text = _starmax.ToString() + "/45";
            }
            if (fruitjson.HarvestingFruitjson[i].Star == 5)
            {
                go.transform.GetChild(3).gameObject.SetActive(true);
            }
            if (fruitjson.HarvestingFruitjson[i].Star >= 4)
            {
                go.transform.GetChild(2).gameObject.SetActive(true);
            }
            if (fruitjson.HarvestingFruitjson[i].Star >= 3)
            {
                go.transform.GetChild(1).gameObject.SetActive(true);
            }

        }
    }
}
