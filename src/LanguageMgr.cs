/*
 * Loads the language tables once per run from the inspector choice. The static flag outlives any
 * single instance, so only the first LanguageMgr to wake calls SetLanguage and later ones leave
 * the tables as they are.
 */
using UnityEngine;

public class LanguageMgr : MonoBehaviour
{
    public Language CurrentLanguage = Language.Chinese;
    private static bool _isFirstTimeSetLanguage = true;

    private void Awake()
    {
        if (_isFirstTimeSetLanguage)
        {
            switch (CurrentLanguage)
            {
                case Language.Chinese:
                    LanguageLocalization.SetLanguage("Chinese");
                    break;
                case Language.English:
                    // Only the English choice also loads the subtitle table.
                    LanguageLocalization.SetLanguage("English", true);
                    break;
                default:
                    LanguageLocalization.SetLanguage("Chinese");
                    break;
            }
            // Cleared after the first load, so a different CurrentLanguage on a later instance is
            // ignored.
            _isFirstTimeSetLanguage = false;
        }

    }

    private void OnDestroy()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public enum Language
    {
        Chinese,
        English
    }
}
