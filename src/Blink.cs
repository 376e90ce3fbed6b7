/*
 * Each frame sets the sprite to white with alpha |sin(time·speed)|, so it pulses between 0 and 1.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

	public float speed = 5.0f;

	void Start () {

	}

	void Update () {

		float _alpha = Mathf.Abs(Mathf.Sin(Time.time*speed));

		Color _color = gameObject.GetComponent<SpriteRenderer>().color;
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,_alpha);
	}
}
