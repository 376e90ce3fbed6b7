/*
 * Drives a countdown animation through Animator triggers. Start fires CountDown, and so can a
 * CountDownLitter_CountDown notification. SelfDestroy posts MethodName and resets the animator to
 * Normal without destroying anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownLitter : MonoBehaviour {
	public AudioClip clipDo;
	public AudioClip clipStar;

	public string MethodName;
	
	void Start () {
		CountDownLitter_CountDown ();
	}
	
	void Awake () {
		NotificationCenter.DefaultCenter ().AddObserver (this, "CountDownLitter_CountDown");
	}
	
	public void PlayDo () {
		SoundManager.instance.PlaySingle (clipDo);
	}
	
	public void PlayStar () {
	}
	
	public void SelfDestroy () {

		NotificationCenter.DefaultCenter().PostNotification(this,MethodName);


            this.gameObject.GetComponent<Animator> ().SetTrigger ("Normal");
	}
	public void CountDownLitter_CountDown () {
		this.gameObject.GetComponent<Animator>().SetTrigger("CountDown");
		
	}
	void Update () {
	}
}
