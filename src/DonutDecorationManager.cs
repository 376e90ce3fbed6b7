/*
 * Advances the decoration scene one step each time the next button posts its notification, playing
 * a sound every time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class DonutDecorationManager : MonoBehaviour {

	public GameObject Rack;
	public int CurrentStep = 1;
	public AudioClip ClipBuu;
	public AudioClip ClipWin;
	public GameObject ParticleWin;
	public GameObject NextButton;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this, "DonutDecorationManager_Step");
	}

	void DonutDecorationManager_Step()
	{
		SoundManager.instance.PlaySingle(ClipBuu);

		CurrentStep++;
		// Starting from 1, the first post reaches step 2, hiding the button and triggering the
		// rack animation, and the second reaches step 3, which ends the scene.
		if (CurrentStep == 2)
		{
			NextButton.SetActive(false);
			Rack.GetComponent<Animator>().SetTrigger("Step2");
		}
		else if (CurrentStep == 3)
		{
			StartCoroutine(GoToNext());
		}
	}

	private IEnumerator GoToNext()
	{
		Instantiate(ParticleWin, gameObject.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle(ClipWin);
		yield return new WaitForSeconds(1.5f);
		SceneManager.LoadScene("DonutRestaurant");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
