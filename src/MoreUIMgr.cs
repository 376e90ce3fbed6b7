/*
 * Runs a slide-in panel that lists other games. A button, or a one-time rule based on stored play
 * count, moves the target panel into view; when that tween ends the panel is filled once from the
 * SpreadUIConfig JSON, the container is resized to fit, and the DragonBones background plays
 * "Start" and then "Idle2". Clicking an entry finds its config entry by object name and passes the
 * package name to UI_More.GoToApp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using DG.Tweening;

public class MoreUIMgr : MonoBehaviour
{

    private List<SpreadUINode> _spreadUIList;
    public List<SpreadUINode> SpreadUIList
    {
        get
        {
            // Loaded on first read and cached; the empty list made next is replaced at once by the
            // parsed list.
            if (_spreadUIList == null)
            {
                _spreadUIList = new List<SpreadUINode>();
                SpreadUIData mData = ConfigManagerByJson.AnalysisJson<SpreadUIData>("Config/SpreadUIConfig");
                _spreadUIList = mData.SpreadUIList;
            }
            return _spreadUIList;
        }
    }

    [SerializeField]
    private GameObject _container;
    [SerializeField]
    private GameObject _goPre;
    [SerializeField]
    private UI_More _uiMore;
    [SerializeField]
    private GameObject _goTarget;
    private Button _btnShow;
    [SerializeField]
    private Button _btnClose;
    [SerializeField]
    private UnityArmatureComponent _bgBone;
    [SerializeField]
    private Button _btnNewShow;
    [SerializeField]
    private GameObject _goMask;

    private void Start()
    {
        _btnNewShow.onClick.AddListener(MoreGameUIShow);
        _btnClose.onClick.AddListener(MoreGameUIHide);
        _bgBone.AddDBEventListener(EventObject.COMPLETE, OnBgBoneAnimFinish);

        // GetInt returns 0 for missing keys, so the panel opens automatically only once the play
        // count reaches 3, and the flag written next keeps it from opening again.
        if (PlayerPrefs.GetInt("GamePlayTimes") >= 3 && PlayerPrefs.GetInt("IsShowMoreGameUI") == 0)
        {
            MoreGameUIShow();
            PlayerPrefs.SetInt("IsShowMoreGameUI", 1);
        }
    }

    private void MoreGameUIShow()
    {
        Singleton<AudioManager>.Instance.PlayEffect("Level1Button");
        // Entries are built only when this 0.5 s slide to local y 20 finishes.
        _goTarget.transform.DOLocalMoveY(20, 0.5f).OnComplete(OnShowComplete);
        _goMask.SetActive(true);
    }

    private void MoreGameUIHide()
    {
        Singleton<AudioManager>.Instance.PlayEffect("Level1Button");
        // Hiding only moves the panel to local y 1200; built entries stay, so the next show reuses
        // them.
        _goTarget.transform.DOLocalMoveY(1200, 0.5f);
        _goMask.SetActive(false);
    }

    private void OnShowComplete()
    {
        // Existing children mean an earlier show filled the container; returning keeps entries
        // from doubling and skips replaying the background's "Start".
        if (_container.transform.childCount > 0)
            return;
        for (int i = 0; i < SpreadUIList.Count; i++)
        {
            GameObject go = Instantiate(_goPre);
            go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/" + SpreadUIList[i].Sprite);
            go.transform.SetParent(_container.transform);
            go.transform.localScale = Vector3.one;
            go.name = SpreadUIList[i].Name;
            // The object name is the key OnBtnClick matches, so entries sharing a Name all open
            // together.
            EventTriggerListener.Get(go).onClick = OnBtnClick;
        }
        _bgBone.animation.Play("Start", 1);
        SetContainerSize();
    }

    private void SetContainerSize()
    {
        // Four entries per row, 250 units per row: 9 entries give 9 / 4 = 2 rows plus 1 for the
        // remainder, so height 750.
        int lineCount = _container.transform.childCount / 4;
        if (_container.transform.childCount % 4 != 0)
        {
            lineCount += 1;
        }
        Vector2 size = _container.GetComponent<RectTransform>().sizeDelta;
        size.y = lineCount * 250;
        _container.GetComponent<RectTransform>().sizeDelta = size;
    }

    private void OnBgBoneAnimFinish(string type, EventObject eo)
    {
        // Only the end of "Start" switches to "Idle2"; completions of other animations are
        // ignored.
        if (eo.animationState.name == "Start")
        {
            _bgBone.animation.Play("Idle2", -1);
        }
    }

    private void OnBtnClick(GameObject go)
    {
        for (int i = 0; i < SpreadUIList.Count; i++)
        {
            // The loop does not stop at the first match, so every entry with this name is opened.
            if (SpreadUIList[i].Name == go.name)
            {
                Debug.Log("name=====" + SpreadUIList[i].Name);
                Debug.Log("packageName=====" + SpreadUIList[i].Packname);
                _uiMore.GoToApp(SpreadUIList[i].Packname);
            }
        }
    }
}
