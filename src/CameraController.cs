/*
 * On first entry, when the stored flag is "y", pans the camera along x from minPosX to maxPosX and
 * back, then stores "n" so the pan plays once. HomeDrag is disabled during the pan and re-enabled
 * afterwards.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour {

    private Vector3 originalPos;

	public float minPosX = -14.3f;
	public float maxPosX = 14.3f;
	public float speed = 0.5f;

	void Start () {
        originalPos = gameObject.transform.position;

        if (GameData2.GetFirstTimeEnter() == "y") {
            CameraShowUp();
            GameData2.SetFirstTimeEnter("n");
        }
	}
	
	void Update () {

	}

    public void CameraShowUp(){
        StartCoroutine(showUp(minPosX, maxPosX, speed));
    }

    public IEnumerator showUp(float startX, float endX, float speed){
        gameObject.GetComponent<HomeDrag>().enabled = false;

        float t = 0;
        while(t < 1){
            // Each leg lasts 1/speed seconds, so the default 0.5 gives 2 seconds per leg and 4 in
            // total.
            t += Time.deltaTime * speed;
            // Mathf.SmoothStep clamps t, so overshooting 1 on the last frame still lands exactly
            // on endX.
            transform.position = new Vector3(Mathf.SmoothStep(startX, endX, t), transform.position.y, transform.position.z);
            yield return 0;
        }

        t = 0;
        while(t < 1){
            t += Time.deltaTime * speed;
            transform.position = new Vector3(Mathf.SmoothStep(endX, startX, t), transform.position.y, transform.position.z);
            yield return 0;
        }

        gameObject.GetComponent<HomeDrag>().enabled = true;
    }
	
}
