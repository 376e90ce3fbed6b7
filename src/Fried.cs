/*
 * Times how long the spring roll fries and records it as a level from 0 to 8 in
 * GameData.SpringRollFriedLevel, set when StopFried is seen or when time runs out.
 */
using UnityEngine;
using System.Collections;

public class Fried : MonoBehaviour {

	public float DelaySeconds = 2.0f ;

	private  bool stopFried = false ;

	// Use this for initialization
	void Start () {

		StartCoroutine( StartFried( ) );
	}

	public void StopFried ( )  {

		stopFried = true ;

	}

	/// <summary>
	/// After DelaySeconds it checks every 0.7 s, and the level is the number of checks that passed
	/// before the stop was seen. With DelaySeconds 2, a stop at 3.0 s is seen at 3.4 s and gives 1.
	/// With no stop, level 8 is written at 7.6 s. The level is written once, so stopping after that
	/// changes nothing.
	/// </summary>
	IEnumerator  StartFried ()  {
		
		yield return new WaitForSeconds( DelaySeconds ) ;
		
		yield return new WaitForSeconds( 0.7f ) ;
		if ( stopFried )  {
			GameData.SpringRollFriedLevel = 0 ;
		}  else {
			
			yield return new WaitForSeconds( 0.7f ) ;
			if ( stopFried )  {
				GameData.SpringRollFriedLevel = 1 ;
			}  else {
				
				yield return new WaitForSeconds( 0.7f ) ;
				if ( stopFried )  {
					GameData.SpringRollFriedLevel = 2 ;
				}  else {
					
					yield return new WaitForSeconds( 0.7f ) ;
					if ( stopFried )  {
						GameData.SpringRollFriedLevel = 3 ;
					}  else {
						
						yield return new WaitForSeconds( 0.7f ) ;
						if ( stopFried )  {
							GameData.SpringRollFriedLevel = 4 ;
						}  else {
							
							yield return new WaitForSeconds( 0.7f ) ;
							if ( stopFried )  {
								GameData.SpringRollFriedLevel = 5 ;
							}  else {
								
								yield return new WaitForSeconds( 0.7f ) ;
								if ( stopFried )  {
									GameData.SpringRollFriedLevel = 6 ;
								}  else {
									
									yield return new WaitForSeconds( 0.7f ) ;
									if ( stopFried )  {
										GameData.SpringRollFriedLevel = 7 ;
									}  else {
										GameData.SpringRollFriedLevel = 8  ;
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

	// Update is called once per frame
	void Update () {


	}





}
