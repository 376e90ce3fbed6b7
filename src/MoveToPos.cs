/*
 * Runs a one-off entry move for this object. After a 0.8 second wait it slides at 20 units per
 * second to a point at startPos.x with y 8 and z -1, jumps across to endPos.x at the same height,
 * and slides on to endPos. It then plays clipEffect. When methodName is set, it also spawns
 * goParticles at the object and posts methodName through NotificationCenter.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class MoveToPos : MonoBehaviour {
    public Vector3 startPos;
    public Vector3 endPos;
    public string methodName;
    public GameObject goParticles;
    public AudioClip clipEffect;
    Vector3 tempPos1;
    Vector3 tempPos2;

    void Start() {
        // Only the x of startPos and endPos is used here, so both waypoints share the fixed height
        // 8 and depth -1 in local space.
        tempPos1 = new Vector3(startPos.x, 8, -1);
        tempPos2 = new Vector3(endPos.x, 8, -1);
        StartCoroutine(MoveToPosition());
    }

    void Update() {
        
    }

    IEnumerator MoveToPosition() {
        float fDis1 = 0;
        float fDis2 = 0;
        bool bEffectFlag = false;

        yield return new WaitForSeconds(0.8f);
        // MoveTowards lands exactly on the target once the remaining distance is within one step,
        // so the loop ends. At 60 fps one step is 20/60, about 0.33 units.
        while (gameObject.transform.localPosition!=tempPos1) {
            gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, tempPos1, 20 * Time.deltaTime);
            fDis1 = Vector3.Distance(gameObject.transform.localPosition, tempPos1);
            if (fDis1 <= 0.1 && !bEffectFlag) {
                
                bEffectFlag = true;
            }
            yield return 0;
        }
        // A single-frame teleport from tempPos1 to tempPos2 with no motion between them.
        gameObject.transform.localPosition = tempPos2;
        while (gameObject.transform.localPosition!=endPos) {
            gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, endPos, 20 * Time.deltaTime);
            fDis2 = Vector3.Distance(gameObject.transform.localPosition, endPos);
            if (fDis2 <= 0.1 && !bEffectFlag) {
                
                bEffectFlag = true;
            }
            yield return 0;
        }
        SoundManager.instance.PlaySingle(clipEffect);

        // goParticles must be assigned whenever methodName is non-empty, because it is
        // instantiated unchecked here.
        if (!string.IsNullOrEmpty(methodName)) {
            GameObject obj = (GameObject)GameObject.Instantiate(goParticles);
            obj.transform.position = gameObject.transform.position;
            NotificationCenter.DefaultCenter().PostNotification(this, methodName);
        }
    }

 }
