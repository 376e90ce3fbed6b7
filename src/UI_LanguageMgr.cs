/*
 * Runs the language-switch screen. Start gives each listed Image the sprite that
 * LanguageLocalization returns for that image's GameObject name, then turns on the current
 * language's toggle. Choosing the other language stores it and reloads the active scene, so every
 * Start runs again in that language.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_LanguageMgr : MonoBehaviour
{
    [SerializeField] Image[]  _imgs;
    [SerializeField] Toggle   _togCN;
    [SerializeField] Toggle   _togENG;

    private void Awake()
    {
        
    }

    private void OnDestroy()
    {
        
    }

    // Use this for initialization
    void Start ()
    {
        SetImg();
        if (LanguageLocalization.IsChinese)
        {
            _togCN.isOn = true;
        }
        else
        {
            _togENG.isOn = true;
        }
    }

    void SetImg()
    {
        for (int i = 0;i < _imgs.Length;i++)
        {
            // The sprite is looked up by the GameObject's name, and SetNativeSize then resizes the
            // image to that sprite's pixel size.
            _imgs[i].sprite = LanguageLocalization.GetImg(_imgs[i].gameObject.name);
            _imgs[i].SetNativeSize();
        }
    }

    /// <summary>
    /// 设置中文
    /// </summary>
    public void SetChinese()
    {
        // Returning early when Chinese is already active means a repeated call does not reload the
        // scene; SetEnglish mirrors this check.
        if (LanguageLocalization.IsChinese)
        {
            return;
        }
        LanguageLocalization.SetLanguage("Chinese", false);
        //重新加载场景
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// 设置英文
    /// </summary>
    public void SetEnglish()
    {
        if (!LanguageLocalization.IsChinese)
        {
            return;
        }
        LanguageLocalization.SetLanguage("English", true);
        //重新加载场景
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
