/*
 * Tells dragged items whether they are over this basket: when an object tagged "Ingrediant" enters
 * or leaves the 2D trigger, it posts a notification whose payload is the object's name and
 * BasketType joined by an underscore.
 */
using UnityEngine;

public class BasketCategory : MonoBehaviour 
{
	public string BasketType;
	// Use this for initialization
	void Start () 
	{
	}
	
	void Awake()
	{
		
	}
	

	

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Ingrediant")
		{
			// FruitDropping splits this payload at the underscore, so the name and type must stay
			// in this order.
			NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "FruitDropping_Enter", 
		                                                 other.gameObject.name + "_" + BasketType);
		}
		
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "Ingrediant")
		{
			NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "FruitDropping_Exit", 
		                                                  other.gameObject.name + "_" + BasketType);
		                                                 
		}
	}
}
