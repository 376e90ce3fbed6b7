/*
 * Shows level progress as a bar fill taken from a five-entry table indexed by
 * GameData2.CurrentProgressIndex, set directly in Start. Each "UI_GameProgress_UpdateLevel"
 * notification advances the shared index by one and animates the bar up to the new table value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_GameProgress : MonoBehaviour
{

    public GameObject progressBarTop;
    float[] fillAmount = new float[] { 0, 0.32f, 0.5f, 0.7f, 1 };

    // Use this for initialization
    void Awake()
    {
        //监听提示进度改变事件
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_GameProgress_UpdateLevel");
    }

    void Start()
    {
        progressBarTop.GetComponent<Image>().fillAmount = fillAmount[GameData2.CurrentProgressIndex];
    }

    // Update is called once per frame
    void Update()
    {

    }
    float originalLevel;
    float targetLevel;
    // 进度条出来的动画
    public void UI_GameProgress_UpdateLevel()
    {
        // Pre-increments the shared index, which must be below 4 beforehand or the table lookup
        // goes out of range.
        targetLevel = fillAmount[++GameData2.CurrentProgressIndex];
        originalLevel = progressBarTop.GetComponent<Image>().fillAmount;
        StartCoroutine(goToLevel());
    }

    public IEnumerator goToLevel()
    {
        float tempAmount = originalLevel;
        while (tempAmount < targetLevel)
        {
            float value;
            // Rises 0.3 fill per second, so going from 0.32 to 0.5 takes about 0.6 seconds; the
            // last frame can overshoot the target slightly.
            value = Time.deltaTime * 0.3f;
            tempAmount = tempAmount + value;
            progressBarTop.GetComponent<Image>().fillAmount = tempAmount;
            yield return 0;
        }
    }
}
