/*
 * Shows one of two groups of scene objects by language: at Start it activates the Chinese set and
 * hides the English set when LanguageLocalization.IsChinese is true, and does the reverse
 * otherwise.
 */
using UnityEngine;

public class EntranceItemLangMgr : MonoBehaviour
{
    public GameObject[] CNItems;
    public GameObject[] ENGItems;

    private void Awake()
    {

    }

    private void OnDestroy()
    {

    }

    private void Start()
    {
        // The flag is read only once here, so it must be set before this Start runs, and a later
        // language switch does not refresh these objects.
        if (LanguageLocalization.IsChinese)
        {
            SetCNItemsState(true);
            SetENGItemsState(false);
        }
        else
        {
            SetENGItemsState(true);
            SetCNItemsState(false);
        }
    }

    private void SetCNItemsState(bool state)
    {
        // Each array element must be assigned in the inspector; an empty slot throws here.
        for (int i = 0; i < CNItems.Length; i++)
        {
            CNItems[i].SetActive(state);
        }
    }

    private void SetENGItemsState(bool state)
    {
        for (int i = 0; i < ENGItems.Length; i++)
        {
            ENGItems[i].SetActive(state);
        }
    }
}
