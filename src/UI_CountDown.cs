/*
 * Drives the round timer, each frame while unpaused adding frame time to the shared
 * GameData2.SecondsPassed. The fraction of GameData2.SecondsThisRound drives a fill, a colour and
 * a character face. The face set is chosen once in Start from the current character index. Show
 * and Hide, reachable by notification, toggle the parent canvas and the pause flag. When the round
 * time is used up, it hides itself and starts ShowTimesUp, which freezes game time and shows the
 * times-up panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_CountDown : MonoBehaviour {
    public Image maskImage;
    public Image characterImage;
    public AudioClip clipTimesUp;
    public Color[] colors;
    public Sprite[] spritesFrog;
    public Sprite[] spritesCat;
    public Sprite[] spritesBee;

    public GameObject ui_WinTimesUp;
    private Sprite[] currentSprites;
    public ZoomInOut zio;
    /// <summary>
    /// Starts false, so the timer runs from the first frame without waiting for a Show
    /// notification.
    /// </summary>
    private bool pauseCountDown = false;
    // Use this for initialization
    void Start () {
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_CountDown_Show");
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_CountDown_Hide");
        if (GameData2.CurrentCharactorIndex == 0)
        {
            currentSprites = spritesFrog;
        }
        else if (GameData2.CurrentCharactorIndex == 1)
        {
            currentSprites = spritesCat;
        }
        else if (GameData2.CurrentCharactorIndex == 2)
        {
            currentSprites = spritesBee;
        }
        maskImage.fillAmount = 0;
        maskImage.color = colors[0];
        characterImage.sprite = currentSprites[0];
        // Replaces any inspector value with the ZoomInOut on this object, and zero strength keeps
        // it still until the 70% band.
        zio = GetComponent<ZoomInOut>();
        zio.floatStrength = 0;
    }

    public void UI_CountDown_Show()
    {
        pauseCountDown = false;
        gameObject.GetComponentInParent<Canvas>().enabled = true;
    }
    public void UI_CountDown_Hide()
    {
        pauseCountDown = true;
        gameObject.GetComponentInParent<Canvas>().enabled = false;
    }
    //计时
    public IEnumerator ShowTimesUp()
    {
        // Waits half a second of scaled time before timeScale drops to 0; the wait has to come
        // first, since under a zero time scale it would not finish.
        yield return new WaitForSeconds(.5f);
        Time.timeScale = 0;
        SoundManager.instance.PlaySingle(clipTimesUp);
        ui_WinTimesUp.GetComponentInChildren<Canvas>().enabled = true;
        yield return 0;
    }
    // Update is called once per frame
    void Update () {
        if (pauseCountDown) {
            return;
        }
        // Hide sets the pause flag, so from the next frame Update returns early and the coroutine
        // is started just once.
        if (GameData2.SecondsPassed >= GameData2.SecondsThisRound)
        {
            UI_CountDown_Hide();
			StartCoroutine (ShowTimesUp ());
        }
        // Time accrues only while the fill is below 1, so the counter stops once the bar is full.
        if (maskImage.fillAmount < 1f && maskImage.fillAmount >= 0f)
        {
            //动画开始烧烤
            GameData2.SecondsPassed = GameData2.SecondsPassed + Time.deltaTime;
            maskImage.fillAmount = GameData2.SecondsPassed / GameData2.SecondsThisRound;
            // Below 0.5 uses entry 0, 0.5 to 0.7 entry 1, 0.7 to 0.9 entry 2 with float strength
            // 0.2, and 0.9 to 1 entry 3 with 0.4. For example, 45 of 60 seconds is 0.75, the third
            // band. colors and each sprite array need four entries.
            if (GameData2.SecondsPassed / GameData2.SecondsThisRound < 0.5f && GameData2.SecondsPassed / GameData2.SecondsThisRound >= 0f)
            {
                maskImage.color = colors[0];
                characterImage.sprite = currentSprites[0];
            }

            if (GameData2.SecondsPassed / GameData2.SecondsThisRound < 0.7f && GameData2.SecondsPassed / GameData2.SecondsThisRound >= 0.5f)
            {
                maskImage.color = colors[1];
                characterImage.sprite = currentSprites[1];
            }
            if (GameData2.SecondsPassed / GameData2.SecondsThisRound < 0.9f && GameData2.SecondsPassed / GameData2.SecondsThisRound >= 0.7f)
            {
                maskImage.color = colors[2];
                characterImage.sprite = currentSprites[2];
                zio.floatStrength = 0.2f;
            }
            if (GameData2.SecondsPassed / GameData2.SecondsThisRound < 1f && GameData2.SecondsPassed / GameData2.SecondsThisRound >= 0.9f)
            {
                maskImage.color = colors[3];
                characterImage.sprite = currentSprites[3];
                zio.floatStrength = 0.4f;
            }
        }
    }
}
