/*
 * Wires the about-us buttons at Start, each playing the "按钮" effect. The button found by name
 * opens a web page in the browser, and close hides the scroll panel. Only when IsShowXieYi is set
 * is the "隐私协议" button found and made to show that panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIAboutUsMgr : MonoBehaviour
{
    Button _btnAboutUs;
    Button _btnXieYi;
    [SerializeField] Button _btnClose;
    [SerializeField] GameObject _goScroll;
    public bool IsShowXieYi;
    // Use this for initialization
    void Start ()
    {
        //关于我们
        _btnAboutUs = GameObject.Find("关于我们").GetComponent<Button>();
        _btnAboutUs.onClick.AddListener(delegate
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            Application.OpenURL("http://studio.example/");
        });
        _btnClose.onClick.AddListener(delegate
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            _goScroll.SetActive(false);
        });
        // The Find call runs only in this branch, so that object is looked up only when
        // IsShowXieYi is true.
        if (IsShowXieYi)
        {
            //隐私协议
            _btnXieYi = GameObject.Find("隐私协议").GetComponent<Button>();
            _btnXieYi.onClick.AddListener(delegate
            {
                Singleton<AudioManager>.Instance.PlayEffect("按钮");
                _goScroll.SetActive(true);
            });
        }
    }
}
