/*
 * Animates a food sprite while it cooks: one notification starts a per-frame wobble, and another
 * steps the sprite through SpriteFood.
 */
using UnityEngine;

public class CookingFood : MonoBehaviour
{
	private void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "CookingFood_StartCook");
		NotificationCenter.DefaultCenter().AddObserver(this, "CookingFood_ChangeSprite");
	}

	private void CookingFood_StartCook()
	{
		this.StartCooked = true;
	}

	private void CookingFood_ChangeSprite()
	{
		// Because step starts at 1, the first notification shows SpriteFood[1], and each later one
		// shows the next entry.
		base.gameObject.GetComponent<SpriteRenderer>().sprite = this.SpriteFood[this.step];
		this.step++;
	}

	private void Update()
	{
		if (!this.StartCooked)
		{
			return;
		}
		// The offset swings between -2.5 and 2.5 and is added to the rotation each frame, while z
		// gets only a hundredth of it.
		float num = Mathf.Sin(Time.time * 40f) * this.Strenth;
		base.gameObject.transform.Rotate(new Vector3(num, num, num * 0.01f));
	}

	private void Start()
	{
	}

	public Sprite[] SpriteFood;

	private float Strenth = 2.5f;

	private int step = 1;

	private bool StartCooked = false;
}
