/*
 * At Start, hooks three inspector-assigned buttons so each plays the "按钮" effect, then loads
 * ShotGame, HarvestingFruit or DodgeGame by name. These names must match scenes in the build
 * settings for SceneManager.LoadScene to find them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIMiniGameMgr : MonoBehaviour
{
    [SerializeField] Button _btnGame1;
    [SerializeField] Button _btnGame2;
    [SerializeField] Button _btnGame3;

    // Use this for initialization
    void Start ()
    {
        _btnGame1.onClick.AddListener(delegate
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            SceneManager.LoadScene("ShotGame");
        });
        _btnGame2.onClick.AddListener(delegate
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            SceneManager.LoadScene("HarvestingFruit");
        });
        _btnGame3.onClick.AddListener(delegate
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            SceneManager.LoadScene("DodgeGame");
        });
    }
}
