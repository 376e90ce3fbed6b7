/*
 * Runs the home screen's shop unlocking. On start it spends coins to unlock each still-locked shop
 * the balance covers, then sets the look of each shop and of the IQ test room from the saved
 * flags. Start's coroutine runs up to its first wait before Start calls InitShop, so that call
 * reflects any unlock already made. Lock flags are the strings "y" and "n", read and written
 * through GameData2.
 */
using UnityEngine;
using System.Collections;

public class UnlockAll : MonoBehaviour {

	/// <summary>
	/// The cost of one shop unlock, paid again for each shop.
	/// </summary>
	public int CoinsToUnlock=5;
	public Color LockColor;
	public GameObject UnlockParticle;
	public GameObject CoinsLabelBaoZi;
	public GameObject ChildOutlineBaoZi;
	public SpriteRenderer SRBaoZi;
	public GameObject CoinsLabelSteak;
	public GameObject ChildOutlineSteak;
	public SpriteRenderer SRSteak;
	public GameObject CoinsLabelKaoYa;
	public GameObject ChildOutlineKaoYa;
	public SpriteRenderer SRKaoYa;
	public GameObject IQTestRoom;
	public AudioClip ClipUnlock;
	public AudioClip ClipUnlockNewShop;
	void Start () {

		StartCoroutine(StartCheckAndUnlock());

		InitShop();
	}

	/// <summary>
	/// Shops are checked in the order BaoZi, Steak, KaoYa, and the balance is re-read each time.
	/// With 12 coins and a cost of 5, BaoZi leaves 7, Steak leaves 2, and KaoYa stays locked.
	/// </summary>
	IEnumerator StartCheckAndUnlock(){
		
		if(GameData2.GetBaoZiIsLock()=="y"){
			
			int mylove=GameData2.GetCoins();


			if(mylove>=CoinsToUnlock){

				// Camera dragging is turned off while the camera jumps to the shop and the effect
				// plays, and is turned back on after the 2 second wait.
				Camera.main.GetComponent<HomeDrag>().enabled=false;
				SoundManager.instance.PlaySingle(ClipUnlock);
				Camera.main.transform.position=new Vector3(-9.1f,0,-10f);
	
				GameObject part= Instantiate(UnlockParticle)as GameObject;
				// Strips the clone suffix so the instance keeps the prefab's name.
				part.name=part.name.Replace("(Clone)","");
				part.transform.position=new Vector3(-9.1f,0,0);
				SoundManager.instance.PlaySingle(ClipUnlockNewShop);
	
				GameData2.SetBaoZiIsLock("n");
				int cc=GameData2.GetCoins();
				GameData2.SetCoins(cc-CoinsToUnlock);
				// Keeps TotalCoins equal to the saved balance just written.
				GameData2.TotalCoins=cc-CoinsToUnlock;
				NotificationCenter.DefaultCenter().PostNotification(this,"UI_Coins_Refresh");
				InitShop();
				// Each unlock waits 2 seconds before the next shop is checked, so several unlocks
				// play one after another.
				yield return new WaitForSeconds(2f);
				Camera.main.GetComponent<HomeDrag>().enabled=true;
			}
		}

		if(GameData2.GetSteakIsLock()=="y"){
			
			int mylove=GameData2.GetCoins();
			
			
			if(mylove>=CoinsToUnlock){
				
				Camera.main.GetComponent<HomeDrag>().enabled=false;
				SoundManager.instance.PlaySingle(ClipUnlock);
				// Same sequence as BaoZi, at the Steak shop's x of 9.7.
				Camera.main.transform.position=new Vector3(9.7f,0,-10f);
				
				GameObject part= Instantiate(UnlockParticle)as GameObject;
				part.name=part.name.Replace("(Clone)","");
				part.transform.position=new Vector3(9.7f,0,0);
				SoundManager.instance.PlaySingle(ClipUnlockNewShop);
				
				GameData2.SetSteakIsLock("n");
				int cc=GameData2.GetCoins();
				GameData2.SetCoins(cc-CoinsToUnlock);
				
				
				GameData2.TotalCoins=cc-CoinsToUnlock;
				NotificationCenter.DefaultCenter().PostNotification(this,"UI_Coins_Refresh");
				InitShop();
				yield return new WaitForSeconds(2f);
				Camera.main.GetComponent<HomeDrag>().enabled=true;
			}
			
		}



		if(GameData2.GetKaoYaIsLock()=="y"){
			
			int mylove=GameData2.GetCoins();
			
			
			if(mylove>=CoinsToUnlock){
				
				Camera.main.GetComponent<HomeDrag>().enabled=false;
				SoundManager.instance.PlaySingle(ClipUnlock);
				// Same sequence again, at the KaoYa shop's x of 22.
				Camera.main.transform.position=new Vector3(22f,0,-10f);
				
				GameObject part= Instantiate(UnlockParticle)as GameObject;
				part.name=part.name.Replace("(Clone)","");
				part.transform.position=new Vector3(22f,0,0);
				SoundManager.instance.PlaySingle(ClipUnlockNewShop);
				
				GameData2.SetKaoYaIsLock("n");
				int cc=GameData2.GetCoins();
				GameData2.SetCoins(cc-CoinsToUnlock);
				
				
				GameData2.TotalCoins=cc-CoinsToUnlock;
				NotificationCenter.DefaultCenter().PostNotification(this,"UI_Coins_Refresh");
				InitShop();
				yield return new WaitForSeconds(2f);
				Camera.main.GetComponent<HomeDrag>().enabled=true;
			}
			
		}
	}

	/// <summary>
	/// A locked shop gets LockColor, a visible coin label and a hidden, non-blinking outline. An
	/// unlocked shop gets white, no label and a blinking outline.
	/// </summary>
	void InitShop(){
		
		if(GameData2.GetBaoZiIsLock()=="y"){
			SRBaoZi.GetComponent<SpriteRenderer>().color=LockColor;
			CoinsLabelBaoZi.GetComponent<SpriteRenderer>().enabled=true;
			ChildOutlineBaoZi.GetComponent<Blink>().enabled=false;
			ChildOutlineBaoZi.GetComponent<SpriteRenderer>().enabled=false;
		}else{
			SRBaoZi.GetComponent<SpriteRenderer>().color=Color.white;
			CoinsLabelBaoZi.GetComponent<SpriteRenderer>().enabled=false;
			ChildOutlineBaoZi.GetComponent<Blink>().enabled=true;
			ChildOutlineBaoZi.GetComponent<SpriteRenderer>().enabled=true;
		}
		
		
		if(GameData2.GetSteakIsLock()=="y"){
			SRSteak.GetComponent<SpriteRenderer>().color=LockColor;
			CoinsLabelSteak.GetComponent<SpriteRenderer>().enabled=true;
			ChildOutlineSteak.GetComponent<Blink>().enabled=false;
			ChildOutlineSteak.GetComponent<SpriteRenderer>().enabled=false;
		}else{
			SRSteak.GetComponent<SpriteRenderer>().color=Color.white;
			CoinsLabelSteak.GetComponent<SpriteRenderer>().enabled=false;
			ChildOutlineSteak.GetComponent<Blink>().enabled=true;
			ChildOutlineSteak.GetComponent<SpriteRenderer>().enabled=true;
		}


		if(GameData2.GetKaoYaIsLock()=="y"){
			SRKaoYa.GetComponent<SpriteRenderer>().color=LockColor;
			CoinsLabelKaoYa.GetComponent<SpriteRenderer>().enabled=true;
			ChildOutlineKaoYa.GetComponent<Blink>().enabled=false;
			ChildOutlineKaoYa.GetComponent<SpriteRenderer>().enabled=false;
		}else{
			SRKaoYa.GetComponent<SpriteRenderer>().color=Color.white;
			CoinsLabelKaoYa.GetComponent<SpriteRenderer>().enabled=false;
			ChildOutlineKaoYa.GetComponent<Blink>().enabled=true;
			ChildOutlineKaoYa.GetComponent<SpriteRenderer>().enabled=true;
		}


		// The IQ test room is tinted and animated the same way, but keyed on GetPlayedIQ rather
		// than on coins.
		if(GameData2.GetPlayedIQ()=="y"){

			// Every SpriteRenderer under the room, including the room's own, is recoloured.
			SpriteRenderer[] sp = IQTestRoom.GetComponentsInChildren<SpriteRenderer>();

			IQTestRoom.GetComponentInChildren<Blink>().enabled=true;
			IQTestRoom.GetComponent<Animator>().enabled=true;
			foreach(SpriteRenderer o in sp)
			{
				o.color=Color.white;
			}
		}else{
			SpriteRenderer[] sp = IQTestRoom.GetComponentsInChildren<SpriteRenderer>();
			IQTestRoom.GetComponentInChildren<Blink>().enabled=false;
			IQTestRoom.GetComponent<Animator>().enabled=false;

			foreach(SpriteRenderer o in sp)
			{
				o.color=LockColor;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
