/*
 * Drives a diner's reactions through notifications: face triggers, eating a named piece, and then
 * a good or bad taste reaction followed by a reward request. The eat handlers destroy the named
 * piece and start the eat animation. afterEat then grades it from the scores in GameData2, by
 * restaurant, and the taste coroutines play sounds and scatter emojis. afterExpression lets
 * ingredients move again and posts the reward once enough pieces are eaten. sushiName and the two
 * counters carry state from each eat to the later grading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class charactorEat : MonoBehaviour {
  private Animator animator;
  private string sushiName;
  public AudioClip clipEat, clipTasteGood, clipTasteBad;
  public GameObject goGood, goBad;
  public GameObject emojiHappy, emojiSick;
  public AudioClip[] clipsTasteGood, clipsTasteBad;
  public AudioClip ClipSigh;

  private int sushiCount = 0;
  private int foodEaten = 0;

  private void Start() {
    animator = GetComponent<Animator>();

    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_OpenMouth");
    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_Eat");
    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_Normal");
    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_Eat2");
    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_Happy");
    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_Gloomy");
    NotificationCenter.DefaultCenter().AddObserver(this, "charactorEat_Angry");

  }

  private void Update() {

  }

  public void charactorEat_Happy() {
    animator.SetTrigger("happy");
  }

  public void charactorEat_Gloomy() {
    animator.SetTrigger("gloomy");
  }

  public void charactorEat_Angry() {
    animator.SetTrigger("angry");
    SoundManager.instance.PlaySingle(ClipSigh);
  }

  public void charactorEat_OpenMouth() {
    animator.SetTrigger("openMouth");
  }

  public void charactorEat_Eat(Notification noti) {

    // The payload is the name of the eaten object; the cast throws if data is not a string.
    sushiName = (string)noti.data;

    GameObject go = GameObject.Find(sushiName);
    if (go != null) {
      Destroy(go);

    }

    //disable ingrediant moving
    GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant");
    // Stops every tagged ingredient while the diner eats; afterEat or afterExpression turns them
    // back on. Each tagged object must carry MovingObject3.
    foreach (GameObject obj in objs) {
      obj.GetComponent<MovingObject3>().enabled = false;
    }

    animator.SetTrigger("eat");
    SoundManager.instance.PlaySingle(clipEat);
  }

  /// <summary>
  /// Same as charactorEat_Eat but leaves ingredient movement as it is.
  /// </summary>
  public void charactorEat_Eat2(Notification noti) {

    sushiName = (string)noti.data;

    GameObject go = GameObject.Find(sushiName);
    if (go != null) {
      Destroy(go);
    }
    animator.SetTrigger("eat");
    SoundManager.instance.PlaySingle(clipEat);
  }

  public void charactorEat_Normal() {
    animator.SetTrigger("normalFace");
  }

  public void afterEat() {
    


    if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 1) {
      int scores = 0;
      // Rounded average of the three piece scores; for example 3, 2 and 4 give 3 and taste good,
      // while 2, 3 and 2 give 2.33, which rounds to 2 and tastes bad.
      scores = Mathf.RoundToInt((GameData2.Piece1Score + GameData2.Piece2Score + GameData2.Piece3Score) / 3f);
      Debug.Log("scores" + scores);
      if (scores >= 3)
        StartCoroutine(tasteGood());
      else
        StartCoroutine(tasteBad());
    } else if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 2) {
      sushiCount++;

      int scores = 0;
      // A name containing "1" is graded as piece 1 (checked first) and one containing "2" as piece
      // 2. Any other name keeps 0 and tastes bad. Here a good taste needs more than 3.
      if (sushiName.Contains("1"))
        scores = GameData2.Piece1Score;
      else if (sushiName.Contains("2"))
        scores = GameData2.Piece2Score;

      if (scores > 3)
        StartCoroutine(tasteGood());
      else
        StartCoroutine(tasteBad());


     } else if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 3) {
      foodEaten++;

      Debug.Log("foodEaten" + foodEaten);
      // The first two pieces only let the ingredients move again and reset the face; the third and
      // later ones are graded by the rounded average, as in restaurant 1.
      if (foodEaten < 3) {
        
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant");
        foreach (GameObject obj in objs) {
          obj.GetComponent<MovingObject3>().enabled = true;
        }
        animator.SetTrigger("normalFace");
      }else{
        int scores = 0;
        scores = Mathf.RoundToInt((GameData2.Piece1Score + GameData2.Piece2Score + GameData2.Piece3Score) / 3f);
      Debug.Log("scores" + scores);
      if (scores >= 3)
        StartCoroutine(tasteGood());
      else
        StartCoroutine(tasteBad());
    }

    } else if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 4) {
      sushiCount++;

      // This local hides the coroutine method of the same name, hence this.tasteGood() below.
      bool tasteGood = false;
      if (sushiName.Contains("1"))
      tasteGood = GameData2.Piece1RoastDuckTasteGood;
      else if (sushiName.Contains("2"))
      tasteGood = GameData2.Piece2RoastDuckTasteGood;

      if (tasteGood)
        StartCoroutine(this.tasteGood());
      else
        StartCoroutine(this.tasteBad());


    }
  }

  void afterExpression() {

    if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 1) {
      NotificationCenter.DefaultCenter().PostNotification(this, "DumplingRestaurantManager_Reward");
    } else if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 3) {
      NotificationCenter.DefaultCenter().PostNotification(this, "DumplingRestaurantManager_Reward");
    } else if (GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 1 || GameData2.AppName == "ChineseFood3" && GameData2.RestaurantIndex == 4) {

      //enable ingrediant moving
      GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant");
      foreach (GameObject obj in objs) {
        obj.GetComponent<MovingObject3>().enabled = true;
      }

      if (sushiCount >= 2)
        NotificationCenter.DefaultCenter().PostNotification(this, "DumplingRestaurantManager_Reward");
    } else {
      //enable ingrediant moving
      GameObject[] objs = GameObject.FindGameObjectsWithTag("Ingrediant");
      // Any other app or restaurant, such as restaurant 2, behaves the same way.
      foreach (GameObject obj in objs) {
        obj.GetComponent<MovingObject3>().enabled = true;
      }

      if (sushiCount >= 2)
        NotificationCenter.DefaultCenter().PostNotification(this, "DumplingRestaurantManager_Reward");
    }

  }





  IEnumerator tasteGood() {
    // With emojiHappy set, eight emojis follow at 0.2 second steps, about 2.1 seconds in all. They
    // appear at random points with x in [-9, 9], y in [-5, 5] and z at -3.
    yield return new WaitForSeconds(0.5f);
    if (goGood != null) {
      Instantiate(goGood);
    }
    // Integer Random.Range excludes the upper bound, so any clip in the array can play.
    SoundManager.instance.PlayChannel2(clipsTasteGood[UnityEngine.Random.Range(0, clipsTasteGood.Length)]);

    animator.SetTrigger("tasteGood");
    if (emojiHappy != null)
      for (int i = 0; i < 8; i++) {
        yield return new WaitForSeconds(0.2f);
        Instantiate(emojiHappy, new Vector3(UnityEngine.Random.Range(-9f, 9f), UnityEngine.Random.Range(-5f, 5f), -3), Quaternion.identity);
      }

  }

  IEnumerator tasteBad() {
    // The bad face shows after 0.1 seconds and the sound a second later, so the sick emojis start
    // about 1.3 seconds in.
    yield return new WaitForSeconds(0.1f);
    animator.SetTrigger("tasteBad");
    yield return new WaitForSeconds(1f);
    SoundManager.instance.PlayChannel2(clipsTasteBad[UnityEngine.Random.Range(0, clipsTasteBad.Length)]);
    if (goBad != null) {
      Instantiate(goBad);
    }

    if (emojiSick != null)
      for (int i = 0; i < 8; i++) {
        yield return new WaitForSeconds(0.2f);
        Instantiate(emojiSick, new Vector3(UnityEngine.Random.Range(-9f, 9f), UnityEngine.Random.Range(-5f, 5f), -3), Quaternion.identity);
      }
  }

}
