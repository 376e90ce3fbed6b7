using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharactorWalkOutOfShop : MonoBehaviour
{

  public int charactorIndex;
  // Use this for initialization
  void Start()
  {
    // Walks x from 0 to -15. i rises 0.3 per second, so the walk takes about 3.3 s.
    this.StartCoroutine(this.Walk(0, -15, 0.3f,"Home"));
  }

  IEnumerator Walk(float startX, float endX, float speed, string shopName)
  {
    for (float i = 0; i < 1; i += Time.deltaTime * speed)  //why i < 1? b/c lerp method, 0 < t < 1
    {                                                   //why deltatime? b\c I want to be independent on fps
      transform.position = new Vector3(Mathf.SmoothStep(startX, endX, i), transform.position.y, transform.position.z);

      // SmoothStep comes within 0.1 of the end only near i = 1. The character index is stored
      // before Home loads so the next scene can read it.
      if (Vector3.Distance(transform.position, new Vector3(endX, transform.position.y, transform.position.z)) < 0.1f)
      {
      GameData2.CurrentCharactorIndex = this.charactorIndex;
      SceneManager.LoadScene(shopName);

      }
      yield return 0;
    }

    

  }

  // Update is called once per frame
  void Update()
  {

  }
}
