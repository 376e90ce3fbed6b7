/*
 * Runs the frying step. The machine button's first press posts Start, which plays particles and
 * the fry sound. Each Update then fills a progress image and fades in two sprites over TimeCount
 * seconds, changing the star sprites as the fraction crosses 0.4 and 0.84. The run ends on the
 * button's second press or by itself when the fraction reaches 1. Ending stops effects, waits 2
 * seconds, stores a score from the elapsed fraction and loads Donut3Decoration.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DonutFryMachine : MonoBehaviour {

	void Start()
	{
		Instantiate(TipsTurnItOn, TfButton.position + new Vector3(0, -1, 0), Quaternion.identity);

		NotificationCenter.DefaultCenter().AddObserver(this, "DonutFryMachine_Start");
		NotificationCenter.DefaultCenter().AddObserver(this, "DonutFryMachine_End");
	}

	void DonutFryMachine_Start()
	{
		CvsTime.enabled = true;

		StartCount = true;
		foreach (ParticleSystem write in ParticleSystems)
		{
			write.Play();
		}

		if (ClipFry != null) { 
			SoundManager.instance.PlayLongEffect(ClipFry);
		}
	}

	void DonutFryMachine_End()
	{
		// The fryer may have ended by itself before the button's second press.
		if (!StartCount) return;

		CvsTime.enabled = false;

		foreach (ParticleSystem write in ParticleSystems)
		{
			write.Stop();
		}

		SoundManager.instance.StopLongEffect();
		StartCount = false;

		StartCoroutine(GoToNext());
	}

	private IEnumerator GoToNext()
	{
		Instantiate(ParticleRight, gameObject.transform.position, Quaternion.identity);
		SoundManager.instance.PlaySingle(ClipWin);

		yield return new WaitForSeconds(2);

        // timePass stops growing once StartCount is false, so this fraction is the one at the
        // moment frying ended.
        float lerpValue = Mathf.Clamp(timePass / TimeCount, 0f, 1f);

        // With TimeCount 5, stopping at 3 s gives 0.6 and scores 5; at 4.5 s, 0.9 scores 3, as
        // does the automatic end at 1.0; at 1.5 s, 0.3 scores 4.
        if (lerpValue >= 0.4f && lerpValue <= 0.84f)
        {
            GameData2.Piece1Score = 5;
        }
        else if(lerpValue >0.84f && lerpValue <=1)
        {
            GameData2.Piece1Score = 3;
        }
        else
        {
            GameData2.Piece1Score = 4;
        }

        SceneManager.LoadScene("Donut3Decoration");
	}

	public ParticleSystem[] ParticleSystems;

	public GameObject TipsTurnItOn;
	public Transform TfButton;

	public GameObject ParticleRight;
	public AudioClip ClipWin;
	public AudioClip ClipButton;


	public AudioClip ClipFry;
	public AudioClip ClipTipStartVoice;
	public AudioClip ClipShutDownWarningVoice;


	public SpriteRenderer Sprite1;
	public SpriteRenderer Sprite2;
	public Image ImagePercentage;
	public Image ImageStar1;
	public Image ImageStar2;
	public Image ImageStar3;
	public Sprite[] SpritesStar1;
	public Sprite[] SpritesStar2;
	public Sprite[] SpritesStar3;


	public Canvas CvsTime;


	private float timePass;
	public float TimeCount = 5f;

	private bool StartCount = false;
	private bool Warned = false;
	
	void Update () {
		if (StartCount)
		{
			timePass += Time.deltaTime;
			float lerpValue = Mathf.Clamp(timePass / TimeCount, 0f, 1f);
			ImagePercentage.fillAmount = lerpValue;
			Sprite1.color = new Color(1, 1, 1, lerpValue);
			Sprite2.color = new Color(1, 1, 1, lerpValue);
			// Ending here sets StartCount to false, so the button's later End post finds nothing
			// to stop.
			if (lerpValue >= 1)
			{
				DonutFryMachine_End();
			}
			else if (lerpValue > 0.84f && lerpValue <= 1 && !Warned)
			{
				ImageStar1.sprite = SpritesStar1[1];
				ImageStar2.sprite = SpritesStar2[0];
				ImageStar3.sprite = SpritesStar3[0];
				Warned = true;
				Instantiate(TipsTurnItOn, TfButton.position + new Vector3(0, -1, 0), Quaternion.identity);
			}
			else if (lerpValue > 0.4f && lerpValue <= 0.84f)
			{
				ImageStar1.sprite = SpritesStar1[0];
				ImageStar2.sprite = SpritesStar2[0];
				ImageStar3.sprite = SpritesStar3[1];
			}
			else if (lerpValue <= 0.4f)
			{
				ImageStar1.sprite = SpritesStar1[0];
				ImageStar2.sprite = SpritesStar2[1];
				ImageStar3.sprite = SpritesStar3[0];
			}
		}
	}
}
