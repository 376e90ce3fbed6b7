/*
 * Builds the full list panel once on Start from the shared config list: each entry gets an icon, a
 * label in the current language and a click handler that opens its package through UI_More. The
 * back button plays a sound and hides the panel, and because Start runs once, showing it again
 * keeps the built items.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIMoreGamePanelMgr : MonoBehaviour
{
    private List<SpreadUINode> SpreadUIList;
    [SerializeField]
    private GameObject _container;
    [SerializeField]
    private GameObject _groupContainer;
    [SerializeField]
    private GameObject _preItem;
    [SerializeField]
    private UI_More _uiMore;
    [SerializeField]
    private Button _btnBack;

    private void Awake()
    {

    }

    private void OnDestroy()
    {

    }

    private void Start()
    {
        Init();
        ShowItem();
        _btnBack.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            gameObject.SetActive(false);
        });
    }

    private void Init()
    {
        SpreadUIList = Singleton<UIMoreGameConfig>.Instance.SpreadUIList;
    }

    private void ShowItem()
    {
        // Existing children mean the list was built already, so nothing is added twice.
        if (_groupContainer.transform.childCount > 0)
            return;
        for (int i = 0; i < SpreadUIList.Count; i++)
        {
            GameObject go = Instantiate(_preItem);
            Text goName = go.transform.Find("Name").GetComponent<Text>();

            // Odd indices (second, fourth, ...) get the alternate background and a reddish label,
            // so rows alternate.
            if (i % 2 != 0)
            {
                go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/车厢2");
                goName.color = new Color(255, 108f / 255f, 93f / 255f, 255);
            }
            go.transform.Find("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprite/" + SpreadUIList[i].Sprite);
            // The label shows Name in Chinese and GlobalName otherwise, while the object name
            // stays Name because OnBtnClick matches on it.
            if (LanguageLocalization.IsChinese)
            {
                goName.text = SpreadUIList[i].Name;
            }
            else
            {
                goName.text = SpreadUIList[i].GlobalName;
            }
            go.transform.SetParent(_groupContainer.transform);
            go.transform.localScale = Vector3.one;
            go.name = SpreadUIList[i].Name;
            EventTriggerListener.Get(go).onClick = OnBtnClick;
            // The container widens by 700 for every entry after the second: 5 entries add 3 × 700
            // = 2100.
            if (i > 1)
            {
                SetContainerSize();
            }
        }
    }

    private void OnBtnClick(GameObject go)
    {
        for (int i = 0; i < SpreadUIList.Count; i++)
        {
            // Every entry with a matching name is opened; the loop does not stop early.
            if (SpreadUIList[i].Name == go.name)
            {
                Debug.Log("name=====" + SpreadUIList[i].Name);
                Debug.Log("packageName=====" + SpreadUIList[i].Packname);
                _uiMore.GoToApp(SpreadUIList[i].Packname);
            }
        }
    }

    private void SetContainerSize()
    {
        Vector2 size = _container.GetComponent<RectTransform>().sizeDelta;
        size.x += 700;
        _container.GetComponent<RectTransform>().sizeDelta = size;
    }
}
