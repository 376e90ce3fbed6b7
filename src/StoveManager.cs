/*
 * Runs a seven-stage roasting sequence, timing the player from the first frame until stage seven
 * and turning that time into a piece score. Each call to StoveManager_Next performs the current
 * Stage's action and then increments Stage. Stages 1, 3 and 6 run a fade coroutine that calls
 * StoveManager_Next itself when it ends. Stages 2, 4 and 5 wait for a "StoveManager_Next"
 * notification posted elsewhere. Stage seven stops the fire, timer and looping sound, shows the
 * score, and after a delay swaps the heart UI for the next UI.
 */
using UnityEngine;
using System.Collections;

public class StoveManager : MonoBehaviour
{
    public Sprite[] SpritesDuck;

    public GameObject RoastDuckNew;
    public GameObject RoastDuckOld;
    public GameObject AddScore2;

    public GameObject FireParticle;

    public GameObject UI_Heart;
    public GameObject UI_Next;

    public AudioClip ClipFire;
    public AudioClip ClipEffect1;
    public AudioClip ClipHoldHanleTurnItOver;

    /// <summary>
    /// Index of the sprite being faded in. It rises from 1 to at most 3, so SpritesDuck needs at
    /// least four entries.
    /// </summary>
    public int ColorStage = 1;
    /// <summary>
    /// Length of each fade, in seconds.
    /// </summary>
    public float TimeInterval = 2.5f;
    public int Stage = 1;
    /// <summary>
    /// A time at or under this scores 5. Each further band of 5 to 10 percent costs a point.
    /// </summary>
    public float BestSeconds = 40;

    private bool pause = false;
    /// <summary>
    /// Total of the frame deltas; frozen once pause is set at stage seven.
    /// </summary>
    private float SecondsCount = 0;

    void Awake()
    {
        // Registering in Awake, before any Start, means a post of this name reaches this object
        // from the first frame.
        NotificationCenter.DefaultCenter().AddObserver(this, "StoveManager_Next");
    }

    // Use this for initialization
    void Start()
    {
        ResetData();
        SoundManager.instance.PlayLongEffect(ClipFire);
        // Runs stage 1 at once, starting the first fade.
        StoveManager_Next();
    }

    void ResetData()
    {
        GameData2.Piece1Score = 0;
        GameData2.Piece2Score = 0;
        GameData2.Piece3Score = 0;
        GameData2.PieceNumber = 1;
    }

    void StoveManager_Next()
    {
        if (Stage == 1)
        {
            StoveManager_ChangeColor();
        }
        else if (Stage == 2)
        {
            SoundManager.instance.PlaySingle(ClipEffect1);
            CreateBrush();
        }
        else if (Stage == 3)
        {
            StoveManager_ChangeColor();
        }
        else if (Stage == 4)
        {
            SoundManager.instance.PlayChannel2(ClipHoldHanleTurnItOver);
            NotificationCenter.DefaultCenter().PostNotification(this, "Fork_EnableClick");
        }
        else if (Stage == 5)
        {
            SoundManager.instance.PlaySingle(ClipEffect1);
            CreateBrush();
        }
        else if (Stage == 6)
        {
            StoveManager_ChangeColor();
        }
        else if (Stage == 7)
        {
            FireParticle.SetActive(false);
            pause = true;
            // Stops the looping fire sound started in Start.
            SoundManager.instance.efxSourceLong.Stop();
            SoundManager.instance.PlaySingle(ClipEffect1);

            GameData2.Piece1Score = CalculateScore();
            GameObject AddScoreGO = (GameObject)Instantiate(AddScore2);
            AddScoreGO.GetComponent<AddScore2>().SetScore(GameData2.Piece1Score);

            NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");
            StartCoroutine(ShowNext());
        }

        // Calls after stage seven match no branch and only keep incrementing.
        Stage++;
    }

    IEnumerator ShowNext()
    {
        yield return new WaitForSeconds(3.5f);
        // PieceNumber moves on only after the delay, once the score has been shown.
        GameData2.PieceNumber++;
        UI_Heart.GetComponentInChildren<Canvas>().enabled = false;
        UI_Next.GetComponentInChildren<Canvas>().enabled = true;
    }

    /// <summary>
    /// Example with BestSeconds 40: 40 s gives 5, 44 s gives 4, 46 s gives 3, 48 s gives 2, and
    /// 48.1 s gives 1.
    /// </summary>
    int CalculateScore()
    {
        if (SecondsCount <= BestSeconds)
        {
            return 5;
        }
        else if (SecondsCount > BestSeconds && SecondsCount <= (BestSeconds + (BestSeconds * 0.05f)))
        {
            return 4;
        }
        else if (SecondsCount > (BestSeconds + (BestSeconds * 0.05f)) && SecondsCount <= (BestSeconds + (BestSeconds * 0.1f)))
        {
            return 4;
        }
        else if (SecondsCount > (BestSeconds + (BestSeconds * 0.1f)) && SecondsCount <= (BestSeconds + (BestSeconds * 0.15f)))
        {
            return 3;
        }
        else if (SecondsCount > (BestSeconds + (BestSeconds * 0.15f)) && SecondsCount <= (BestSeconds + (BestSeconds * 0.20f)))
        {
            return 2;
        }
        else if (SecondsCount > (BestSeconds + (BestSeconds * 0.20f)))
        {
            return 1;
        }
        else
        {
            return 1;
        }
    }

    void Update()
    {
        if (!pause)
        {
            SecondsCount += Time.deltaTime;
        }
    }

    void StoveManager_ChangeColor()
    {
        StartCoroutine(StartChangeColor());
    }

    private void CreateBrush()
    {
        // Loads the "OilBrush" prefab from a Resources folder and spawns a copy.
        GameObject brushGO = GameObject.Instantiate(Resources.Load<GameObject>("OilBrush"));
        var realName = brushGO.name.Replace("(Clone)", "");
    }

    IEnumerator StartChangeColor()
    {
        float sec = 0;

        while (sec <= TimeInterval)
        {
            sec += Time.deltaTime;
			// Alpha is sec divided by TimeInterval. With 2.5 s, it reaches 0.5 at 1.25 s, fading
			// the new sprite in over the old one.
			RoastDuckNew.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1,  (sec / TimeInterval)); 

            yield return null;
        }

        sec = 0;

        // On the third fade ColorStage is already 3, so the sprites stay as they are.
        if (ColorStage <= 2)
        {
            ColorStage++;
            // The new layer is reset to transparent before both sprites shift by one. The old
            // layer now shows the sprite just faded in, so nothing visibly jumps.
            RoastDuckNew.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            RoastDuckNew.GetComponent<SpriteRenderer>().sprite = SpritesDuck[ColorStage];
            RoastDuckOld.GetComponent<SpriteRenderer>().sprite = SpritesDuck[ColorStage - 1];
        }

        // Passes control straight to the next stage once the fade is done.
        StoveManager_Next();
    }
}
