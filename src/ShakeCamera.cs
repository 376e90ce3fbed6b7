/*
 * Jitters this object's position for a set time and then puts it back where it stood at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShakeCamera : MonoBehaviour
{

    private float shakeTimer;
    private float shakeAmount;
    private Vector3 originalPos;
    

    /// <summary>
    /// Each frame Update adds a fresh random offset of up to shakePwr to the current position, so
    /// offsets add up; the coroutine restores originalPos after shakeDur seconds.
    /// </summary>
    public void StartShake(float shakePwr, float shakeDur)
    {
        this.shakeAmount = shakePwr;
        this.shakeTimer = shakeDur;

        StartCoroutine(EnableAnimator());


    }

    IEnumerator EnableAnimator()
    {
        yield return new WaitForSeconds(shakeTimer);
        gameObject.transform.position = this.originalPos;
    }


    // Use this for initialization
    void Start()
    {
        originalPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (shakeTimer >= 0)
        {
            Vector2 shakePos = Random.insideUnitCircle * shakeAmount;
            transform.position = new Vector3(transform.position.x + shakePos.x, transform.position.y + shakePos.y, transform.position.z);
            shakeTimer -= Time.deltaTime;
        }
    }
}
