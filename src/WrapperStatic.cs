/*
 * Reports a brush entering or leaving this wrapper's trigger by posting enter and leave
 * notifications. When the sauce notification arrives, it shows the sauce, posts the configured
 * finishing notification, and hands the wrapper over from this component to WrapperIngrediant.
 */
using UnityEngine;

public class WrapperStatic : MonoBehaviour
{
	public GameObject SauceOnWrapper;
	/// <summary>
	/// Matched as a substring of the other object's name, so spawned copies whose names add a
	/// suffix also match.
	/// </summary>
	public string whoTouchMe = "BrushPoint";
	public string FinishMethodName = "WrapManager_SecondStep";

	void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "WrapperStatic_EnableSause");
	}

	void Update()
	{
		
	}

	void WrapperStatic_EnableSause()
	{
		SauceOnWrapper.GetComponent<SpriteRenderer>().enabled = true;
		NotificationCenter.DefaultCenter().PostNotification(this, FinishMethodName);
		// Swapping the two components moves the wrapper on to its ingredient behaviour.
		this.gameObject.GetComponent<WrapperStatic>().enabled = false;
		this.gameObject.GetComponent<WrapperIngrediant>().enabled = true;
	}


	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name.Contains(whoTouchMe))
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "SauseBrush_Enter");
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name.Contains(whoTouchMe))
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "SauseBrush_Leave");
		}
	}
}
