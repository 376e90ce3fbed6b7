/*
 * Runs the same timing steps as Fried, but records no value.
 */
using UnityEngine;
using System.Collections;

public class Steam : MonoBehaviour {

	public float DelaySeconds = 2.0f ;
	
	private  bool stopSteam = false ;

	void Start () {
		
		StartCoroutine( StartSteam( ) );
	}

	/// <summary>
	/// ButtonSteam calls this on the steamer click; it takes effect only at the next 0.7 s check.
	/// </summary>
	public void StopSteam ( )  {
		
		stopSteam = true ;
		
	}

	/// <summary>
	/// Waits DelaySeconds and then up to eight 0.7 s steps, ending early at the first check after
	/// StopSteam. With the default 2.0, it ends by 7.6 s at most.
	/// </summary>
	IEnumerator  StartSteam ()  {
		
		yield return new WaitForSeconds( DelaySeconds ) ;
		
		yield return new WaitForSeconds( 0.7f ) ;
		if ( stopSteam )  {
			
		}  else {
			
			yield return new WaitForSeconds( 0.7f ) ;
			if ( stopSteam )  {
				
			}  else {
				
				yield return new WaitForSeconds( 0.7f ) ;
				if ( stopSteam )  {
					
				}  else {
					
					yield return new WaitForSeconds( 0.7f ) ;
					if ( stopSteam )  {
						
					}  else {
						
						yield return new WaitForSeconds( 0.7f ) ;
						if ( stopSteam )  {
							
						}  else {
							
							yield return new WaitForSeconds( 0.7f ) ;
							if ( stopSteam )  {
								
							}  else {
								
								yield return new WaitForSeconds( 0.7f ) ;
								if ( stopSteam )  {
									
								}  else {
									
									
									yield return new WaitForSeconds( 0.7f ) ;
									if ( stopSteam )  {
										
									}  else {

										yield return null ;
									}
									
								}
							}
						}
					}
				}
			}
		}
		
		
	}

	void Update()  {

	}
}
