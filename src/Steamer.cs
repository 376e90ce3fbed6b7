/*
 * Plays three optional clips on request through SoundManager; each method skips its clip when none
 * is assigned.
 */
using UnityEngine;

public class Steamer : MonoBehaviour {

	public AudioClip ClipWhip ;
	public AudioClip ClipEffect1 ;
	public AudioClip ClipFire ;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void  WhipSound () {
		if ( ClipWhip != null ) {
			SoundManager.instance.PlaySingle( ClipWhip );
		}

	}

	public void EffectSound ( )  {
		if ( ClipEffect1 != null ) {
			SoundManager.instance.PlaySingle( ClipEffect1 );
		}

	}

	public void FireSound ( ) {

		if ( ClipFire != null ) {
			SoundManager.instance.PlaySingle( ClipFire );
		}

		// Posted even when no clip is set, and it is what lets ButtonSteam accept its click.
		NotificationCenter.DefaultCenter().PostNotification( this , "ButtonFire_EnableCanHit" ) ;
	}
}
