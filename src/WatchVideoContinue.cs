/*
 * Drives a continue-after-video prompt shared by several games, with inspector flags choosing
 * which game's managers it calls; each flag set to true runs its own branch. SetContinueUI stores
 * a level index, fades the prompt in and starts a wobble on the accept button, and accepting asks
 * the Android activity to show a video. The result comes back through the public methods:
 * AfterVideoBasketBall runs a 3-2-1 countdown and resumes the flagged games, while the fail,
 * decline and load-failure paths restore time scale and show each game's retry UI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class WatchVideoContinue : MonoBehaviour
{
    public static WatchVideoContinue Instance;
    public bool DodgeGame;
    public bool ShotGame;
    public bool HarvestingFruit;
    public bool HighRisers;
    [SerializeField]
    private GameObject _continueUI;
    [SerializeField]
    private Button[] _continuebtn;
    private int _continue = 0;
    [SerializeField]
    private Text _time;
    private AndroidJavaObject ajc;
    [SerializeField]
    private GameObject _showloadfailUI;
    [SerializeField]
    private Button _showloadfailbtn;
    private int _dgindex;

    private void Awake()
    {
        // Each Awake overwrites Instance, so the most recently woken copy is the one reachable.
        Instance = this;
    }

    public void ShowLoadFail()
    {
        // Swaps the prompt for the load-failure panel, whose button later restores time scale and
        // shows the retry UI.
        _showloadfailUI.SetActive(true);
        _continueUI.SetActive(false);
    }

    public void VideoLoadFail()
    {
        Debug.Log("加载失败停掉激励视频");
        // Only clears each flagged game's _watchVideoContinue; panels and Time.timeScale are left
        // as they are.
        if (DodgeGame)
        {
            GameObject canvas = GameObject.Find("Canvas");
            canvas.GetComponent<DodgeGameUI>()._watchVideoContinue = false;
        }
        if (ShotGame)
        {
            ShotGameManager.Instance._watchVideoContinue = false;
        }
        if (HarvestingFruit)
        {
            GameObject canvas = GameObject.Find("Canvas");
            canvas.GetComponent<HarvestingFruitUI>()._watchVideoContinue = false;
        }
    }

    public void WatchVideoBasketBall()
    {
        // Reaches the current Android activity through UnityPlayer and calls its ShowVideoAD
        // method.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("ShowVideoAD");
        Debug.Log("看广告继续");
    }

    public void AfterVideoBasketBall()
    {
        // DOTween runs on scaled time by default, so time scale must be 1 before the countdown
        // tweens below can advance.
        Time.timeScale = 1;
        _continueUI.SetActive(false);
        _time.gameObject.SetActive(true);
        
        _time.text = "3";
        // An earlier countdown left the digit faded out at 2x; this one starts it seen, at 1x.
        _time.color = new Color(_time.color.r, _time.color.g, _time.color.b, 1);
        _time.transform.localScale = Vector3.one;

        // Each digit fades to 0 while growing to 2x over 1 s, then the next digit snaps back to
        // full alpha at 1x in 0.1 s: about 3 × 1 + 2 × 0.1 = 3.2 s in all.
        _time.DOFade(0, 1);
        _time.transform.DOScale(2f, 1).OnComplete(()=> 
        {
            _time.text = "2";
            _time.DOFade(1, 0.1f);
            _time.transform.DOScale(1f, 0.1f).OnComplete(()=> 
            {
                _time.DOFade(0, 1);
                _time.transform.DOScale(2f, 1).OnComplete(()=> 
                {
                    _time.text = "1";
                    _time.DOFade(1, 0.1f);
                    _time.transform.DOScale(1f, 0.1f).OnComplete(()=> 
                    {
                        _time.DOFade(0, 1);
                        _time.transform.DOScale(2f, 1).OnComplete(()=> 
                        {
                            // After "1" the label hides and each flagged game resumes; DodgeGame
                            // rebuilds levels from the index saved by SetContinueUI.
                            _time.gameObject.SetActive(false);
                            if (DodgeGame)
                            {

                                GameObject canvas = GameObject.Find("Canvas");
                                canvas.GetComponent<DodgeGameUI>().SetStart(true);
                                canvas.GetComponent<DodgeGameUI>().SetHp();
                                DodgeManager.Instance.CreateLevels(_dgindex);
                                DodgeManager.Instance.SetPlayerContinue();
                            }
                            if (ShotGame)
                            {
                                NormalProgress.Instance.SetProgress();
                            }
                            if (HarvestingFruit)
                            {
                                HarvestingFruitManager.Instance.SetTime(true);
                                HarvestingFruitManager.Instance.WatchVideoAddArrow();
                                HarvestingFruitManager.Instance.SetTime();
                            }
                        });
                    });
                });
            });
        });

    }

    public void FailVideoBasketBall()
    {
        // Same outcome as the decline button: normal time, prompt hidden, retry UI for each
        // flagged game.
        Time.timeScale = 1;
        _continueUI.SetActive(false);
        if (DodgeGame)
        {
            GameObject canvas = GameObject.Find("Canvas");
            canvas.GetComponent<DodgeGameUI>().SetAgainUI();
        }
        if (ShotGame)
        {
            ShotGameManager.Instance.SetAgainBtn(true);
        }
        if (HarvestingFruit)
        {
            HarvestingFruitManager.Instance.SetAgainUI();
        }
    }

    void Start()
    {
        // Video ads are initialised on the Android activity before any button can request one.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("InitVideoAds");
        // _continuebtn[0] accepts, [1] declines and [2] is the element the wobble shows and hides,
        // so at least three entries are needed.
        _continuebtn[0].onClick.AddListener(() =>
        {
            WatchVideoBasketBall();
        });
        _continuebtn[1].onClick.AddListener(() =>
        {
            Debug.Log("看广告 按否");
            Time.timeScale = 1;
            _continueUI.SetActive(false);
            if (DodgeGame)
            {
                GameObject canvas = GameObject.Find("Canvas");
                canvas.GetComponent<DodgeGameUI>().SetAgainUI();
            }
            if (ShotGame)
            {
                ShotGameManager.Instance.SetAgainBtn(true);
            }
            if (HarvestingFruit)
            {
                HarvestingFruitManager.Instance.SetAgainUI();
            }
        });
        _showloadfailbtn.onClick.AddListener(() =>
        {
            // This path hides the load-failure panel rather than the prompt.
            Time.timeScale = 1;
            _showloadfailUI.SetActive(false);
            if (DodgeGame)
            {
                GameObject canvas = GameObject.Find("Canvas");
                canvas.GetComponent<DodgeGameUI>().SetAgainUI();
            }
            if (ShotGame)
            {
                ShotGameManager.Instance.SetAgainBtn(true);
            }
            if (HarvestingFruit)
            {
                HarvestingFruitManager.Instance.SetAgainUI();
            }
        });
    }

    public void SetContinueUI(int dgindex)
    {
        // Kept until the countdown ends, then passed to DodgeManager.CreateLevels.
        _dgindex = dgindex;
        _continueUI.SetActive(true);
        // The prompt's first child fades in and moves to local y 0 over 0.5 s; the buttons fade in
        // only after that, and then the wobble starts.
        _continueUI.transform.GetChild(0).GetComponent<Image>().DOFade(1, 0.5f);//淡入
        _continueUI.transform.GetChild(0).DOLocalMoveY(0, 0.5f).OnComplete(() =>
        {
            _continuebtn[0].GetComponent<Image>().DOFade(1, 0.5f);
            _continuebtn[1].GetComponent<Image>().DOFade(1, 0.5f);//淡入
            SetContinue();
        });
    }

    /// <summary>
    /// Wobble cycle: rotate to -20 degrees while pulsing to 1.2x and back, then rotate to 20
    /// degrees and start over while the prompt is shown. [2] shows after the first rotation and
    /// hides when the pulse ends.
    /// </summary>
    private void SetContinue()
    {
        // Timing: 0.3 s to -20 degrees and 1.2x together, 0.3 s back to 1x, then 0.3 s to 20
        // degrees, so one cycle lasts about 0.9 s.
        _continuebtn[0].transform.DOLocalRotate(new Vector3(0,0,-20),0.3f).OnComplete(()=> 
        {
            _continuebtn[2].gameObject.SetActive(true);
        });
        _continuebtn[0].transform.DOScale(1.2f,0.3f).OnComplete(()=> 
        {
            _continuebtn[0].transform.DOScale(1f, 0.3f).OnComplete(()=> 
            {
                _continuebtn[0].transform.DOLocalRotate(new Vector3(0, 0, 20), 0.3f).OnComplete(()=> 
                {
                    // The cycle ends with the prompt; SetContinueUI starts it again.
                    if (_continueUI.activeSelf)
                    {
                        SetContinue();
                    }
                });
                _continuebtn[2].gameObject.SetActive(false);
            });
        });
    }
}
