/*
 * Shows three piece scores as heart fills of score over GameData2.TotalScore. Start sets all three
 * at once. Each "UI_Heart_UpdateHeart" notification, such as the one posted after
 * UI_CookPercentage writes Piece2Score, animates only the heart chosen by GameData2.PieceNumber.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_Heart : MonoBehaviour
{

    public GameObject Heart1Content;
    public GameObject Heart2Content;
    public GameObject Heart3Content;
    void Awake()
    {
        //监听改变Heart事件
        NotificationCenter.DefaultCenter().AddObserver(this, "UI_Heart_UpdateHeart");
    }
    // Use this for initialization
    void Start()
    {
        Image img;
        img = Heart1Content.GetComponent<Image>();
        img.fillAmount = GameData2.Piece1Score / GameData2.TotalScore;
        img = Heart2Content.GetComponent<Image>();
        img.fillAmount = GameData2.Piece2Score / GameData2.TotalScore;
        img = Heart3Content.GetComponent<Image>();
        img.fillAmount = GameData2.Piece3Score / GameData2.TotalScore;
    }
    void UI_Heart_UpdateHeart() {
        StartCoroutine(UpdateHeart());
    }
    IEnumerator UpdateHeart() {
        Image img ;
        int score;
        // Piece numbers 1 to 3 select their heart; any other value falls back to heart 3.
        switch (GameData2.PieceNumber)
        {
            case 1:
                img = Heart1Content.GetComponent<Image>();
                score = GameData2.Piece1Score;
                break;
            case 2:
                img = Heart2Content.GetComponent<Image>();
                score = GameData2.Piece2Score;
                break;
            case 3:
                img = Heart3Content.GetComponent<Image>();
                score = GameData2.Piece3Score;
                break;
            default:
                img = Heart3Content.GetComponent<Image>();
                score = GameData2.Piece3Score;
                break;
        }
        float originalLevel = img.fillAmount;
        float targetLevel = score / GameData2.TotalScore;
        float tempAmount = originalLevel;
        // Steps 0.02 every 0.01 seconds and sets the fill before stepping, so it ends on the last
        // step not above the target. Going from 0 toward 0.6 takes about 31 steps. A target below
        // the current fill leaves the fill unchanged.
        while (tempAmount <= targetLevel)
        {
            yield return new WaitForSeconds(.01f);
            img.fillAmount = tempAmount;
            tempAmount += 0.02f;
        }
        yield return null;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
