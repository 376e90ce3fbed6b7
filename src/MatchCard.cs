/*
 * Acts as a target card in a matching game. Its trigger posts "MatchObject_Enter" or
 * "MatchObject_Leave" with ObjectName when a MatchObject with the same ObjectName arrives or
 * leaves. When a "MatchCard_Complete" notification carries its ObjectName, the card shows its
 * text, swaps to the coloured sprite, speaks the name, plays a particle effect and posts
 * "MatchCardManager_Correct".
 */
using UnityEngine;

public class MatchCard : MonoBehaviour 
{
	public GameObject MatchCardText;
	public GameObject MatchCardPic;
	
	public Sprite SpriteColored;
	
	public string ObjectName;
	
	public AudioClip ClipObjectName;
	
	
	public GameObject ParticleComplete;
	
	void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver (this, "MatchCard_Complete");
	}
	
	void MatchCard_Complete(Notification noti)
	{
		string s = (string)noti.data;
		
		// Every card receives every completion notification, so this comparison picks out the one
		// card concerned.
		if(s == ObjectName)
		{
			MatchCardText.GetComponent<SpriteRenderer>().enabled = true;
			
			MatchCardPic.GetComponent<SpriteRenderer>().sprite = SpriteColored;
			
			SoundManager.instance.PlayChannel2(ClipObjectName);
			
			// The -5 z offset places the effect in front of the card.
			Instantiate(ParticleComplete, gameObject.transform.position + new Vector3(0f, 0f, -5f), Quaternion.identity);
			
			NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "MatchCardManager_Correct");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Objects with a different ObjectName post nothing, so cards hear only about their own
		// match.
		if(other.gameObject.GetComponent<MatchObject>().ObjectName == ObjectName)
		{
			NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "MatchObject_Enter", 
		                                                ObjectName);
		}
	}
	
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.GetComponent<MatchObject>().ObjectName == ObjectName)
		{
			NotificationCenter.DefaultCenter().PostNotification (this, 
		                                                "MatchObject_Leave", 
		                                                ObjectName);
		}
	}
	
}
