/*
 * Slides the main camera horizontally between two stops taken from cameraPosX, showing only the
 * button that leads to the other stop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class UI_Controller : MonoBehaviour {

	public  float[] cameraPosX;
	public GameObject btnForword;
	public GameObject btnBack;
	/// <summary>
	/// Stays at 0 or 1, so cameraPosX needs at least two entries.
	/// </summary>
	int currentIndex=0;
	void Start () {
		btnForword.GetComponent<Button>().onClick.AddListener(() => { Forward(); });
		btnBack.GetComponent<Button>().onClick.AddListener(() => { Back(); });
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void Forward(){
		if(currentIndex<1){
			currentIndex++;
			btnForword.GetComponent<Button>().enabled=false;
			btnForword.GetComponent<Image>().enabled=false;
			btnBack.GetComponent<Button>().enabled=true;
			btnBack.GetComponent<Image>().enabled=true;
			// The slide starts from the camera's current x rather than from the previous stop.
			StartCoroutine(goToPosition(Camera.main.transform.position.x,cameraPosX[currentIndex], 0.5f));

		}
	}

	void Back(){
		if(currentIndex>0){
			currentIndex--;
			btnBack.GetComponent<Button>().enabled=false;
			btnBack.GetComponent<Image>().enabled=false;
			btnForword.GetComponent<Button>().enabled=true;
			btnForword.GetComponent<Image>().enabled=true;
			StartCoroutine(goToPosition(Camera.main.transform.position.x,cameraPosX[currentIndex], 0.5f));
			
		}
	}
	/// <summary>
	/// Eases the camera x from startX to endX with SmoothStep. Because t grows by deltaTime times
	/// speed, a speed of 0.5 takes about 2 seconds, and with timeScale at 0 the slide never
	/// advances.
	/// </summary>
	public IEnumerator goToPosition(float startX,float endX,float speed) 
	{
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime * speed;
			Camera.main.transform.position = new Vector3(Mathf.SmoothStep(startX, endX, t), Camera.main.transform.position.y, Camera.main.transform.position.z);
			yield return 0;
		}
	}
}
