/*
 * Holds the loaded text tables and the language flag as static state shared by every caller.
 * SetLanguage must run first: it picks the Chinese or English text resource, parses each
 * "key=value" line into the language table and, on request, loads the subtitle table. The getters
 * then read those tables, and the two sprite loaders build Resources paths under a folder chosen
 * by the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LanguageLocalization
{
    private const string Chinese = "LanguageLocalization/Chinese";
    private const string English = "LanguageLocalization/English";
    private const string Subtitle = "LanguageLocalization/Subtitle";
    private const string CNSprite = "LanguageLocalization/Sprites/CNSprite";
    private const string ENGSprite = "LanguageLocalization/Sprites/ENGSprite";

    private static Dictionary<string, string> _languageDict;
    private static Dictionary<string, string> _subtitleDict;

    public static bool IsChinese;

    public static string GetLanguage(string key)
    {
        string str;
        // A missing key leaves str null, so the result is null; before SetLanguage has run the
        // table is null and this call throws.
        _languageDict.TryGetValue(key, out str);
        return str;
    }

    public static string GetSubtitle(string key)
    {
        string str;
        // Until SetLanguage has run with loadSubtitle true, _subtitleDict is null and this call
        // throws.
        _subtitleDict.TryGetValue(key, out str);
        return str;
    }

    public static Sprite GetSprite(string name)
    {
        string path;
        if (IsChinese)
        {
            path = CNSprite;
        }
        else
        {
            path = ENGSprite;
        }
        // For example, name "Btn" with IsChinese true loads
        // "LanguageLocalization/Sprites/CNSprite/Btn"; a missing asset gives null.
        return Resources.Load<Sprite>(path + "/" + name);
    }

    public static Sprite GetImg(string name)
    {
        string path;
        if (IsChinese)
        {
            path = CNSprite;
        }
        else
        {
            path = ENGSprite;
        }
        // Same lookup as GetSprite but one folder deeper, under "UI".
        return Resources.Load<Sprite>(path + "/UI/" + name);
    }


    public static void SetLanguage(string lang, bool loadSubtitle = false)
    {
        // Any value other than exactly "Chinese" selects the English table.
        string path = lang == "Chinese" ? Chinese : English;
        IsChinese = lang == "Chinese" ? true : false;
        // A fresh table replaces the old one, so switching language drops every key of the
        // previous one.
        _languageDict = new Dictionary<string, string>();
        TextAsset ta = Resources.Load<TextAsset>(path);
        // Lines are split only on '\n', so a file with '\r\n' endings leaves a trailing '\r' on
        // each value.
        string[] strs = ta.text.Split('\n');
        for (int i = 0; i < strs.Length; i++)
        {
            if (!string.IsNullOrEmpty(strs[i]))
            {
                // Only the first two parts are kept, so text after a second '=' is dropped; a line
                // without '=' throws on keyValues[1], and a repeated key makes Add throw.
                string[] keyValues = strs[i].Split('=');
                _languageDict.Add(keyValues[0], keyValues[1]);
            }
        }
        if (loadSubtitle)
        {
            LoadSubtitle();
        }
    }

    private static void LoadSubtitle()
    {
        _subtitleDict = new Dictionary<string, string>();
        TextAsset ta = Resources.Load<TextAsset>(Subtitle);
        string[] strs = ta.text.Split('\n');
        for (int i = 0; i < strs.Length; i++)
        {
            if (!string.IsNullOrEmpty(strs[i]))
            {
                string[] keyValues = strs[i].Split('=');
                _subtitleDict.Add(keyValues[0], keyValues[1]);
            }
        }
    }
}
