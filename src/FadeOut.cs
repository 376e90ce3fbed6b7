/*
 * Fades this GameObject's SpriteRenderer from opaque white to transparent over FadeOutTime
 * seconds, one step per frame's deltaTime, then destroys the GameObject.
 */
using UnityEngine;
using System.Collections;

public class FadeOut : MonoBehaviour
{
    public float FadeOutTime;
    private void Start()
    {
        StartCoroutine(StartFadeOut());
    }
    IEnumerator StartFadeOut()
    {
        for (float i = 0; i <= FadeOutTime; i += Time.deltaTime)
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1 - i / FadeOutTime);
            yield return null;
        }
        Destroy(gameObject);
    }
    private void Update()
    {

    }
}
