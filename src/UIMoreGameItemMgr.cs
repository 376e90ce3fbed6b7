/*
 * Fills a fixed set of item slots with randomly chosen entries from the shared config list and
 * raises them into view when a "ShowMoreGameItem" message arrives. Awake takes the list and
 * subscribes, OnDestroy unsubscribes, and Start assigns sprites, names and click handlers, then
 * wires the button that opens the full panel. Clicking a slot matches its name against the list,
 * opens that package through UI_More and plays the slot's particle effect.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UIMoreGameItemMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _items;
    [SerializeField]
    private UI_More _uiMore;
    [SerializeField]
    private Button _btnMorePanel;
    [SerializeField]
    private GameObject _moreGamePanel;

    private List<SpreadUINode> _spreadUIList;

    private void Awake()
    {
        _spreadUIList = new List<SpreadUINode>();
        // The singleton's cached list itself is shared, not a copy made here.
        _spreadUIList = Singleton<UIMoreGameConfig>.Instance.SpreadUIList;
        MessageCenter.AddMsgListener("ShowMoreGameItem", OnShowMoreGameItem);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("ShowMoreGameItem", OnShowMoreGameItem);
    }

    private void Start()
    {
        InitItem();
        _btnMorePanel.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            _moreGamePanel.SetActive(true);
        });
    }

    private void OnShowMoreGameItem(MessageEntity msgEntity)
    {
        ShowItem();
    }

    // 初始化item
    private void InitItem()
    {
        // With fewer entries than slots nothing is set up; this keeps indexNum[i] in range, since
        // the shuffle holds one index per entry.
        if (_spreadUIList.Count < _items.Length)
            return;
        // A shuffled permutation of all entry indices; taking its first _items.Length values picks
        // distinct entries, so no game fills two slots.
        int[] indexNum = RandomTheNum(_spreadUIList.Count);
        for (int i = 0; i < _items.Length; i++)
        {
            // The slot's first child holds the icon image.
            _items[i].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/" + _spreadUIList[indexNum[i]].Sprite);
            _items[i].name = _spreadUIList[indexNum[i]].Name;
            EventTriggerListener.Get(_items[i]).onClick = OnBtnClick;
        }
    }

    // 点击回调
    private void OnBtnClick(GameObject go)
    {
        for (int i = 0; i < _spreadUIList.Count; i++)
        {
            if (_spreadUIList[i].Name == go.name)
            {
                Debug.Log("name=====" + _spreadUIList[i].Name);
                Debug.Log("packageName=====" + _spreadUIList[i].Packname);
                _uiMore.GoToApp(_spreadUIList[i].Packname);
                // Each slot needs a ParticleSystem on itself or a child, or this line throws.
                go.GetComponentInChildren<ParticleSystem>().Play();
            }
        }
    }

    // 显示item
    private void ShowItem()
    {
        // Same guard as InitItem, so slots never filled are never shown.
        if (_spreadUIList.Count < _items.Length)
            return;
        // After 0.5 s each slot rises to y 140 × (i + 1): 140, 280 and 420 for three slots, over
        // 1.2 s with an OutBack overshoot.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f, () =>
          {
              for (int i = 0; i < _items.Length; i++)
              {
                  _items[i].SetActive(true);
                  _items[i].GetComponent<RectTransform>().DOAnchorPosY(140 * (i + 1), 1.2f).SetEase(Ease.OutBack);
              }
          });
    }

    // 随机打乱索引
    private int[] RandomTheNum(int length)
    {
        // Fisher–Yates shuffle: walking down from the end, each position swaps with a random index
        // at or below it, since Random.Range excludes its int maximum; lengths 0 and 1 come back
        // unchanged.
        int[] nums = new int[length];
        for (int i = 0; i < length; i++)
        {
            nums[i] = i;
        }

        int random;
        int temp;
        for (int i = nums.Length - 1; i > 0; --i)
        {
            random = Random.Range(0, i + 1);
            temp = nums[i];
            nums[i] = nums[random];
            nums[random] = temp;
        }

        return nums;
    }
}
