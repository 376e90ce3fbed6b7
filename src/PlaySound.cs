using UnityEngine;
using System.Collections;

/// <summary>
/// Plays ClipVoice once on channel 2, DelaySconds after Start; any later PlayChannel2 call replaces
/// it.
/// </summary>
public class PlaySound : MonoBehaviour {

	public AudioClip ClipVoice;
	public float DelaySconds = 0f;
	// Use this for initialization
	void Start () {
		StartCoroutine (Start_Play ());
	}

	IEnumerator Start_Play(){
		yield return new WaitForSeconds(DelaySconds);
			SoundManager.instance.PlayChannel2(ClipVoice);
        }
	
	// Update is called once per frame
	void Update () {
	
	}
}
