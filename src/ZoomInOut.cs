/*
 * Plays a voice clip at start, then pulses the x and y scale. sin+1 spans 0 to 2, /10 gives 0 to
 * 0.2, and times floatStrength 0.5 this adds 0 to 0.1 to the original x scale.
 */
using UnityEngine;

public class ZoomInOut : MonoBehaviour {

	public float floatStrength = 0.5f;

	public float speed = 5.0f;
	private float originalSize;

	public AudioClip ClipTimeIsUpVoice;

	void Start () {
		originalSize = transform.localScale.x;

		SoundManager.instance.PlayChannel2 (ClipTimeIsUpVoice);
	}

	void Update () {

		float _size = originalSize + (((Mathf.Sin(Time.time*speed) + 1) / 10)*floatStrength);
		transform.localScale = new Vector3(_size,_size,transform.localScale.z);
	}
}
